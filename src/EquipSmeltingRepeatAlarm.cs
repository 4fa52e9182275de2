/*
 * Shows progress of a repeated smelting run: completed count, remaining count and success count,
 * each put into a localized template in place of '@'. Closing opens a yes/no message box.
 * Confirming tells the upgrade window to cancel and hides this alarm, while OnMsgX does nothing.
 */
using UnityEngine;

public class EquipSmeltingRepeatAlarm : MonoBehaviour {
	public GameObject _objectUpgradeWindow;

	public UILabel _labelText;
	public UILabel _labelRemainText;
	public UILabel _labelSuccessCount;

	void SetRepeatAlarm( EquipSmeltingRepeatData _data )
	{
		_labelText.text = LocalTextData.GetLocalText(2696).Replace("@", string.Format("{0}", _data._currentRepeatCount) );

		// Remaining is the planned count minus the done count, e.g. 10 planned and 3 done shows 7.
		string _remainText = LocalTextData.GetLocalText(2544).Replace("@", string.Format("{0}", _data._repeatCount - _data._currentRepeatCount ) );
		_labelRemainText.text = _remainText;

		string _successText = LocalTextData.GetLocalText(2693);
		
		_successText = _successText.Replace("@", string.Format("{0}", _data._repeatSuccessCount ));
		
		_labelSuccessCount.text = _successText;

		gameObject.SendMessage("Sort");
	}

	public void OnClickX()
	{
		if( FindObjectManager.instance )
		{
			// Nothing opens if FindObjectManager.instance is missing; the box is given this object
			// as its target.
			FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(283), gameObject, MsgBoxType.MSG_YESNO, 0.0f, 2279, 1693) );
		}
	}

	void OnMsgOk()
	{
		_objectUpgradeWindow.SendMessage("OnUserCancleClcik");
		gameObject.SetActive(false);
	}

	void OnMsgX()
	{
		
	}
}
