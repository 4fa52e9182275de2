/*
 * Claims the player's weekly New Star Duel ranking reward and records that it has been taken. On
 * success each returned item is added to the inventory and collected into a list, which is sent to
 * the given object. A weekly-rank mission is also completed when the player has a week rank. When
 * the server says the reward was already taken, the same taken state is set and a message box is
 * shown. Both paths end in RequestComplete.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class OwnerNewStarDuelWeekRankingRewardRequest : WebRequestBasic
{
	private GameObject _objectEventTrigger;

	public OwnerNewStarDuelWeekRankingRewardRequest (GameObject _obj, WebRequestBasic.RequestCompleteDelegate _onDelegate) : base("newStarDuelReward", _onDelegate)
	{
		this._objectEventTrigger = _obj;
	}

	public override int OnRequestParse (JSONObject _json)
	{
		int newStarDuelRewardResult = System.Convert.ToInt32(this.GetJsonToString(_json, "result"));
		switch (newStarDuelRewardResult) {
		case (int)OwnerNewStarDuelWeekRankingRewardResult.RESULT_SUCCESS:
			// Set before any items are read, so the reward is marked taken even if parsing below
			// throws.
			NewStarDuelManager.UserInfo.WeekRewardAcquire = (int)NewStarDuelRankingRewardType.AcquireComplete;

			List<RandomGoodsBasic> _goodsList = new List<RandomGoodsBasic>();

			for (int i = 0 ; i < _json.Count ; i++) {
				JSONObject itemInfo = _json[i];
				if (itemInfo.GetField("count") == null) {
					continue;
				}
							
				RandomGoodsBasic goods = new RandomGoodsBasic();

				uint index = System.Convert.ToUInt32(this.GetJsonToString(itemInfo, "index"));

				goods._type = System.Convert.ToInt32(this.GetJsonToString(itemInfo, "type"));
				goods._code = System.Convert.ToInt32(this.GetJsonToString(itemInfo, "code"));
				goods._count = System.Convert.ToInt32(this.GetJsonToString(itemInfo, "count"));
				_goodsList.Add(goods);

				UserDataManager.AddUserItemByClient(index, goods._type, goods._code, goods._count);
			}

			// The goods list is sent only when a target object was given; the items are added to
			// the inventory either way.
			if(_objectEventTrigger != null)
			{
				_objectEventTrigger.SendMessage("SetWeekRewardGoodsList", _goodsList);
			}

			// Skipped when WeekRank is 0.
			if (NewStarDuelManager.UserInfo.WeekRank != 0) {
				MissionManager.WeekRankCompleteMission(MissionRequirementType.Rank_weekly_new_star_duel_ranking, NewStarDuelManager.UserInfo.WeekRank, 1);
			}
			break;
		case (int)OwnerNewStarDuelWeekRankingRewardResult.RESULT_FAIL_COMPLETE:
			NewStarDuelManager.UserInfo.WeekRewardAcquire = (int)NewStarDuelRankingRewardType.AcquireComplete;

			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1389), null, MsgBoxType.MSG_BASE, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			break;
		}

		return RequestComplete(newStarDuelRewardResult);
	}
}
