/*
 * Total shop purchase message kinds, direct or archive, numbered from one with no zero member.
 */
using UnityEngine;

public enum TotalShopBuyMsgType
{
	TSBMT_DIRECT = 1,
	TSBMT_ARCHIVE
}
