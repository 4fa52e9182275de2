/*
 * Renaming dialog that spends an inventory item. The item index is set by message, typed text is
 * tracked on submit and change, and OnOK validates it locally before sending the change request to
 * the web server. Each failed check shows a message box and stops. A successful response clears
 * the input, notifies the archives container if it is active, and closes the dialog.
 */
using UnityEngine;

public class ChangeNickName : MonoBehaviour 
{
	public GameObject _objectArchivesContain = null;

	public UIInput _inputScript;
	public UILabel _labelTitle;

	string _value = null;

	uint _itemIndex = 0;

	/// <summary>
	/// Input is cleared on disable, so the dialog opens empty next time.
	/// </summary>
	void OnDisable()
	{
		_inputScript.value = "";
		_inputScript.label.text = "";
		_value = "";
	}

	/// <summary>
	/// Only category 1 items get a title from resource data; other categories leave it empty. An
	/// unknown index is logged and the dialog closes.
	/// </summary>
	private void SetChangeNickNameItemInvenIndex(uint _invenIndex)
	{
		_itemIndex = _invenIndex;

		ItemInvenBasic _itemInvenBasic = ItemInvenManager.GetItemInvenByIndex(_itemIndex);

		if (_itemInvenBasic != null)
		{
			_labelTitle.text = string.Empty;
			if (_itemInvenBasic.GetCategory() == 1)
			{
				ResourcesBasic _basic = ResourcesData.GetResourcesBasicByCode(_itemInvenBasic.GetCode());

				if (_basic != null)
					_labelTitle.text = _basic._nameNoneBB;
			}
		}
		else
		{
			GameUtil.Log("_itemInvenBasic is null  : invenIndex = " + _itemIndex);
			gameObject.SendMessage("OnClose");
		}
	}

	public void OnSubmit()
	{
		// _value is taken from the input's label text, not from the input's value.
		_value = _inputScript.label.text;
	}

	public void OnChange()
	{
		_value = _inputScript.label.text;
	}

	public void OnOK()
	{
		// Checks run in order: empty, length, blocked words, unsupported language, then the
		// nickname check; only NC_OK sends a request. The length bounds are inclusive: with a
		// minimum of 2 and a maximum of 8, lengths 2 through 8 pass.
		if (_value == null || _value == string.Empty)
		{
			if (FindObjectManager.instance != null) 
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(65),null,MsgBoxType.MSG_BASE,0.0f,MsgCommandType.MCT_NONE,string.Empty,string.Empty,"GUI1*textbar_char1"));
			return;
		}
		
		if (_value.Length < GameDefaultData._nickNameMinimumCount || _value.Length > GameDefaultData._nickNameMaximumCount)
		{
			if (FindObjectManager.instance != null) 
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(66), null,MsgBoxType.MSG_BASE,0.0f,MsgCommandType.MCT_NONE,string.Empty,string.Empty,"GUI1*textbar_char1"));
			return;
		}

		if(ChatInfoData.IsStringBlackSpace(_value))
		{
			// The blocked-word and language checks use timed boxes that close after 1.5 seconds;
			// the others use the base box type.
			if(FindObjectManager.instance)
				FindObjectManager.instance.SetMessageBox(
					new MessageBoxData(ChatInfoData.Data._localTextBlackSpace,null,MsgBoxType.MSG_TIMECLOSE,1.5f,MsgCommandType.MCT_NONE,string.Empty,string.Empty,"GUI1*textbar_char1"));
			return;
		}

		if (ChatInfoData.IsSupportLanguageCheck(_value) == false)
		{
			if (FindObjectManager.instance) 
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2792), null, MsgBoxType.MSG_TIMECLOSE, 1.5f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			return;
		}
		
		// Results other than the four cases here show no message and send no request.
		switch (ChatInfoData.GetNickNameCheck(_value))
		{
			case NickCheck.NC_OK:
			{
				// SetNewNickName is passed as the request's callback.
				WebServerModule.instance.Request(new ItemUseChangeUserId(_itemIndex, _value, SetNewNickName));					
				break;
			}
			case NickCheck.NC_KOR_JAMO:
			{
				if (FindObjectManager.instance != null) 
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(67), null,MsgBoxType.MSG_BASE,0.0f,MsgCommandType.MCT_NONE,string.Empty,string.Empty,"GUI1*textbar_char1"));
			}
			break;
			case NickCheck.NC_SPECIAL_STRING:
			{
				if (FindObjectManager.instance != null) 
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(68), null,MsgBoxType.MSG_BASE,0.0f,MsgCommandType.MCT_NONE,string.Empty,string.Empty,"GUI1*textbar_char1"));
			}
			break;
			case NickCheck.NC_BLOCK_NICK:
			{
				if (FindObjectManager.instance != null)
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(37), null,MsgBoxType.MSG_BASE,0.0f,MsgCommandType.MCT_NONE,string.Empty,string.Empty,"GUI1*textbar_char1"));
			}
			break;
		}
	}

	private void SetNewNickName()
	{
        _inputScript.value = "";
        _inputScript.label.text = "";
        _value = "";

        if (_objectArchivesContain.activeInHierarchy)
		{
			_objectArchivesContain.SendMessage("OnCompleteResourceUseRequest");
		}

		gameObject.SendMessage("OnClose");
	}
}
