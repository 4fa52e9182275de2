/*
 * Requests a duel match. On success it stores the opponent, both ratings and ranks and the restart
 * delay in DuelModeManager, charges the sword cost, seeds the battle random and records the
 * starting tier. The match sync delay flag is raised in the constructor and cleared on every
 * non-zero result. Results 1 to 3 and 5 return before RequestComplete, while 0 and other codes
 * reach it.
 */
using System;
using UnityEngine;

public class OwnerDuelModeStartRequest : WebRequestBasic
{
	private GameObject _obj;

	public OwnerDuelModeStartRequest(GameObject _object, RequestCompleteDelegate _onDelegate)
		: base("duelBattleStart", _onDelegate)
	{
		_obj = _object;
		// Raised as soon as the request is built, so it stays set until a failing reply clears it.
		DuelModeManager.SetMatchSyncDelay(true);
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = System.Convert.ToInt32(GetJsonToString(_json, "result"));
		switch (result)
		{
		case 0:
			DuelModeManager.SetMatchSyncDelay(true);
			// The owner always plays blue in a duel started here.
			DuelModeManager.SetMatchOwnerTeam(TeamType.TEAM_BLUE);
			DuelModeManager.SetDuelRank(System.Convert.ToInt32(GetJsonToString(_json, "owner_rank")));
			DuelModeManager.SetDuelRating(System.Convert.ToInt32(GetJsonToString(_json, "owner_rating")));
			DuelModeManager.SetMatchEnemyIndex(System.Convert.ToUInt32(GetJsonToString(_json, "enemy_index")));
			DuelModeManager.SetMatchEnemyRank(System.Convert.ToInt32(GetJsonToString(_json, "enemy_rank")));
			DuelModeManager.SetMatchEnemyRating(System.Convert.ToInt32(GetJsonToString(_json, "enemy_rating")));
			DuelModeManager.SetMatchEnemyId(GetJsonToString(_json, "enemy_id"));
			DuelModeManager.SetMatchEnemyDeck(GetJsonToString(_json, "enemy_deck"));
			DuelModeManager.SetRestartableSec(System.Convert.ToInt32(GetJsonToString(_json, "battle_delay_time")));
			// Spends the configured sword cost locally only after the server has accepted the
			// start.
			UserDataManager.UserData.AddDuelSwordByClient(-DuelModeData.GetData()._duelSwordPoint);
			PlayRandomManager.CreateRandom(System.Convert.ToInt32(GetJsonToString(_json, "rand_seed")));
			if (_json.HasField("xigncode_seed"))
			{
				BrowndustPluginManager.Instance.OnReciveXigncodeSeed(GetJsonToString(_json, "xigncode_seed"));
			}
			// Recorded after the owner's rating and rank from this reply are stored.
			DuelModeManager.SetBattleStartTierIndex(DuelModeManager.GetCurrentDuelTierBasic()._index);
			break;
		// Results 1, 2 and 3 each send their own failure message to the caller's object when it
		// exists.
		case 1:
			if (_obj != null)
			{
				_obj.SendMessage("StartFailNotEnough");
			}
			DuelModeManager.SetMatchSyncDelay(false);
			return result;
		case 2:
			if (_obj != null)
			{
				_obj.SendMessage("StartFailMatch");
			}
			DuelModeManager.SetMatchSyncDelay(false);
			return result;
		case 3:
			if (_obj != null)
			{
				_obj.SendMessage("StartFailClose");
			}
			DuelModeManager.SetMatchSyncDelay(false);
			return result;
		// Result 5 clears the sync delay like the other failures and returns before RequestComplete.
		case 5:
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1821), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			DuelModeManager.SetMatchSyncDelay(false);
			return result;
		default:
			DuelModeManager.SetMatchSyncDelay(false);
			break;
		}
		return RequestComplete(result);
	}
}
