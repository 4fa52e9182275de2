/*
 * Draws one rune option line: an icon, a value text coloured as a main or sub option, and a
 * vertical position. The owning rune slot sets the type and option type before the value.
 */
using UnityEngine;

public class CharInventoryRuneOptionInfo : MonoBehaviour {

	public GameObject _objectOptionIcon;
	public GameObject _objectOptionText;

	public Color _mainOptionTextColor;
	public Color _subOptionTextColor;

	/// <summary>
	/// Indexed by option type, so it needs an entry for every option type sent to SetOptionType.
	/// </summary>
	public string[] _optionIconPath = new string[10];

	int _optionType;
	int _type;

	Transform _transform;

	void Awake() {
		_transform = transform;
	}

	void SetType(int _type) {
		this._type = _type;
	}

	void SetOptionType(int _optionType) {
		this._optionType = _optionType;
	}

	/// <summary>
	/// Reads both _optionType and _type, so SetType and SetOptionType have to be sent first. A type
	/// other than 0 or 1 keeps the previous text colour.
	/// </summary>
	void SetOptionValue(float _optionValue) {
		_objectOptionIcon.SendMessage("ChangeSpriteByName", _optionIconPath[_optionType]);
		_objectOptionText.SendMessage("SetText", EquipmentInfoData.GetEquipOptinValueText(_optionType, _optionValue, true));

		if(_type == 0)
			_objectOptionText.SendMessage("SetTextColor", _mainOptionTextColor);
		else if(_type == 1)
			_objectOptionText.SendMessage("SetTextColor", _subOptionTextColor);
	}

	/// <summary>
	/// Caches the transform here as well, in case this is called before Awake. Only y changes, and
	/// z is reset to 0.
	/// </summary>
	void SetHeight(float _height) {
		if(_transform == null)
			_transform = transform;

		_transform.localPosition = new Vector3(_transform.localPosition.x, _height, 0.0f);
	}
}
