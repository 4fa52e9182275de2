/*
 * Opens the linked window on click, optionally behind a fade, then sends it an optional message
 * and, for tabs, the honor shop tab to select.
 */
using UnityEngine;

public class DuelShopTabLink : MonoBehaviour {
	public bool _isTab;
	public bool _isBlackScene;
	public GameObject _objectTabWindow;
	public string _callFunction;
	
	void OnClick () {
		if (_objectTabWindow == null)
			return;
	
		if (_isBlackScene)
			BlackScene.instance.SetFadeIn (OnClickProcess);
		else	
			OnClickProcess ();
	}
	
	void OnClickProcess() {
		_objectTabWindow.SetActive (true);
		// An empty name sends no extra message.
		if (_callFunction != string.Empty)
			_objectTabWindow.SendMessage (_callFunction);
		if (_isTab)
			_objectTabWindow.SendMessage ("SelectShopTabType",DuelModeData.GetData ()._uiMoveHonorShop);
	}
	
	void SetTabIndex (int _index) {
		
	}
}
