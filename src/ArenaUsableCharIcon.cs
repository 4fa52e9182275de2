/*
 * One slot in the registered character grid, wrapping a character icon prefab created at Awake. It
 * shows either an inventory character through the CharInvenBasic overload or a battle snapshot
 * through the SimpleBattleData overload, and picks the red-team image when the team type is red.
 * OnSelectTrigger opens the simple character window for whichever of the two sources is set.
 */
using System;
using UnityEngine;

public class ArenaUsableCharIcon : MonoBehaviour
{
	public GameObject _objectEmpty;

	/// <summary>
	/// Applied to the inner icon at Awake; left at zero the icon is scaled to nothing.
	/// </summary>
	public Vector3 _iconScale = Vector3.zero;

	private GameObject _objectCharIcon;

	private SimpleBattleData _simpleBattleData;

	private CharInvenBasic _charInvenBasic;

	private TeamType _teamType;

	private void Awake()
	{
		this._objectCharIcon = (UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Icon/CharIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject);
		Transform iconTransform = this._objectCharIcon.transform;
		iconTransform.parent = base.transform;
		iconTransform.localScale = this._iconScale;
		iconTransform.localPosition = Vector3.zero;
		// The inner icon stays hidden until a SetCharIcon overload finds character data.
		this._objectCharIcon.SetActive(false);
	}

	/// <summary>
	/// Must arrive before SetCharIcon, since both overloads read the team type only while filling.
	/// </summary>
	private void SetTeamType(TeamType _type)
	{
		this._teamType = _type;
	}

	private void OnSelectTrigger(uint _uniqueIndex)
	{
		if (this._charInvenBasic != null && FindObjectManager.instance)
		{
			FindObjectManager.instance.SetSimpleCharWindow(this._charInvenBasic);
		}
		// _simpleBattleData is a struct: until the SimpleBattleData overload runs, it has no
		// character, so inventory-only icons skip this.
		if (this._simpleBattleData.GetCharBasic() != null && FindObjectManager.instance)
		{
			FindObjectManager.instance.SetSimpleCharWindowByCharData(new BattleCharData(this._simpleBattleData));
		}
	}

	private void SetEmpty()
	{
		this._charInvenBasic = null;
		this._objectEmpty.SetActive(true);
		this._objectCharIcon.SetActive(false);
	}

	private void SetCharIcon(CharInvenBasic _charInvenBasic)
	{
		this._charInvenBasic = _charInvenBasic;
		this._objectEmpty.SetActive(false);
		CharBasic charBasic = _charInvenBasic.GetCharBasic();
		// With no CharBasic this returns after hiding the empty marker but before showing or
		// updating the inner icon.
		if (charBasic == null)
		{
			return;
		}
		this._objectCharIcon.SetActive(true);
		// This object becomes the inner icon's event target, which is where OnSelectTrigger is
		// defined.
		this._objectCharIcon.SendMessage("SetEventTrigger", base.gameObject);
		this._objectCharIcon.SendMessage("SetStar", charBasic);
		string text = _charInvenBasic.GetCharDesignBasic()._uiIconImageName;
		// Red team uses the alternate image unless its name is the literal "none"; otherwise the
		// default image stays.
		if (this._teamType == TeamType.TEAM_RED && _charInvenBasic.GetCharDesignBasic()._uiIconImageNameR != "none")
		{
			text = _charInvenBasic.GetCharDesignBasic()._uiIconImageNameR;
		}
		this._objectCharIcon.SendMessage("SetCharPath", text);
		this._objectCharIcon.SendMessage("SetCharType", charBasic._type);
		this._objectCharIcon.SendMessage("SetDisable", false);
		this._objectCharIcon.SendMessage("SetUsable", true);
		// Level is shown against the character's growth cap.
		this._objectCharIcon.SendMessage("SetLevelByData", new IconLevelData(_charInvenBasic.GetLevel(), charBasic._growthInfo._maxLevel));
		this._objectCharIcon.SendMessage("SetSkillLevel", _charInvenBasic.GetTotalSkillLevel());
		this._objectCharIcon.SendMessage("SetRune", _charInvenBasic);
	}

	private void SetCharIcon(SimpleBattleData _simpleBattleData)
	{
		this._objectEmpty.SetActive(false);
		this._simpleBattleData = _simpleBattleData;
		CharBasic charBasic = _simpleBattleData.GetCharBasic();
		if (charBasic == null)
		{
			return;
		}
		this._objectCharIcon.SetActive(true);
		this._objectCharIcon.SendMessage("SetEventTrigger", base.gameObject);
		this._objectCharIcon.SendMessage("SetStar", charBasic);
		// The design, and so the image, comes from the snapshot's costume code rather than from
		// inventory.
		string text = charBasic.GetCharDesignBasic(_simpleBattleData._costumeCode)._uiIconImageName;
		if (this._teamType == TeamType.TEAM_RED && charBasic.GetCharDesignBasic(_simpleBattleData._costumeCode)._uiIconImageNameR != "none")
		{
			text = charBasic.GetCharDesignBasic(_simpleBattleData._costumeCode)._uiIconImageNameR;
		}
		this._objectCharIcon.SendMessage("SetCharPath", text);
		this._objectCharIcon.SendMessage("SetCharType", charBasic._type);
		this._objectCharIcon.SendMessage("SetDisable", false);
		this._objectCharIcon.SendMessage("SetUsable", true);
		this._objectCharIcon.SendMessage("SetLevelByData", new IconLevelData(_simpleBattleData._level, charBasic._growthInfo._maxLevel));
		this._objectCharIcon.SendMessage("SetSkillLevel", _simpleBattleData.GetTotalSkillLevel());
		// Runes come from the snapshot, through a different message than the inventory overload
		// uses.
		this._objectCharIcon.SendMessage("SetRuneBySimpleBattleData", _simpleBattleData);
	}

	private void SetCharRotate()
	{
		this._objectCharIcon.SendMessage("SetCharRotate", true);
	}
}
