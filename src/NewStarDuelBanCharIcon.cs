/*
 * Draws one banned-character slot. Awake instantiates a CharIcon prefab as a child. SetData,
 * reached by SendMessage, fills that icon from a CharBasic and sets the name label.
 * OnClickCharInfo opens the "CharCardSimpleWindow" popup for the stored character at its max
 * growth level. Until SetData has stored a character, a click does nothing.
 */
using UnityEngine;

public class NewStarDuelBanCharIcon : MonoBehaviour
{
	public GameObject _objectCharName;

	private CharBasic _charBasic;
	private GameObject _objectCharIcon;

	void Awake()
	{
		_objectCharIcon = Instantiate(Resources.Load("Prefabs/Icon/CharIcon", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
		Transform _tranform = _objectCharIcon.transform;
		_tranform.parent = transform;
		_tranform.localScale = Vector3.one;
		_tranform.localPosition = Vector3.zero;
	}

	public void OnClickCharInfo()
	{
		if (_charBasic == null)
			return;

		// The popup gets a converted copy built at the character's max growth level with 0 as the
		// last argument.
		BattleCharData _data = new BattleCharData(GameUtil.ConvertSimpleByCharCode(_charBasic._code, (short) _charBasic._growthInfo._maxLevel, 0));
		GameObject _popup = FindObjectManager.instance.GetObject("CharCardSimpleWindow");
		if (_popup != null)
		{
			_popup.SetActive(true);
			_popup.SendMessage("SetCharacterSimpleData", _data);
		}
	}

	private void SetData(CharBasic _banCharBasic)
	{
		// A null character leaves the slot showing whatever it held before.
		if (_banCharBasic == null)
			return;

		_charBasic = _banCharBasic;

		if (_objectCharIcon != null)
		{
			_objectCharIcon.SetActive(true);
			_objectCharIcon.SendMessage("SetStar", _charBasic);
			_objectCharIcon.SendMessage("SetCharPath", _charBasic.GetCharDesignBasic(0)._uiIconImageName);
			_objectCharIcon.SendMessage("SetCharType", _charBasic._type);
			_objectCharIcon.SendMessage("DisableLevel");
		}

		_objectCharName.SendMessage("SetText", _charBasic._name);
	}
}
