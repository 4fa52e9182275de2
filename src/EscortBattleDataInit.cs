/*
 * Starts a new escort battle run. On success it stores the create value, stage, random seed and
 * target health from the reply, and deducts the run's energy cost locally.
 */
using System;
using UnityEngine;

public class EscortBattleDataInit : WebRequestBasic
{
	private GameObject _objectMsgBox;

	public EscortBattleDataInit(GameObject _objectMsgBox, RequestCompleteDelegate _onDelegate)
		: base("escortBattleDataInit", _onDelegate)
	{
		this._objectMsgBox = _objectMsgBox;
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = Convert.ToInt32(GetJsonToString(_json, "result"));
		switch (result)
		{
		case 0:
			EscortBattleManager.SetEscortBattleData(int.Parse(GetJsonToString(_json, "create_value")), int.Parse(GetJsonToString(_json, "escort_stage")), int.Parse(GetJsonToString(_json, "rand_seed")), int.Parse(GetJsonToString(_json, "escort_target_hp")));
			UserDataManager.DailyData.AddEnergyByClient(-EscortBattleInfoData.Info._initEscortEnergyPoint);
			break;
		case 1:
			// On result 1 the code refreshes daily data with a new request and shows message 169
			// in the given box. If the box object is null or destroyed, nothing is shown or
			// refreshed. Either way the code returns without RequestComplete.
			if ((bool)_objectMsgBox)
			{
				WebServerModule.instance.Request(new OwnerDailyDataRequest(null));
				_objectMsgBox.SetActive(true);
				_objectMsgBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(169), null, MsgBoxType.MSG_BASE, 1f));
			}
			return result;
		}
		return RequestComplete(result);
	}
}
