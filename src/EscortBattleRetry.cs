/*
 * Retries an escort battle by reviving the target. Success spends the configured revival goods and
 * sets the target health from the reply.
 */
using System;
using UnityEngine;

public class EscortBattleRetry : WebRequestBasic
{
	private GameObject _objectMsgBox;

	public EscortBattleRetry(GameObject _object, RequestCompleteDelegate _onDelegate)
		: base("escortBattleRetry", _onDelegate)
	{
		_objectMsgBox = _object;
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = Convert.ToInt32(GetJsonToString(_json, "result"));
		switch (result)
		{
		case 0:
			// The configured count is negated, so this call removes the revival cost instead of
			// adding goods.
			UserDataManager.AddUserItemByClient(0u, EscortBattleInfoData.Info._escortTargetRevivalGoodsType, 0, -EscortBattleInfoData.Info._escortTargetRevivalGoodsCount);
			EscortBattleManager.SetTargetCurrentHealth(Convert.ToInt32(GetJsonToString(_json, "escort_target_hp")));
			break;
		case 1:
			// Result 1 shows message 170 in a timed-close box, provided the box object still
			// exists, and returns without RequestComplete.
			if ((bool)_objectMsgBox)
			{
				_objectMsgBox.SetActive(true);
				_objectMsgBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(170), null, MsgBoxType.MSG_TIMECLOSE, 1f));
			}
			return result;
		}
		return RequestComplete(result);
	}
}
