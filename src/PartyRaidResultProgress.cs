/*
 * Shows the dungeon name, icon, level and progress bar for the party tied to the current battle,
 * refreshed each time the object is enabled; if there is no such party, the object hides itself.
 */
using UnityEngine;

public class PartyRaidResultProgress : MonoBehaviour
{
	public GameObject _objectDungeonName;

	public GameObject _objectDungeonIcon;

	public GameObject _objectDungeonLevel;

	public UIProgressBar _uiProgressBar;

	public GameObject _objectProgressRate;

	private PartyInvenBasic _partyInvenBasic;

	private PartyRaidBattleBasic _partyRaidBattleBasic;

	private void OnEnable()
	{
		_partyInvenBasic = BattlePlayManager.GetPartyInvenBasic();
		if (_partyInvenBasic == null)
		{
			base.gameObject.SetActive(value: false);
			return;
		}
		_partyRaidBattleBasic = PartyRaidData.GetPartyRaidBattleBasicByIndex(_partyInvenBasic.DungeonIndex);
		SetDungeonInfo();
		SetProgressBar();
	}

	private void SetDungeonInfo()
	{
		// The level is shown twice: as localized text looked up from the level, and as a colour
		// set from the same level.
		string localText = LocalTextData.GetLocalText(PartyRaidData.GetDungeonLevelTextCode(_partyInvenBasic.DungeonLevel));
		_objectDungeonName.SendMessage("SetText", _partyRaidBattleBasic._dungeonNameText);
		_objectDungeonIcon.SendMessage("ChangeSpriteByPath", _partyRaidBattleBasic._dungeonIconPath);
		_objectDungeonLevel.SendMessage("SetText", localText);
		_objectDungeonLevel.SendMessage("SetLevelColor", _partyInvenBasic.DungeonLevel);
	}

	private void SetProgressBar()
	{
		// ProgressRate is a percentage, so 75 gives a bar value of 0.75 and the label "75%".
		_uiProgressBar.value = (float)_partyInvenBasic.ProgressRate / 100f;
		_objectProgressRate.SendMessage("SetText", $"{_partyInvenBasic.ProgressRate}%");
	}
}
