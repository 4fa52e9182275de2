using System;
using UnityEngine;

/// <summary>
/// One cell in the arena character selection grid. The item list sends SetEventTrigger, SetSelect
/// and SetInvenIndex; SetInvenIndex looks up the inventory character, and CreateButton fills a name
/// label tinted by growth and star plus a character icon created at Awake. Tapping the cell hands
/// the character to the event target's OnSelectTrigger, while the info button opens the simple
/// character window.
/// </summary>
public class ArenaUsableCharSelectGridItem : MonoBehaviour
{
	public GameObject _objectCharName;

	public GameObject _objectSelect;

	public GameObject _objectInfoButton;

	public Color[] _colorNormalChar;

	public Color[] _colorAwakeChar;

	public Color[] _colorAwakenCompletChar;

	public Vector3 _iconPos = Vector3.zero;

	public Vector3 _iconScale = Vector3.one;

	private GameObject _objectCharIcon;

	private GameObject _objectEventTrigger;

	private CharInvenBasic _charInvenBasic;

	public void OnClickCharIcon()
	{
		// Without an event target set by the item list, taps are ignored.
		if (this._objectEventTrigger == null)
		{
			return;
		}
		if (this._charInvenBasic != null)
		{
			this._objectEventTrigger.SendMessage("OnSelectTrigger", this._charInvenBasic);
		}
	}

	public void OnClickCharInfo()
	{
		if (this._charInvenBasic != null && FindObjectManager.instance)
		{
			FindObjectManager.instance.SetSimpleCharWindow(this._charInvenBasic);
		}
	}

	private void Awake()
	{
		this._objectCharIcon = (UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Icon/CharIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject);
		Transform iconTransform = this._objectCharIcon.transform;
		iconTransform.parent = base.transform;
		iconTransform.localScale = this._iconScale;
		iconTransform.localPosition = this._iconPos;
		this._objectCharIcon.SetActive(false);
	}

	private void SetEventTrigger(GameObject _object)
	{
		this._objectEventTrigger = _object;
	}

	private void SetInvenIndex(uint _invenIndex)
	{
		// Index 0 marks an empty cell.
		if (_invenIndex == 0u)
		{
			this.SetEmpty();
		}
		else
		{
			// The icon is shown before the lookup, so a failed lookup only logs and leaves the
			// other widgets as they were.
			this._objectCharIcon.SetActive(true);
			this._charInvenBasic = CharInvenManager.GetCharInvenByIndex(_invenIndex);
			if (this._charInvenBasic == null)
			{
				GameUtil.Log("CharGridItem - SetInvenIndex Inven = null");
			}
			else
			{
				this.CreateButton();
			}
		}
	}

	private void SetSelect(bool _isSelect)
	{
		this._objectSelect.SetActive(_isSelect);
	}

	private void SetEmpty()
	{
		this._charInvenBasic = null;
		this._objectCharName.SetActive(false);
		this._objectSelect.SetActive(false);
		this._objectCharIcon.SetActive(false);
		this._objectInfoButton.SetActive(false);
	}

	private void CreateButton()
	{
		if (this._charInvenBasic != null)
		{
			CharBasic charBasic = this._charInvenBasic.GetCharBasic();
			if (charBasic == null)
			{
				// With no CharBasic the cell is cleared rather than shown half filled.
				this.SetEmpty();
				GameUtil.Log("CharGridItem - CreateButton Char 1 = null");
			}
			else
			{
				this._objectInfoButton.SetActive(true);
				this.SetCharName();
				this._objectCharIcon.SendMessage("SetStar", charBasic);
				// This cell always uses the default image, with no red-team variant.
				this._objectCharIcon.SendMessage("SetCharPath", this._charInvenBasic.GetCharDesignBasic()._uiIconImageName);
				this._objectCharIcon.SendMessage("SetCharType", charBasic._type);
				this._objectCharIcon.SendMessage("SetDisable", false);
				this._objectCharIcon.SendMessage("SetUsable", true);
				this._objectCharIcon.SendMessage("SetLevelByData", new IconLevelData(this._charInvenBasic.GetLevel(), charBasic._growthInfo._maxLevel));
				this._objectCharIcon.SendMessage("SetSkillLevel", this._charInvenBasic.GetTotalSkillLevel());
				this._objectCharIcon.SendMessage("SetRune", this._charInvenBasic);
				// The inner icon's collider is turned off, and no event target is given to it
				// here.
				this._objectCharIcon.SendMessage("OnColliderEnabled", false);
			}
		}
	}

	private void SetCharName()
	{
		CharBasic charBasic = this._charInvenBasic.GetCharBasic();
		this._objectCharName.SetActive(true);
		// Colour arrays are indexed by star minus one, so star 5 reads index 4 and each array
		// needs an entry for every star value. growType 3 picks the awaken-complete colours, any
		// other positive value the awake colours, and 0 or below the normal ones.
		if (charBasic._growType == 3)
		{
			this._objectCharName.SendMessage("SetTextColor", this._colorAwakenCompletChar[(int)(charBasic._star - 1)]);
		}
		else if (charBasic._growType > 0)
		{
			this._objectCharName.SendMessage("SetTextColor", this._colorAwakeChar[(int)(charBasic._star - 1)]);
		}
		else
		{
			this._objectCharName.SendMessage("SetTextColor", this._colorNormalChar[(int)(charBasic._star - 1)]);
		}
		this._objectCharName.SendMessage("SetText", charBasic._name);
	}
}
