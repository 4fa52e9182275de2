/*
 * Shows one world boss as a row in a training grid. SetData fills the row's line, type icon,
 * background, boss name and the player's and world's best scores. If the boss record or its type
 * record is missing, SetEmpty hides all of these instead. SetEventTrigger, SetData and SetFocus
 * are private and are reached by SendMessage from the owning list, while OnClickBoss sends the
 * stored boss record back to that trigger object. SetFocus compares against the stored boss code,
 * so it can only light a row after SetData has run.
 */
using UnityEngine;

public class WorlBossTrainingGridItem : MonoBehaviour
{
	public GameObject _objectLine;
	public GameObject _objectFocus;
	public GameObject _objectBossName;
	public GameObject _objectBossTypeIcon;

	public GameObject _objectBossBackground;

	public GameObject _objectBestMyScore;
	public GameObject _objectBestWorldScore;

	private GameObject _objectEventTrigger;

	private WorldBossBasic _worldBossBasic;
	private WorldBossTypeBasic _worldBossTypeBasic;

	public void OnClickBoss()
	{
		// The click is forwarded only while the trigger is active in the hierarchy and a boss
		// record is stored, so a row with no boss record sends nothing.
		if (_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy == true && _worldBossBasic != null)
		{
			_objectEventTrigger.SendMessage("OnClickBoss", _worldBossBasic);
		}
	}

	private void SetEventTrigger(GameObject _objectTrigger)
	{
		_objectEventTrigger = _objectTrigger;
	}

	private void SetData(WorldBossBasic _basic)
	{
		_worldBossBasic = _basic;
		if (_worldBossBasic == null)
		{
			SetEmpty();
			return;
		}

		_worldBossTypeBasic = WorldBossData.GetWorldBossTypeBasic(_worldBossBasic._bossType);
		if (_worldBossTypeBasic == null)
		{
			SetEmpty();
			return;
		}

		_objectLine.SetActive(true);

		_objectBossTypeIcon.SetActive(true);
		_objectBossTypeIcon.SendMessage("ChangeSpriteByPath", _worldBossTypeBasic._bossTypeIconPath);

		_objectBossBackground.SetActive(true);
		_objectBossBackground.SendMessage("ChangeSpriteByPath", _worldBossBasic._infoImagePath);

		// When no character record matches the boss character code, the name object keeps its
		// previous state, because only SetEmpty hides it.
		CharBasic charBasic = CharInfoData.GetCharBasicByCode(_worldBossBasic._bossCharCode);
		if (charBasic != null)
		{
			_objectBossName.SetActive(true);
			_objectBossName.SendMessage("SetText", charBasic._name);
		}

		int topPoint = 0;
		int worldPoint = 0;

		// The boss currently in session reads live scores from the manager's user and boss info.
		// Any other boss reads its lab record, and when there is no record both scores stay 0.
		if (_worldBossBasic._bossCode == WorldBossManager.BossInfo.BossCode)
		{
			topPoint = WorldBossManager.UserInfo.TopPoint;
			worldPoint = WorldBossManager.BossInfo.TopPoint;
		}
		else
		{
			WorldBossLabInfo labInfo = WorldBossManager.GetBossLabInfo(_worldBossBasic._bossCode);
			if (labInfo != null)
			{
				topPoint = labInfo.OwnerTopPoint;
				worldPoint = labInfo.WorldTopPoint;
			}
		}

		_objectBestMyScore.SetActive(true);
		// The n0 format adds group separators and no decimals. For example, 1234567 shows as
		// 1,234,567 under a culture that groups with commas.
		_objectBestMyScore.SendMessage("SetText", string.Format("{0:n0}", topPoint));

		_objectBestWorldScore.SetActive(true);
		_objectBestWorldScore.SendMessage("SetText", string.Format("{0:n0}", worldPoint));
	}

	private void SetEmpty()
	{
		_objectLine.SetActive(false);
		_objectFocus.SetActive(false);
		_objectBossName.SetActive(false);
		_objectBossTypeIcon.SetActive(false);
		_objectBossBackground.SetActive(false);
		_objectBestMyScore.SetActive(false);
		_objectBestWorldScore.SetActive(false);
	}

	private void SetFocus(int _bossCode)
	{
		_objectFocus.SetActive((_worldBossBasic != null && _worldBossBasic._bossCode == _bossCode) ? true : false);
	}
}
