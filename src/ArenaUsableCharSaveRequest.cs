/*
 * Saves the player's arena character selection by sending the inventory indexes as one
 * asterisk-terminated string. On result 0 it stores that same string in ArenaManager, so the local
 * list matches what was sent. Results 1 to 3 each show their own message box and skip
 * RequestComplete.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class ArenaUsableCharSaveRequest : WebRequestBasic
{
	/// <summary>
	/// The builder is kept as a field because the string built in the constructor is reused when
	/// the save succeeds.
	/// </summary>
	private StringBuilder _sb = new StringBuilder();

	public ArenaUsableCharSaveRequest(List<uint> _saveCharList, RequestCompleteDelegate _onDelegate)
		: base("arenaUsableCharSave", _onDelegate)
	{
		for (int i = 0; i < _saveCharList.Count; i++)
		{
			// Each index is followed by an asterisk, so [5, 12] becomes "5*12*", and an empty list
			// sends an empty string.
			_sb.Append(_saveCharList[i]).Append("*");
		}
		_requestJson.AddField("char_inven_index_list", _sb.ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = System.Convert.ToInt32(GetJsonToString(_json, "result"));
		switch (result)
		{
		case 0:
			ArenaManager.SetUsableCharList(_sb.ToString());
			break;
		case 1:
			if ((bool)FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1802), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			return result;
		case 2:
			if ((bool)FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1814), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			return result;
		case 3:
			if ((bool)FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1794), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			return result;
		}
		return RequestComplete(result);
	}
}
