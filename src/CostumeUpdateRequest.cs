/*
 * Asks the server to set a costume code on a character inventory entry and applies it locally when
 * the server agrees. The constructor sends both values and keeps them, because the response is
 * read only for its result code. OnRequestParse switches on the value RequestComplete returns; OK
 * writes the costume code to the CharInvenBasic, and each known failure shows a two-second
 * auto-closing message box with its own local text.
 */
using UnityEngine;

public class CostumeUpdateRequest : WebRequestBasic
{
	/// <summary>
	/// Failure codes numbered from 1, so CUR_COSTUME_WEAR is 5.
	/// </summary>
	private enum CostumeUpdateResult
	{
		CUR_XML_FIND		= 1,
		CUR_UNIQUECODE_MATCH,
		CUR_INVEN_NOT_COSTUME,
		CUR_GROWTH_LIMIT,
		CUR_COSTUME_WEAR,
	}

    /// <summary>
    /// Both fields are copied from the constructor so the OK branch can apply the same values that
    /// were sent.
    /// </summary>
    private uint _invenIndex;
    private int _costumeCode;
   
    public CostumeUpdateRequest(uint _charInvenIndex, int _code, RequestCompleteDelegate _onDelegate)
            : base("requestCostumeUpdate", _onDelegate)
    {
        _invenIndex = _charInvenIndex;
        _costumeCode = _code;
		
        _requestJson.AddField("char_inven_index", _invenIndex.ToString());
        _requestJson.AddField("costume_code",     _costumeCode.ToString());
    }

    public override int OnRequestParse(JSONObject _json)
    {
        // RequestComplete runs before the switch, so the cases below see whatever code it returns
        // rather than the raw parsed result.
        int returnValue = RequestComplete(int.Parse(GetJsonToString(_json, RESULT_FIELD)));

		switch (returnValue)
		{
			case (int)RequestResult.RR_OK:
			{
				// The entry is looked up by the index sent with the request and used without a
				// null check, so it must still exist locally.
				CharInvenBasic charInven = CharInvenManager.GetCharInvenByIndex(_invenIndex);
				charInven.SetCostumeCode(_costumeCode);
			}
			break;
			
			case (int)CostumeUpdateResult.CUR_XML_FIND:
			{
				// The message box is skipped when FindObjectManager has no instance; the result
				// code is still returned.
				if (FindObjectManager.instance != null)
				{
					FindObjectManager.instance.SetMessageBox(
						new MessageBoxData(LocalTextData.GetLocalText(64028), null, 
							MsgBoxType.MSG_TIMECLOSE, 2f, MsgCommandType.MCT_NONE, 
							string.Empty, string.Empty, "GUI1*textbar_char1"));
				}
			}
			break;

			case (int)CostumeUpdateResult.CUR_UNIQUECODE_MATCH:
			{
				if (FindObjectManager.instance != null)
				{
					FindObjectManager.instance.SetMessageBox(
						new MessageBoxData(LocalTextData.GetLocalText(64029), null, 
							MsgBoxType.MSG_TIMECLOSE, 2f, MsgCommandType.MCT_NONE, 
							string.Empty, string.Empty, "GUI1*textbar_char1"));
				}
			}
			break;

			case (int)CostumeUpdateResult.CUR_INVEN_NOT_COSTUME:
			{
				if (FindObjectManager.instance != null)
				{
					FindObjectManager.instance.SetMessageBox(
						new MessageBoxData(LocalTextData.GetLocalText(64030), null, 
							MsgBoxType.MSG_TIMECLOSE, 2f, MsgCommandType.MCT_NONE, 
							string.Empty, string.Empty, "GUI1*textbar_char1"));
				}
			}
			break;

			case (int)CostumeUpdateResult.CUR_GROWTH_LIMIT:
			{
				if (FindObjectManager.instance != null)
				{
					FindObjectManager.instance.SetMessageBox(
						new MessageBoxData(LocalTextData.GetLocalText(64031), null, 
							MsgBoxType.MSG_TIMECLOSE, 2f, MsgCommandType.MCT_NONE, 
							string.Empty, string.Empty, "GUI1*textbar_char1"));
				}
			}
			break;
			
			case (int)CostumeUpdateResult.CUR_COSTUME_WEAR:
			{
				if (FindObjectManager.instance != null)
				{
					FindObjectManager.instance.SetMessageBox(
						new MessageBoxData(LocalTextData.GetLocalText(64033), null, 
							MsgBoxType.MSG_TIMECLOSE, 2f, MsgCommandType.MCT_NONE, 
							string.Empty, string.Empty, "GUI1*textbar_char1"));
				}
			}
			break;
		}

		return RequestComplete(returnValue);
    }
}
