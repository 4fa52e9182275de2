/*
 * One cell of the region grid: it shows a region's localized name and a selectable button, and
 * reports clicks with the region id to the window set through SetEventTrigger. A padding cell past
 * the end of the list is blanked by SetEmpty, which hides the label, the button and the separator
 * line.
 */
using UnityEngine;

public class RegionGridItem : MonoBehaviour {
	public UILabel		_labelRegionName;	//외부주입
	public GameObject	_objectButton;
	public GameObject	_objectLine;

	LocaleRegionBasic	_basic;
	GameObject			_objectEventTrigger;


	void SetEventTrigger(GameObject _objectContaion) {
		_objectEventTrigger = _objectContaion;
	}

	void SetRegionBasic(LocaleRegionBasic _regionBasic) {
		_basic						= _regionBasic;
		_labelRegionName.gameObject.SetActive(true);
		_labelRegionName.text		= LocalTextData.GetLocalText(_basic._textCode);

		LineObjectActive(true);
	}

	void SetSelectRegion(int _selectRegion) {
		_objectButton.SetActive(true);

		// A cell that has no region yet always shows as unselected.
		if(_basic != null && _basic._region == _selectRegion) {
			_objectButton.SendMessage("SetButtonByType", ButtonEnableStateType.BEST_SELECT);
		} else {
			_objectButton.SendMessage("SetButtonByType", ButtonEnableStateType.BEST_UNSELECT);
		}
	}

	void SetEmpty() {
		_labelRegionName.gameObject.SetActive(false);
		_objectButton.SetActive(false);

		LineObjectActive(false);
	}

	void LineObjectActive(bool _isActive) {
		// The separator line is optional.
		if(_objectLine == null) {
			return;
		}

		_objectLine.SetActive(_isActive);
	}

	//----------------------------//

	public void OnClickButton() {
		if(_basic == null) {
			return;
		}

		if(_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy) {
			_objectEventTrigger.SendMessage("SelectRegion", _basic._region);
		}
	}

}
