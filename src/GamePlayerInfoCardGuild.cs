/*
 * Shows a guild's name, level, mark icon and mark line. The mark and the line each come from a
 * guild data lookup and are hidden when the lookup returns null. SetEmpty puts a placeholder text
 * in the name and clears the rest. AllDisable clears the name as well. Both pass 0 to the mark and
 * line lookups.
 */
using UnityEngine;

public class GamePlayerInfoCardGuild : MonoBehaviour
{
	public GameObject _objectMarkIcon;

	public GameObject _objectMarkLine;

	public UILabel _labelGuildName;

	public UILabel _labelGuildLevel;

	private void SetGuildName(string _name)
	{
		// Clears and updates the label before setting the name, so the label works the text
		// through again even when the new name matches the current one.
		_labelGuildName.text = string.Empty;
		_labelGuildName.Update();
		_labelGuildName.text = _name;
		_labelGuildName.Update();
	}

	private void SetGuildLevel(string _lv)
	{
		// The level label is optional, so prefabs without one still accept this call.
		if (_labelGuildLevel != null)
		{
			_labelGuildLevel.text = _lv;
		}
	}

	private void SetInfo(int _markIndex)
	{
		GuildMarkBasic guildMarkBasicByIndex = GuildInfoData.GetGuildMarkBasicByIndex(_markIndex);
		if (guildMarkBasicByIndex != null)
		{
			_objectMarkIcon.SetActive(true);
			_objectMarkIcon.SendMessage("ChangeSpriteByPath", guildMarkBasicByIndex._markName);
		}
		else
		{
			_objectMarkIcon.SetActive(false);
		}
	}

	private void SetMarkLine(int _level)
	{
		// The mark line is optional, and without it the level lookup is skipped.
		if (_objectMarkLine == null)
		{
			return;
		}
		GuildInfoBasic guildInfoBasicByLevel = GuildInfoData.GetGuildInfoBasicByLevel(_level);
		if (guildInfoBasicByLevel != null)
		{
			_objectMarkLine.SetActive(true);
			_objectMarkLine.SendMessage("ChangeSpriteByPath", guildInfoBasicByLevel._markLineName);
		}
		else
		{
			_objectMarkLine.SetActive(false);
		}
	}

	private void SetEmpty()
	{
		SetGuildName(LocalTextData.GetLocalText(1930));
		SetGuildLevel(string.Empty);
		SetInfo(0);
		SetMarkLine(0);
	}

	private void AllDisable()
	{
		SetGuildName(string.Empty);
		SetGuildLevel(string.Empty);
		SetInfo(0);
		SetMarkLine(0);
	}
}
