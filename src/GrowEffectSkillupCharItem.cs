/*
 * Shows one character in a skill-up result list. Awake creates a hidden character icon under
 * _transformCharIcon, and SetIcon looks up an inventory entry by index and fills the icon, the
 * info panel and the coloured name. OnDisable hides them again, and OnClickTargetCharInfo opens a
 * simple character window for the entry last looked up.
 */
using UnityEngine;

public class GrowEffectSkillupCharItem : MonoBehaviour
{
	public GameObject _objectInfo;

	public GameObject _objectCharName;

	public Transform _transformCharIcon;

	public Color[] _colorNormalChar;

	public Color[] _colorAwakeChar;

	public Color[] _colorAwakenCompletChar;

	private GameObject _objectCharIcon;

	private CharInvenBasic _charInvenBasic;

	public Vector3 _iconScale = Vector3.one;

	public Vector3 _iconPos = Vector3.zero;

	private void Awake()
	{
		_objectCharIcon = Object.Instantiate(Resources.Load("Prefabs/Icon/CharIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
		Transform iconTransform = _objectCharIcon.transform;
		iconTransform.parent = _transformCharIcon;
		iconTransform.localScale = _iconScale;
		iconTransform.localPosition = _iconPos;
		_objectCharIcon.SetActive(false);
		_objectCharName.SetActive(false);
		_objectInfo.SetActive(false);
	}

	private void OnDisable()
	{
		_objectCharIcon.SetActive(false);
		_objectCharName.SetActive(false);
		_objectInfo.SetActive(false);
	}

	/// <summary>
	/// A failed lookup, or an entry without CharBasic, only logs and leaves the item hidden. In the
	/// second case _charInvenBasic is still set, so the info click still works.
	/// </summary>
	private void SetIcon(uint _invenIndex)
	{
		_charInvenBasic = CharInvenManager.GetCharInvenByIndex(_invenIndex);
		if (_charInvenBasic == null)
		{
			GameUtil.Log("GrowEffectUpgradeCharItem - SetIcon / CharInvenBasic is null");
			return;
		}
		CharBasic charBasic = _charInvenBasic.GetCharBasic();
		if (charBasic == null)
		{
			GameUtil.Log("GrowEffectUpgradeCharItem - SetIcon / CharBasic is null");
			return;
		}
		_objectInfo.SetActive(true);
		_objectCharIcon.SetActive(true);
		_objectCharIcon.SendMessage("SetStar", charBasic);
		_objectCharIcon.SendMessage("SetCharPath", _charInvenBasic.GetCharDesignBasic()._uiIconImageName);
		_objectCharIcon.SendMessage("SetCharType", charBasic._type);
		_objectCharIcon.SendMessage("SetLevelByData", new IconLevelData(_charInvenBasic.GetLevel(), charBasic._growthInfo._maxLevel));
		_objectCharIcon.SendMessage("SetSkillLevel", _charInvenBasic.GetTotalSkillLevel());
		_objectCharIcon.SendMessage("SetRune", _charInvenBasic);
		SetName(charBasic._growType, charBasic._star, charBasic._name);
	}

	private void SetName(int _growType, int _star, string _name)
	{
		// A grow type of 3 uses the awakening-complete colours, any other positive value the awake
		// colours, and zero or below the normal ones. The star picks the entry, with star 1 at
		// index 0, so each array needs as many entries as the highest star.
		Color color;
		if (_growType == 3)
		{
			color = _colorAwakenCompletChar[_star - 1];
		}
		else if (_growType > 0)
		{
			color = _colorAwakeChar[_star - 1];
		}
		else
		{
			color = _colorNormalChar[_star - 1];
		}
		_objectCharName.SetActive(true);
		_objectCharName.SendMessage("SetText", _name);
		_objectCharName.SendMessage("SetTextColor", color);
	}

	public void OnClickTargetCharInfo()
	{
		// Does nothing before a lookup has set _charInvenBasic, or without the FindObjectManager
		// instance.
		if (_charInvenBasic != null)
		{
			if ((bool)FindObjectManager.instance)
			{
				FindObjectManager.instance.SetSimpleCharWindow(_charInvenBasic);
			}
		}
	}
}
