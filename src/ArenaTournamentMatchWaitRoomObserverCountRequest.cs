/*
 * Asks how many observers are watching the wait room of two players, sending their owner indexes
 * joined by an asterisk, as in "1001*1002". Result 0 passes observer_count to an active trigger
 * and completes. Result 1 sends OnRequestFailed and shows message text 773. All other results
 * return without RequestComplete.
 */
using UnityEngine;

public class ArenaTournamentMatchWaitRoomObserverCountRequest : WebRequestBasic
{
	private GameObject _objectEventTrigger;

	public ArenaTournamentMatchWaitRoomObserverCountRequest(int _winCount, int _groupIndex, uint _leftOwnerIndex, uint _rightOwnerIndex, GameObject _objectEventTrigger, RequestCompleteDelegate _onDelegate)
		: base("arenaTournamentMatchWaitRoomObserverCount", _onDelegate)
	{
		this._objectEventTrigger = _objectEventTrigger;
		_requestJson.AddField("user_step_type", _winCount.ToString());
		_requestJson.AddField("group_index", _groupIndex.ToString());
		_requestJson.AddField("owner_index_list", $"{_leftOwnerIndex}*{_rightOwnerIndex}");
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = System.Convert.ToInt32(GetJsonToString(_json, "result"));
		switch (result)
		{
		case 0:
			if (_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy)
			{
				int observerCount = System.Convert.ToInt32(GetJsonToString(_json, "observer_count"));
				_objectEventTrigger.SendMessage("SetObserverCount", observerCount);
			}
			break;
		case 1:
			if (_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy)
			{
				_objectEventTrigger.SendMessage("OnRequestFailed");
			}
			// The message box is shown only when FindObjectManager.instance passes its bool
			// conversion.
			if ((bool)FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(773), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			return result;
		default:
			return result;
		}
		return RequestComplete(result);
	}
}
