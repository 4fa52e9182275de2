/*
 * Codes for world boss battles, the lobby, points and rewards, plus reward and boss kinds. Request
 * results number their failures from one, while the message types reserve zero for none.
 */
using UnityEngine;

public enum WorldBossBattleClaerRequestResult
{
	WBBCRR_MISSION_COMPLETE = 1,
	WBBCRR_BOSS_TIMEOUT
}
public enum WorldBossBattleClearMsgType
{
	WBBCMT_NONE,
	WBBCMT_MISSION_COMPLETE,
	WBBCMT_TIMEOUT
}
/// <summary>
/// The enter and start results reuse the two codes and values of the clear result.
/// </summary>
public enum WorldBossBattleEnterRequestResult
{
	WBBERR_MISSION_COMPLETE = 1,
	WBBERR_BOSS_TIMEOUT
}
public enum WorldBossBattleStartRequestResult
{
	WBBSRR_MISSION_COMPLETE = 1,
	WBBSRR_BOSS_TIMEOUT
}
public enum WorldBossInfoRequestResult
{
	WBIRR_TIME_OUT = 1
}
public enum WorldBossLobbyMsgType
{
	WBLMT_NONE,
	WBLMT_MISSION_COMPLETE,
	WBLMT_TIME_OUT
}
public enum WorldBossPointRefreshReciveRequestResult
{
	WPRR_NOT_MATCH_BOSSCODE = 1,
	WPRR_NOT_ENOUGH_POINT,
	WPRR_NOT_MATCH_REWARD_COUNT,
	WPRR_EMPTY_POINT,
	WPRR_OVER_REWARD_COUNT
}
public enum WorldBossRewardRequestResult
{
	WBRRR_ALREADY_GETREWARD = 1
}
public enum WorldBossRewardType
{
	WBRT_TOTAL_POINT,
	WBRT_GROUP,
	WBRT_MISSION
}
public enum WorldBossType
{
	WBT_ATTACK = 1,
	WBT_DEFENCE,
	WBT_MAX,
	/// <summary>
	/// WBT_DEFEND aliases WBT_DEFENCE at two; WBT_MAX is three, one past the last kind.
	/// </summary>
	WBT_DEFEND = WBT_DEFENCE
}
