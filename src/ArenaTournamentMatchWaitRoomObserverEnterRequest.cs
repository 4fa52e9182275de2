/*
 * Sends an observer wait-room request for the two players of a match info. It passes player 1's
 * win count as step type, plus the group, the flag and both owner indexes. On result 0, a flag of
 * 1 loads both players' last usable decks and turns observer mode on, any flag other than 2 passes
 * both players' entry flags to the trigger, and flag 2 turns observer mode off. Every other result
 * shows a message box and returns without RequestComplete.
 */
using UnityEngine;

public class ArenaTournamentMatchWaitRoomObserverEnterRequest : WebRequestBasic
{
	private int _enterFlag;

	private ArenaTournamentMatchInfo _matchInfo;

	private GameObject _objectEventTrigger;

	public ArenaTournamentMatchWaitRoomObserverEnterRequest(ArenaTournamentMatchInfo _matchInfo, GameObject _objectEventTrigger, int _enterFlag, RequestCompleteDelegate _onDelegate)
		: base("arenaTournamentMatchWaitRoomObserverEnter", _onDelegate)
	{
		this._matchInfo = _matchInfo;
		this._enterFlag = _enterFlag;
		this._objectEventTrigger = _objectEventTrigger;
		_requestJson.AddField("user_step_type", _matchInfo._player1.WinCount.ToString());
		_requestJson.AddField("group_index", _matchInfo._groupIndex.ToString());
		_requestJson.AddField("flag", _enterFlag.ToString());
		_requestJson.AddField("owner_index_list", $"{_matchInfo._player1.OwnerIndex}*{_matchInfo._player2.OwnerIndex}");
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = System.Convert.ToInt32(GetJsonToString(_json, "result"));
		switch (result)
		{
		case 0:
			// Flag 1 parses the decks and then also takes the next branch, so the trigger receives
			// the entry flags as well.
			if (_enterFlag == 1)
			{
				_matchInfo._player1.ParseUsableCharDeck(GetJsonToString(_json, "user1_last_usable_deck"));
				_matchInfo._player2.ParseUsableCharDeck(GetJsonToString(_json, "user2_last_usable_deck"));
				ArenaObserverManager.IsObserverMode = true;
			}
			if (_enterFlag != 2)
			{
				// user1 maps to SetOwnerEnterFlag and user2 to SetEnemyEnterFlag, matching player
				// 1 and player 2 of the match info.
				_objectEventTrigger.SendMessage("SetOwnerEnterFlag", System.Convert.ToInt32(GetJsonToString(_json, "is_enter_user1")));
				_objectEventTrigger.SendMessage("SetEnemyEnterFlag", System.Convert.ToInt32(GetJsonToString(_json, "is_enter_user2")));
			}
			else
			{
				ArenaObserverManager.IsObserverMode = false;
			}
			break;
		case 1:
		case 2:
		case 5:
		case 7:
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(773), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			return result;
		case 3:
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(774), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			return result;
		case 4:
			if (FindObjectManager.instance != null)
			{
				ArenaTournamentStep currentStep = ArenaTournamentManager.ArenaTournamentInfo.GetCurrentStep();
				// The step this match needs is 2 plus twice player 1's win count: 0 wins gives
				// step 2 and 1 win gives step 4. If the current step is at most one below it, for
				// example 3 against 4, a countdown message built from the battle ready seconds is
				// shown; otherwise text 714 is shown.
				ArenaTournamentStep arenaTournamentStep = (ArenaTournamentStep)(2 + _matchInfo._player1.WinCount * 2);
				if ((int)currentStep <= (int)arenaTournamentStep - 1)
				{
					ArenaTournamentBasicList arenaTournamentBasicList = ArenaTournamentData.GetArenaTournamentBasicList();
					if (arenaTournamentBasicList != null)
					{
						string text = string.Empty;
						// The time text joins minutes with local text 9 and seconds with local
						// text 8, dropping any part that is zero. If GetRemainMin gives 1 and
						// GetRemainSec gives 0, the text is "1" followed by text 9; if both are
						// zero it stays empty. The result replaces "@" in text 775.
						int remainMin = GameUtil.GetRemainMin(arenaTournamentBasicList._battleReadySecond);
						if (remainMin > 0)
						{
							text += remainMin;
							text += LocalTextData.GetLocalText(9);
						}
						int remainSec = GameUtil.GetRemainSec(arenaTournamentBasicList._battleReadySecond);
						if (remainSec > 0)
						{
							text += remainSec;
							text += LocalTextData.GetLocalText(8);
						}
						FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(775).Replace("@", text), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
					}
				}
				else
				{
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(714), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				}
			}
			// Whichever message was chosen, an active trigger is asked to refresh its observer
			// button.
			if (_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy)
			{
				_objectEventTrigger.SendMessage("OnObserverButtonRefresh");
			}
			return result;
		case 6:
			if (FindObjectManager.instance != null)
			{
				int maxObserverCount = ArenaTournamentData.GetMaxObserverCount();
				// The "@" in text 713 is replaced by the maximum observer count from
				// ArenaTournamentData.
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(713).Replace("@", maxObserverCount.ToString()), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			return result;
		default:
			return result;
		}
		return RequestComplete(result);
	}
}
