/*
 * Shows a player's introduction text in a bubble that resizes to fit it, and lets the owner edit
 * it. SetUserIntroduce shows the edit icon and enables the input collider only for the card's
 * owner, then shows the comment. OnSubmit rejects empty, too long or blacklisted input with a
 * message box. Accepted input is filtered, stripped of newlines and sent to the server. SetText
 * runs both right away and when the request completes.
 */
using System;
using UnityEngine;

public class PlayerInfoIntroduceItem : MonoBehaviour
{
	public GameObject _obejctSort;

	public GameObject _objectButtonIcon;

	public BoxCollider _inputCollider;

	public UISprite _spriteBackground;

	public UILabel _label;

	public Vector2 _spriteDistanceSize;

	public UIInput _inputScript;

	/// <summary>
	/// Extra collider width added to the background width.
	/// </summary>
	public float _addColliderX = 40f;

	private GamePlayerInfoCardBasic _gamePlayerInfoBasic;

	private void SetUserIntroduce(GamePlayerInfoCardBasic _basic)
	{
		_gamePlayerInfoBasic = _basic;
		// Only the owner sees the edit icon and can click the input area.
		_objectButtonIcon.SetActive(_gamePlayerInfoBasic.IsOwner());
		_inputCollider.enabled = _gamePlayerInfoBasic.IsOwner();
		SetText(_gamePlayerInfoBasic.GetComment());
	}

	private void SetText(string _text)
	{
		if (string.IsNullOrEmpty(_text))
		{
			// An empty or null comment shows the placeholder text instead.
			_text = LocalTextData.GetLocalText(1925);
		}
		_label.text = _text;
		// Updates the label so printedSize matches the text just set before it is measured.
		_label.Update();
		float printedHeight = _label.printedSize.y;
		Vector3 localScale = _label.transform.localScale;
		float labelHeight = printedHeight * localScale.y;
		float printedWidth = _label.printedSize.x;
		Vector3 localScale2 = _label.transform.localScale;
		float labelWidth = printedWidth * localScale2.x;
		// Subtracts one line of font size plus spacing. With a printed height of 60, scale 1,
		// distance y 40, font size 20 and spacing 4, the height is 60 + 40 - 24 = 76.
		_spriteBackground.height = Mathf.RoundToInt(labelHeight + _spriteDistanceSize.y - (_label.fontSize + _label.spacingY));
		// A printed width of 200 with distance x 30 gives a width of 230.
		_spriteBackground.width = Mathf.RoundToInt(labelWidth + _spriteDistanceSize.x);
		_inputCollider.size = new Vector3((float)_spriteBackground.width + _addColliderX, _spriteBackground.height, 0f);
		// The center is at half the width, so the collider reaches to the right of the origin.
		// With width 230 the collider is 270 wide and centered at x 135.
		_inputCollider.center = new Vector3(_inputCollider.size.x * 0.5f, 0f, 0f);
		if ((bool)_obejctSort)
		{
			_obejctSort.SendMessage("Sort");
		}
	}

	public void OnSubmit()
	{
		if (_inputScript.value == null || _inputScript.value == string.Empty)
		{
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1552), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			return;
		}
		// Input longer than the character limit is rejected, and the message starts with the
		// limit.
		if (_inputScript.value.Length > _inputScript.characterLimit)
		{
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(string.Format("{0} {1}", _inputScript.characterLimit, LocalTextData.GetLocalText(1553)), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			return;
		}
		if (ChatInfoData.IsStringBlackSpace(_inputScript.value))
		{
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(ChatInfoData.Data._localTextBlackSpace, null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			return;
		}
		_inputScript.value = LocalTextData.CheckChatText(_inputScript.value);
		// Removes line breaks so the comment is sent as a single line.
		_inputScript.value = _inputScript.value.Replace("\n", string.Empty).Replace(Environment.NewLine, string.Empty);
		UpdateUserInfoComment request = new UpdateUserInfoComment(_inputScript.value, OnCompleteIntroduceWrite);
		WebServerModule.instance.Request(request);
		// Shows the submitted text at once without waiting for the server. The callback shows it
		// again when the request completes.
		OnCompleteIntroduceWrite();
	}

	public void OnCompleteIntroduceWrite()
	{
		SetText(_inputScript.value);
	}
}
