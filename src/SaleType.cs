/*
 * Sale kinds as int values: none, gold and disassemble.
 */
using UnityEngine;

public enum SaleType : int
{
	ST_NONE = 0,
	ST_GOLD = 1,
	ST_DISASSEMBLE = 2,
}
