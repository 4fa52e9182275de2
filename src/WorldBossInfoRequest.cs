/*
 * Fetches the current world boss state, namely group, boss code, max and current HP, finishing
 * owner and revive count, and stores it in WorldBossManager before the delegate fires. When no
 * boss exists it shows a message on the window and fades the scene instead.
 */
using UnityEngine;

// 월드보스 UI 진입에 필요한 정보 획득.
public class WorldBossInfoRequest : WebRequestBasic {

	private GameObject _objectWorldBossWindow;

	public WorldBossInfoRequest(GameObject _objectWindow, WebRequestBasic.RequestCompleteDelegate _onDelegate) : base("worldbossInfo", _onDelegate)
	{
		_objectWorldBossWindow = _objectWindow;
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = System.Convert.ToInt32(GetJsonToString(_json, "result"));

		switch((RequestResult)result)
		{
		case RequestResult.RR_OK:
			WorldBossManager.SetBossInfo(System.Convert.ToInt32(GetJsonToString(_json, "group_id")),
			                             System.Convert.ToInt32(GetJsonToString(_json, "worldboss_code")),
			                             System.Convert.ToInt32(GetJsonToString(_json, "max_hp")),
			                             System.Convert.ToInt32(GetJsonToString(_json, "current_hp")),
			                             System.Convert.ToUInt32(GetJsonToString(_json, "finish_owner_index")));

			WorldBossManager.WorldBossReviveCount =	System.Convert.ToInt32(GetJsonToString(_json, "boss_number"));
			break;

		// This path and unknown results return without RequestComplete, so the caller's delegate
		// is not called.
		case RequestResult.RR_BOSS_NOT_EXIST:
			if(FindObjectManager.instance)
			{
				// The window and message box are touched only when FindObjectManager exists, but
				// the fade-out below runs in either case.
				_objectWorldBossWindow.SendMessage("SetLobbyMessageType", GameUtil.ParseInt(2));

				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(4001), _objectWorldBossWindow,
				                                                            MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty,
				                                                            "GUI1*textbar_char1"));
			}

			BlackScene.instance.SetFadeOut(null,0.1f);
			return result;
		default:
			GameUtil.Log("WorldBossInfoRequest _resultType : " + result);
			return result;
		}

		return RequestComplete(result);
	}
}
