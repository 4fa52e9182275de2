/*
 * On click, shows a message box with local text 1714, but only if FindObjectManager.instance
 * exists.
 */
using UnityEngine;


public class WaitForUpdateLockButton : MonoBehaviour
{
	public void OnClickLockButton()
	{
		if(null != FindObjectManager.instance )
		{
			FindObjectManager.instance.SetMessageBox( new MessageBoxData(LocalTextData.GetLocalText(1714)) );
		}
	}
}
