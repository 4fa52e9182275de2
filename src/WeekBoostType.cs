/*
 * Weekly boost kinds; WBT_NONE is zero, so an unset value reads as no boost.
 */
using UnityEngine;

public enum WeekBoostType
{
	WBT_NONE,
	WBT_TERITORIAL,
	WBT_NEWSTARDUEL,
	WBT_RUNEMODE,
	WBT_EXPBOOST
}
