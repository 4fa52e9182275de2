/*
 * Shows how many thank-you points the viewer can still give today and sends one to the player on
 * the card. The button is enabled only while the daily give count is above zero. After the server
 * confirms, the button is redrawn and the container is told to refresh the player's thank-you
 * total.
 */
using System;
using UnityEngine;

public class PlayerInfoOtherUserThankyou : MonoBehaviour
{
	public GameObject _objectContain;

	public GameObject _objectButton;

	public GameObject _objectRemainText;

	private GamePlayerInfoCardBasic _gamePlayerInfoBasic;

	private void SetOtherUserInfo(GamePlayerInfoCardBasic _basic)
	{
		GameUtil.Log("PlayerInfoOtherUserThankyou : SetOtherUserInfo");
		_gamePlayerInfoBasic = _basic;
		SetThankyouButton();
	}

	/// <summary>
	/// A daily give count of zero hides the remaining-count text and disables the button. Otherwise
	/// '@' in the text becomes the count.
	/// </summary>
	private void SetThankyouButton()
	{
		if (UserDataManager.DailyData.GetThanksGivePoint() == 0)
		{
			_objectRemainText.SetActive(false);
			_objectButton.SendMessage("SetButtonEnable", false);
		}
		else
		{
			_objectRemainText.SetActive(true);
			_objectRemainText.SendMessage("SetText", LocalTextData.GetLocalText(1649).Replace("@", UserDataManager.DailyData.GetThanksGivePoint().ToString()));
			_objectButton.SendMessage("SetButtonEnable", true);
		}
		_objectButton.SendMessage("Sort");
	}

	public void OnClickThankYouPoint()
	{
		// The count is read again on click, in case it reached zero after the button was drawn.
		if (UserDataManager.DailyData.GetThanksGivePoint() == 0)
		{
			if ((bool)FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1539), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
		}
		else
		{
			WebServerModule.instance.Request(new GiveToOthersThanksPointRequest(_gamePlayerInfoBasic.GetUserIndex(), OnCompletGiveToOthersThanksPointRequest));
		}
	}

	private void OnCompletGiveToOthersThanksPointRequest()
	{
		SetThankyouButton();
		if ((bool)_objectContain)
		{
			// Asks the container to redraw the thank-you total shown on the card.
			_objectContain.SendMessage("SetThankyouPointInfo");
		}
	}
}
