/*
 * Fills the arena reward panel from ArenaManager and ArenaBattleInfoData, and opens the reward
 * list window, which is told to load its contents through SetData.
 */
using System;
using UnityEngine;

public class ArenaRewardInfoContain : MonoBehaviour
{
	public GameObject _objectRank;

	public GameObject _objectRating;

	public GameObject _objectRatingSort;

	public GameObject _objectDailyWinRewardInfo;

	public GameObject _objectRewardWindow;

	public void OnClickRewardWindow()
	{
		this._objectRewardWindow.SetActive(true);
		this._objectRewardWindow.SendMessage("SetData");
	}

	private void SetInfo()
	{
		int arenaRank = ArenaManager.GetArenaRank();
		// A rank of zero hides the rank label; otherwise the rank is shown followed by a localized
		// suffix.
		if (arenaRank != 0)
		{
			this._objectRank.SetActive(true);
			this._objectRank.SendMessage("SetText", string.Format("{0}{1}", arenaRank, LocalTextData.GetLocalText(0x55)));
		}
		else
		{
			this._objectRank.SetActive(false);
		}
		// The "@" in the localized template becomes the rating before the sort object is told to
		// re-sort.
		this._objectRating.SendMessage("SetText", LocalTextData.GetLocalText(0x760).Replace("@", ArenaManager.GetArenaRating().ToString()));
		this._objectRatingSort.SendMessage("Sort");
		int dailyWinCount = ArenaManager.GetDailyWinCount();
		int arenaDailyWinRewardCount = ArenaBattleInfoData.GetArenaDailyWinRewardCount();
		// Once daily wins reach the reward count a fixed text is shown; below it "@" and "#"
		// become wins and target, e.g. "2" and "5".
		if (dailyWinCount >= arenaDailyWinRewardCount)
		{
			this._objectDailyWinRewardInfo.SendMessage("SetText", LocalTextData.GetLocalText(0x735));
		}
		else
		{
			this._objectDailyWinRewardInfo.SendMessage("SetText", LocalTextData.GetLocalText(0x734).Replace("@", dailyWinCount.ToString()).Replace("#", arenaDailyWinRewardCount.ToString()));
		}
	}
}
