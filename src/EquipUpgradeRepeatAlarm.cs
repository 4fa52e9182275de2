/*
 * Shows repeat-run progress: the requests done and a remaining count of _maxCount minus
 * _currentCount, for example 10 − 3 = 7. Its close button asks for confirmation, and confirming
 * tells the upgrade window to stop repeating.
 */
using System;
using UnityEngine;

public class EquipUpgradeRepeatAlarm : MonoBehaviour
{
	private void SetRepeatAlarm(RepeatCountData _data)
	{
		this._labelText.text = LocalTextData.GetLocalText(2265).Replace("@", _data._currentCount.ToString());
		string remainText = string.Empty;
		int targetGrade = _data._targetGrade;
		// Only target grades 3, 6 and 9 add a label; any other grade leaves only the
		// remaining-count text.
		if (targetGrade != 3)
		{
			if (targetGrade != 6)
			{
				if (targetGrade == 9)
				{
					remainText = LocalTextData.GetLocalText(2542);
				}
			}
			else
			{
				remainText = LocalTextData.GetLocalText(2541);
			}
		}
		else
		{
			remainText = LocalTextData.GetLocalText(2540);
		}
		remainText = remainText + " " + LocalTextData.GetLocalText(2544).Replace("@", (_data._maxCount - _data._currentCount).ToString());
		this._labelRemainText.text = remainText;
	}

	public void OnClickX()
	{
		if (FindObjectManager.instance)
		{
			// Passes this object as the message box target so that OnMsgOk or OnMsgX is called
			// back here.
			FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2278), base.gameObject, MsgBoxType.MSG_YESNO, 0f, 2279, 1693));
		}
	}

	private void OnMsgOk()
	{
		// The upgrade window turns repeat off before this alarm hides itself.
		this._objectUpgradeWindow.SendMessage("OnUserCancleClcik");
		base.gameObject.SetActive(false);
	}

	private void OnMsgX()
	{
	}

	public GameObject _objectUpgradeWindow;

	public UILabel _labelText;

	public UILabel _labelRemainText;
}
