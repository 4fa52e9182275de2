/// <summary>
/// Supplies character voice data for the voice language chosen in game settings. Japanese uses its
/// own XML list; every other setting, Korean default included, shares the base list. Each list is
/// loaded on first use and cached until ReGameInit clears both. The lookups find the first entry
/// whose prefab name matches, prepare its voice list, and return a random voice file, the entry
/// itself, or whether any of its three slots is set.
/// </summary>
public class CharacterVoiceData
{
	private static CharacterVoiceBasicList _characterVoiceBasicList;

	private static CharacterVoiceBasicList _characterVoiceBasicListJAP;

	public static void ReGameInit()
	{
		CharacterVoiceData._characterVoiceBasicList = null;
		CharacterVoiceData._characterVoiceBasicListJAP = null;
	}

	public static CharacterVoiceBasicList Data
	{
		get
		{
			VoiceType voiceType = GameSettingManager.GameSettingData.GetVoiceType();
			// Both non-Japanese branches load the same file into the same field, so switching
			// between those settings reuses the cached base list.
			if (voiceType != VoiceType.KOREAN_DEFAULT)
			{
				if (voiceType != VoiceType.JAPANESE)
				{
					if (CharacterVoiceData._characterVoiceBasicList == null)
					{
						CharacterVoiceData._characterVoiceBasicList = (XmlManager.LoadXML("CharacterVoiceBasicList", typeof(CharacterVoiceBasicList)) as CharacterVoiceBasicList);
					}
					return CharacterVoiceData._characterVoiceBasicList;
				}
				if (CharacterVoiceData._characterVoiceBasicListJAP == null)
				{
					CharacterVoiceData._characterVoiceBasicListJAP = (XmlManager.LoadXML("CharacterVoiceBasicList_JAP", typeof(CharacterVoiceBasicList)) as CharacterVoiceBasicList);
				}
				return CharacterVoiceData._characterVoiceBasicListJAP;
			}
			else
			{
				if (CharacterVoiceData._characterVoiceBasicList == null)
				{
					CharacterVoiceData._characterVoiceBasicList = (XmlManager.LoadXML("CharacterVoiceBasicList", typeof(CharacterVoiceBasicList)) as CharacterVoiceBasicList);
				}
				return CharacterVoiceData._characterVoiceBasicList;
			}
		}
	}

	public static string GetVoiceFileNameList(string _npcPrefabName)
	{
		CharacterVoiceBasic characterVoiceBasic = CharacterVoiceData.Data._itemList.Find((CharacterVoiceBasic r) => r._prefabName == _npcPrefabName);
		if (characterVoiceBasic == null)
		{
			// Null means no entry exists for the prefab. 'none' means an entry exists but has no
			// voice files.
			return null;
		}
		characterVoiceBasic.SetVoiceFileList();
		return characterVoiceBasic.GetRandVoiceFileName();
	}

	public static CharacterVoiceBasic GetCharacterVoiceBasic(string _npcPrefabName)
	{
		CharacterVoiceBasic characterVoiceBasic = CharacterVoiceData.Data._itemList.Find((CharacterVoiceBasic r) => r._prefabName == _npcPrefabName);
		if (characterVoiceBasic == null)
		{
			GameUtil.Log("GetCharacterVoiceBasic characterVoiceBasic is NULL!!!");
			return null;
		}
		characterVoiceBasic.SetVoiceFileList();
		return characterVoiceBasic;
	}

	public static bool IsVoiceFileNameList(string _npcPrefabName)
	{
		CharacterVoiceBasic characterVoiceBasic = CharacterVoiceData.Data._itemList.Find((CharacterVoiceBasic r) => r._prefabName == _npcPrefabName);
		// Only the literal 'none' counts as empty here, so a null slot counts as set;
		// SetVoiceFileList, by contrast, skips null slots.
		return characterVoiceBasic != null && (!(characterVoiceBasic._voice1 == "none") || !(characterVoiceBasic._voice2 == "none") || !(characterVoiceBasic._voice3 == "none"));
	}
}
