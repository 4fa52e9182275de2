/*
 * Sends a new collection state for a character inventory entry and, on OK, records that state for
 * the character's unique code in CharInvenManager and logs it. Only the inventory index and state
 * are sent; the unique code is kept for the local update. Each known failure shows a message box
 * with its own local text and returns without RequestComplete, as does any other non-OK code.
 */
using UnityEngine;

public class UpdateCharCollectionRequest : WebRequestBasic
{
	/// <summary>
	/// Not sent to the server; used only to update local data after the server accepts the state.
	/// </summary>
	private int _charUniqueCode;
	private int _updateCollectionState;

	public UpdateCharCollectionRequest(int _charUniqueCode, uint _invenIndex, int _updateCollectionState, RequestCompleteDelegate _onDelegate = null)
		: base("updateCharCollection", _onDelegate)
	{
		this._charUniqueCode = _charUniqueCode;
		this._updateCollectionState = _updateCollectionState;
		
		_requestJson.AddField("inven_index", _invenIndex.ToString());
		_requestJson.AddField("collection_state", _updateCollectionState.ToString());
	}
	
	public override int OnRequestParse(JSONObject _json)
	{
		int resultTemp = System.Convert.ToInt32(GetJsonToString(_json, RESULT_FIELD));
		switch (resultTemp)
		{
			case (int)RequestResult.RR_OK:
			{
				// The state applied is the one sent, since this response is read only for its
				// result code.
				CharInvenManager.UpdateCollectionChar(_charUniqueCode, _updateCollectionState);
				GameUtil.LogWarning("UpdateCharCollectionRequest CharUnique : " + _charUniqueCode + " State : " + (CharDictionaryRewardState)_updateCollectionState);
			}
			break;

			case (int)CharCollectionResult.CCR_XML_FIND:
			{
				ShowErrorMessageBox(694);
			}
			return resultTemp;

			case (int)CharCollectionResult.CCR_UNIQUECODE_NOT_MATCH:
			{
				ShowErrorMessageBox(695);
			}
			return resultTemp;

			case (int)CharCollectionResult.CCR_NOT_REGIST:
			{
				ShowErrorMessageBox(696);
			}
			return resultTemp;

			case (int)CharCollectionResult.CCR_CHAR_NOT_COLLECTION_NA:
			{
				ShowErrorMessageBox(697);
			}
			return resultTemp;

			case (int)CharCollectionResult.CCR_NOT_CLEAR_QUEST:
			{
				ShowErrorMessageBox(700);
			}
			return resultTemp;

			case (int)CharCollectionResult.CCR_NOT_REGISTER:
			{
				ShowErrorMessageBox(693);
			}
			return resultTemp;

			case (int)CharCollectionResult.CCR_REWARD_STATE_FIND:
			{
				ShowErrorMessageBox(698);
			}
			return resultTemp;

			default:
			return resultTemp;
		}

		return RequestComplete(resultTemp);
	}
	private void ShowErrorMessageBox(int _localTextCode)
	{
		if (FindObjectManager.instance != null)
		{
			FindObjectManager.instance.SetMessageBox(
				new MessageBoxData(LocalTextData.GetLocalText(_localTextCode), null, 
					MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, 
					string.Empty, string.Empty, "GUI1*textbar_char1"));
		}
	}
}
