/*
 * Shows a result-bag button only when the current battle's special mode defines a result bag, and
 * opens a bag inventory panel when it is clicked. The panel is instantiated from a prefab on the
 * first click only, kept in _objectInven, and only reactivated on later clicks.
 */
using UnityEngine;

public class BattleResultBagButton : MonoBehaviour {
	public Transform	_transformInvenParent;
	public GameObject	_objectIcon;
	public UILabel		_labelTitle;

	GameObject 			_objectInven;
	
	/// <summary>
	/// The button hides in all-season campaign battles and when the special mode has no bag icon
	/// or no bag item list ("none").
	/// </summary>
	void Awake() {
		if(BattlePlayManager.IsCampaignBattleModeAllSeason()) {
			gameObject.SetActive(false);
		} else {
			SpecialModeBattleBasic		_basic = BattlePlayManager.GetSpecialModeBattleBasic();
			if(_basic == null ||
				_basic.IsResultBag() == false) {
				gameObject.SetActive(false);
			} else {
				_objectIcon.SendMessage("ChangeSpriteByPath", _basic._resultBagIcon);
				_labelTitle.text	= LocalTextData.GetLocalText(_basic._resultBagNameCode);

				gameObject.SendMessage("SetShow", 0.0f);
			}
		}
	}

	public void OnButtonClick() {
		if(_objectInven == null) {
			_objectInven = Instantiate (Resources.Load( "Prefabs/GameGUI/BattleResultBagInven", typeof(GameObject) ) as GameObject, 
			                            Vector3.zero, 
			                            Quaternion.identity) as GameObject;
			
			Transform	_transformSource	= _objectInven.transform;
			// Reparenting and then resetting scale and position places the panel at the parent's
			// origin at unit size.
			_transformSource.parent				= _transformInvenParent;
			_transformSource.localScale			= Vector3.one;
			_transformSource.localPosition		= Vector3.zero;
		}

		_objectInven.SetActive(true);
	}
}
