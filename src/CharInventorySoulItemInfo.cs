/*
 * Shows one soul item slot as an icon and a level label. The label uses a max-level colour
 * gradient when the item is at its maximum level, and the normal gradient otherwise. The icon is
 * created on first use. A slot whose data has no basic info shows an empty icon for its slot state
 * instead.
 */
using UnityEngine;

public class CharInventorySoulItemInfo : MonoBehaviour {

	public GameObject _objectLevel;

	public Vector3 _iconScale;

	public SoulItemSlotState _slotState;

	public Color _normalTopTextColor;
	public Color _normalBottomTextColor;
	public Color _maxTopTextColor;
	public Color _maxBottomTextColor;

	GameObject _objectSoulItemIcon;

	/// <summary>
	/// The icon is created before the basic data is checked, so SetEmpty always has an icon to send
	/// its message to.
	/// </summary>
	void SetSoulItem(SoulItemExtendsData _data) {
		CreateSoulItemIcon();

		if (_objectSoulItemIcon != null)
		{
			SoulItemBasic _basicData = _data.GetBasic();
			if (_basicData == null)
			{
				SetEmpty();
				return;
			}

			_objectLevel.SetActive(true);

			int _levelData = _data.GetLevel();
			if (_basicData.IsMaxLevel(_levelData))
			{
				// The localized prefix is followed directly by the level number.
				_objectLevel.SendMessage("SetText", LocalTextData.GetLocalText(1410) + _levelData); // 최대 : x
				_objectLevel.SendMessage("SetTextTopGradation", _maxTopTextColor);
				_objectLevel.SendMessage("SetTextBottomGradation", _maxBottomTextColor);
			}
			else
			{
				_objectLevel.SendMessage("SetText", LocalTextData.GetLocalText(1121) + _levelData); // Lv. x
				_objectLevel.SendMessage("SetTextTopGradation", _normalTopTextColor);
				_objectLevel.SendMessage("SetTextBottomGradation", _normalBottomTextColor);
			}

			_objectSoulItemIcon.SendMessage("SetSoulItemExtendsData", _data);
		}
	}

	void SetEmpty()
	{
		_objectLevel.SetActive(false);

		// _slotState is set in the inspector and tells the icon which empty appearance to use.
		_objectSoulItemIcon.SendMessage("SetEmptyIcon", GameUtil.ParseInt((int)_slotState));
	}

	void CreateSoulItemIcon() {
		if(_objectSoulItemIcon == null) {
			_objectSoulItemIcon = Instantiate(Resources.Load("Prefabs/Icon/SoulItemIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
			Transform _tempTransform = _objectSoulItemIcon.transform;
			_tempTransform.parent = transform;
			_tempTransform.localScale = _iconScale;
			_tempTransform.localPosition = Vector3.zero;
			_tempTransform.SendMessage("OnColliderEnabled", false);
		}
	}
}
