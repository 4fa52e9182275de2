/*
 * Keeps the player's character decks in memory: a current deck, duel, new-star duel, territory and
 * guild-defence decks, numbered custom decks, and per-mode/tab decks. Each deck is a list of slots
 * holding an inventory index, where 0 means empty, and a sequence byte. Initialize must run first,
 * because the loaders and commits fill slots that already exist. Server data arrives in an Init,
 * Set, Commit order that resets a deck, stores the raw string and then parses it. Saves go either
 * to PlayerPrefs as comma-separated pairs or to server requests built from the owner's battle play
 * data, and each completion callback copies that battle data back into the matching deck and
 * raises a deck-change issue update.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Events;

public static class CharDeckManager
{
	/// <summary>
	/// Main deck, written to PlayerPrefs by SaveCurrentDeckPlayerPrefs and read back by
	/// LoadPlayerPrefs under a key that includes the user index.
	/// </summary>
	private static List<CharDeckBasic> _currentCharDeck = new List<CharDeckBasic>();

	private static List<CharDeckBasic> _duelCharDeck = new List<CharDeckBasic>();

	private static List<CharDeckBasic> _newStarDuelCharDeck = new List<CharDeckBasic>();

	private static List<CharDeckBasic> _currentTerritoryCharDeck = new List<CharDeckBasic>();

	private static List<CharDeckBasic> _guildDefenceCharDeck = new List<CharDeckBasic>();

	/// <summary>
	/// Custom decks keyed from 0, while their CustomDeckBasic numbers are key + 1.
	/// IsDeckCharCheckByInvenIndex and CheckCharGrowCost index keys 0 to Count-1, so keys must stay
	/// contiguous from 0.
	/// </summary>
	private static Dictionary<int, CustomDeckBasic> _customCharDeckDic = new Dictionary<int, CustomDeckBasic>();

	/// <summary>
	/// Mode/tab decks keyed "mode_tab", for example "21_3". Entries are filled lazily from
	/// PlayerPrefs by GetModeTabDeckBasicByModeType or created by SaveModeTabDeckByBattlePlayData.
	/// </summary>
	private static Dictionary<string, CustomDeckBasic> _modeCharDeckDic = new Dictionary<string, CustomDeckBasic>();

	/// <summary>
	/// Scratch list used only inside GetEnterLodingDeckInvenList to remove duplicate inventory
	/// entries; it is cleared at the start and at the end of that call.
	/// </summary>
	private static List<CharInvenBasic> _loadingInvenList = new List<CharInvenBasic>();

	/// <summary>
	/// Pending custom-deck rows in the form "no,name,decklist", queued by
	/// SetCustomDeckServerRequest until CommitCustomDeckByServerData applies them.
	/// </summary>
	private static List<string> _customDeckServerTempList = new List<string>();

	/// <summary>
	/// Raw server deck string held between SetDuelDeckServerRequest and CommitDuelDeckByServerData,
	/// which empties it after parsing.
	/// </summary>
	private static string _duelDeckServerTemp = string.Empty;

	/// <summary>
	/// Same role as the duel string, for the new-star duel deck.
	/// </summary>
	private static string _newStarDuelDeckServerTemp = string.Empty;

	/// <summary>
	/// Same role as the duel string, for the guild-defence deck.
	/// </summary>
	private static string _guildDeckServerTemp = string.Empty;

	/// <summary>
	/// Set by CheckDeckCompareByBattlePlayData, read by IsDeckChange and reset by
	/// DeckChangeStateInit.
	/// </summary>
	private static bool _isDeckChange = false;

	/// <summary>
	/// Compared with the stored "_charDeckSaveVersion" by IsDeckLoad. Changing this value makes the
	/// next LoadPlayerPrefs wipe the saved current deck instead of loading it.
	/// </summary>
	private static int _charDeckSaveVersion = 3;

	/// <summary>
	/// Callback set by SaveTerritorialDefenceDeck and run by OnCompleteTerritoryDeckSave. Each save
	/// call overwrites it, even with null, and running it does not clear it.
	/// </summary>
	private static UnityAction _onCompleteFunc = null;

	/// <summary>
	/// Rebuilds every deck with fresh empty slots. The five lists get GetMaxDeckSlot entries each.
	/// Custom decks get GetMaxSaveSlot entries; with 3 save slots the keys are 0, 1 and 2, numbered
	/// 1, 2 and 3, and each name is local text 10041 followed by that number. Mode decks are
	/// dropped so they reload lazily.
	/// </summary>
	public static void Initialize()
	{
		int i = 0;
		_currentCharDeck.Clear();
		for (i = 0; i < UserDataManager.UserData.GetMaxDeckSlot(); i++)
		{
			_currentCharDeck.Add(new CharDeckBasic());
		}
		_duelCharDeck.Clear();
		for (i = 0; i < UserDataManager.UserData.GetMaxDeckSlot(); i++)
		{
			_duelCharDeck.Add(new CharDeckBasic());
		}
		_newStarDuelCharDeck.Clear();
		for (i = 0; i < UserDataManager.UserData.GetMaxDeckSlot(); i++)
		{
			_newStarDuelCharDeck.Add(new CharDeckBasic());
		}
		_currentTerritoryCharDeck.Clear();
		for (i = 0; i < UserDataManager.UserData.GetMaxDeckSlot(); i++)
		{
			_currentTerritoryCharDeck.Add(new CharDeckBasic());
		}
		_guildDefenceCharDeck.Clear();
		for (i = 0; i < UserDataManager.UserData.GetMaxDeckSlot(); i++)
		{
			_guildDefenceCharDeck.Add(new CharDeckBasic());
		}
		_customCharDeckDic.Clear();
		for (i = 0; i < UserDataManager.UserData.GetMaxSaveSlot(); i++)
		{
			_customCharDeckDic.Add(i, new CustomDeckBasic(i + 1, LocalTextData.GetLocalText(10041) + (i + 1), UserDataManager.UserData.GetMaxDeckSlot()));
		}
		_modeCharDeckDic.Clear();
		_loadingInvenList.Clear();
	}

	/// <summary>
	/// Loads the current deck only when the stored save version matches. Otherwise it blanks this
	/// user's saved deck and stamps the current version, so the next call can load. The elapsed
	/// time is logged through DateTickCheck.
	/// </summary>
	public static void LoadPlayerPrefs()
	{
		DateTickCheck dateTickCheck = new DateTickCheck("Char Deck Load PlayerPrefs : ");
		if (IsDeckLoad())
		{
			int i = 0;
			string savedDeck = PlayerPrefs.GetString("_charDeck" + UserDataManager.UserData.GetUserIndex());
			if (!string.IsNullOrEmpty(savedDeck))
			{
				string[] parts = savedDeck.Split(',');
				int partIndex = 0;
				// The saved string ends with a comma, so Split returns one extra empty part; the
				// check therefore needs strictly more than two parts per slot. For two slots,
				// "5,1,0,0," gives 5 parts, and 5 > 4 passes. If the slot count has grown since
				// the save, the check fails and the deck stays empty.
				if (_currentCharDeck.Count * 2 < parts.Length)
				{
					for (i = 0; i < _currentCharDeck.Count; i++)
					{
						// Convert.ToUInt32 and Convert.ToByte throw a FormatException on
						// non-numeric text, so a corrupted saved string aborts the load.
						uint invenIndex = Convert.ToUInt32(parts[partIndex++]);
						byte sequence = Convert.ToByte(parts[partIndex++]);
						CharInvenBasic charInvenByIndex = CharInvenManager.GetCharInvenByIndex(invenIndex);
						// A saved index whose inventory entry no longer exists leaves the slot
						// empty, but its sequence is still restored.
						if (charInvenByIndex != null)
						{
							_currentCharDeck[i].SetInvenIndex(invenIndex);
							_currentCharDeck[i].SetSequence(sequence);
						}
						else
						{
							_currentCharDeck[i].SetInvenIndex(0u);
							_currentCharDeck[i].SetSequence(sequence);
						}
					}
				}
			}
		}
		else
		{
			// Version mismatch path: this user's deck string is cleared before the new version is
			// written, so stale data is never parsed.
			PlayerPrefs.SetString("_charDeck" + UserDataManager.UserData.GetUserIndex(), string.Empty);
			PlayerPrefs.SetInt("_charDeckSaveVersion", _charDeckSaveVersion);
			PlayerPrefs.Save();
		}
		dateTickCheck.WriteLog(TickCheckLog.TCL_NORMAL);
	}

	public static void InitCustomDeckByServerData()
	{
		_customDeckServerTempList.Clear();
	}

	/// <summary>
	/// Commit reads only the first three comma-separated fields, so the name and deck list come
	/// back intact only when they contain no comma.
	/// </summary>
	public static void SetCustomDeckServerRequest(int _no, string _name, string _stringDeckList)
	{
		string separator = ",";
		_customDeckServerTempList.Add(_no + separator + _name + separator + _stringDeckList);
	}

	/// <summary>
	/// Applies queued rows to custom decks by slot number, then empties the queue.
	/// </summary>
	public static void CommitCustomDeckByServerData()
	{
		int i = 0;
		for (int count = _customDeckServerTempList.Count; i < count; i++)
		{
			string[] parts = _customDeckServerTempList[i].Split(',');
			// Server slot numbers start at 1 and dictionary keys at 0; server number 1 maps to key
			// 0.
			int key = int.Parse(parts[0]) - 1;
			if (!_customCharDeckDic.ContainsKey(key))
			{
				// Stops at the first unknown slot number. Later rows are not applied and the queue
				// is not cleared, so those rows stay queued until InitCustomDeckByServerData
				// clears them.
				return;
			}
			CustomDeckBasic customDeckBasic = _customCharDeckDic[key];
			customDeckBasic.SetSlotName(parts[1], false);
			customDeckBasic.SetDeckListByString(parts[2]);
		}
		_customDeckServerTempList.Clear();
	}

	/// <summary>
	/// Replaces every slot object inside the same list instance, so the list returned by
	/// GetDuelDeck stays valid while its old slot objects do not.
	/// </summary>
	public static void InitDuelDeckByServerData()
	{
		_duelCharDeck.Clear();
		for (int i = 0; i < UserDataManager.UserData.GetMaxDeckSlot(); i++)
		{
			_duelCharDeck.Add(new CharDeckBasic());
		}
	}

	public static void SetDuelDeckServerRequest(string _stringDeckList)
	{
		_duelDeckServerTemp = _stringDeckList;
	}

	/// <summary>
	/// Parses "inven*slot*seq*" triples into the duel deck. An empty or null pending string leaves
	/// the deck untouched; otherwise every slot is cleared before the triples are applied.
	/// </summary>
	public static void CommitDuelDeckByServerData()
	{
		if (!string.IsNullOrEmpty(_duelDeckServerTemp))
		{
			for (int i = 0; i < _duelCharDeck.Count; i++)
			{
				_duelCharDeck[i].SetInvenIndex(0u);
				_duelCharDeck[i].SetSequence(0);
			}
			string[] parts = _duelDeckServerTemp.Split('*');
			int j = 0;
			// The trailing '*' yields an empty last part, which partCount excludes. For
			// "101*0*1*205*2*0*" Split gives 7 parts and partCount is 6, so the loop applies (101,
			// slot 0, seq 1) and then (205, slot 2, seq 0), ending at j = 6.
			int partCount = parts.Length - 1;
			while (j < partCount)
			{
				uint invenIndex = uint.Parse(parts[j++]);
				// A trailing triple that is incomplete is dropped rather than read past partCount.
				if (j >= partCount)
				{
					break;
				}
				int slotIndex = int.Parse(parts[j++]);
				if (j >= partCount)
				{
					break;
				}
				byte sequence = byte.Parse(parts[j++]);
				// Entries are skipped when the slot number is beyond the deck or the inventory
				// entry no longer exists, so a slot the server filled can end up empty here.
				if (slotIndex >= _duelCharDeck.Count || CharInvenManager.GetCharInvenByIndex(invenIndex) == null)
				{
					continue;
				}
				_duelCharDeck[slotIndex].SetInvenIndex(invenIndex);
				_duelCharDeck[slotIndex].SetSequence(sequence);
			}
			_duelDeckServerTemp = string.Empty;
		}
	}

	public static void InitNewStarDuelDeckByServerData()
	{
		_newStarDuelCharDeck.Clear();
		for (int i = 0; i < UserDataManager.UserData.GetMaxDeckSlot(); i++)
		{
			_newStarDuelCharDeck.Add(new CharDeckBasic());
		}
	}

	public static void SetNewStarDuelDeckServerRequest(string _stringDeckList)
	{
		_newStarDuelDeckServerTemp = _stringDeckList;
	}

	/// <summary>
	/// Same parsing and skip rules as CommitDuelDeckByServerData, applied to the new-star duel
	/// deck.
	/// </summary>
	public static void CommitNewStarDuelDeckByServerData()
	{
		if (!string.IsNullOrEmpty(_newStarDuelDeckServerTemp))
		{
			for (int i = 0; i < _newStarDuelCharDeck.Count; i++)
			{
				_newStarDuelCharDeck[i].SetInvenIndex(0u);
				_newStarDuelCharDeck[i].SetSequence(0);
			}
			string[] parts = _newStarDuelDeckServerTemp.Split('*');
			int j = 0;
			int partCount = parts.Length - 1;
			while (j < partCount)
			{
				uint invenIndex = uint.Parse(parts[j++]);
				if (j >= partCount)
				{
					break;
				}
				int slotIndex = int.Parse(parts[j++]);
				if (j >= partCount)
				{
					break;
				}
				byte sequence = byte.Parse(parts[j++]);
				if (slotIndex >= _newStarDuelCharDeck.Count || CharInvenManager.GetCharInvenByIndex(invenIndex) == null)
				{
					continue;
				}
				_newStarDuelCharDeck[slotIndex].SetInvenIndex(invenIndex);
				_newStarDuelCharDeck[slotIndex].SetSequence(sequence);
			}
			_newStarDuelDeckServerTemp = string.Empty;
		}
	}

	public static void InitGuildDeckByServerData()
	{
		_guildDefenceCharDeck.Clear();
		for (int i = 0; i < UserDataManager.UserData.GetMaxDeckSlot(); i++)
		{
			_guildDefenceCharDeck.Add(new CharDeckBasic());
		}
	}

	public static void SetGuildDeckServerRequest(string _stringDeckList)
	{
		_guildDeckServerTemp = _stringDeckList;
	}

	/// <summary>
	/// Same parsing and skip rules as CommitDuelDeckByServerData, applied to the guild-defence
	/// deck.
	/// </summary>
	public static void CommitGuildDeckByServerData()
	{
		if (!string.IsNullOrEmpty(_guildDeckServerTemp))
		{
			for (int i = 0; i < _guildDefenceCharDeck.Count; i++)
			{
				_guildDefenceCharDeck[i].SetInvenIndex(0u);
				_guildDefenceCharDeck[i].SetSequence(0);
			}
			string[] parts = _guildDeckServerTemp.Split('*');
			int j = 0;
			int partCount = parts.Length - 1;
			while (j < partCount)
			{
				uint invenIndex = uint.Parse(parts[j++]);
				if (j >= partCount)
				{
					break;
				}
				int slotIndex = int.Parse(parts[j++]);
				if (j >= partCount)
				{
					break;
				}
				byte sequence = byte.Parse(parts[j++]);
				if (slotIndex >= _guildDefenceCharDeck.Count || CharInvenManager.GetCharInvenByIndex(invenIndex) == null)
				{
					continue;
				}
				_guildDefenceCharDeck[slotIndex].SetInvenIndex(invenIndex);
				_guildDefenceCharDeck[slotIndex].SetSequence(sequence);
			}
			_guildDeckServerTemp = string.Empty;
		}
	}

	/// <summary>
	/// PlayerPrefs.GetInt returns 0 when the key is missing, so on a first run the stored value
	/// never matches the current version of 3.
	/// </summary>
	public static bool IsDeckLoad()
	{
		int savedVersion = PlayerPrefs.GetInt("_charDeckSaveVersion");
		if (savedVersion == _charDeckSaveVersion)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Writes "index,sequence," for every slot, including empty ones, which is the format
	/// LoadPlayerPrefs parses. For example, slots (12, 1) and empty give "12,1,0,0,".
	/// </summary>
	public static void SaveCurrentDeckPlayerPrefs(bool _issueUpdate = false)
	{
		string separator = ",";
		string deckString = string.Empty;
		for (int i = 0; i < _currentCharDeck.Count; i++)
		{
			deckString = deckString + _currentCharDeck[i].GetInvenIndex() + separator;
			deckString = deckString + _currentCharDeck[i].GetSequence() + separator;
		}
		PlayerPrefs.SetString("_charDeck" + UserDataManager.UserData.GetUserIndex(), deckString);
		PlayerPrefs.Save();
		// The issue update fires only when requested, when LoadingManager.IsNotChangeLevel() is
		// false, and when an IssueUpdateProc instance exists.
		if (!LoadingManager.IsNotChangeLevel() && _issueUpdate && IssueUpdateProc.instance != null)
		{
			IssueUpdateProc.instance.IssueUpdate(new UpdateAbleToGrowCountData(IssueUpdateType.IUT_DECK_CHANGE, IssueUpdateStateType.NONE, (List<IssueProcCharData>)null));
		}
	}

	private static void SaveCustomDeckToServer(int _index, bool _issueUpdate)
	{
		// The dictionary indexer requires the key to exist. Callers meet this:
		// SaveCustomDeckByBattlePlayData calls only after a successful lookup, and
		// CheckCharGrowCost loops over existing keys.
		WebServerModule.instance.Request(new CharDeckSave(_customCharDeckDic[_index], null));
		if (_issueUpdate)
		{
			IssueUpdateProc.instance.IssueUpdate(new UpdateAbleToGrowCountData(IssueUpdateType.IUT_DECK_CHANGE, IssueUpdateStateType.NONE, (List<IssueProcCharData>)null));
		}
	}

	/// <summary>
	/// Checks the owner's battle lineup and sends it as the duel deck. The local duel deck is
	/// updated only in OnCompletDuelDeckSave, after the request completes.
	/// </summary>
	public static void SaveDuelDeckToServer()
	{
		BattlePlayData ownerPlayData = BattlePlayManager.GetOwnerPlayData();
		// An empty lineup shows message 2323 when a FindObjectManager exists and sends nothing.
		if (ownerPlayData.GetDeckCharDataCount(true) == 0)
		{
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2323), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			return;
		}
		// Rejected when IsDeckOneCharTypeAllSettting(4) holds; message 2324 is shown and nothing
		// is sent.
		if (ownerPlayData.IsDeckOneCharTypeAllSettting(4))
		{
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2324), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			return;
		}
		List<BattleCharData> battleCharDataList = ownerPlayData.GetBattleCharDataList();
		string separator = "*";
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Length = 0;
		int i = 0;
		for (int count = battleCharDataList.Count; i < count; i++)
		{
			BattleCharData battleCharData = battleCharDataList[i];
			if (battleCharData != null && battleCharData.GetChar() != null)
			{
				// Emits "battleInven*grid*seq*" for each placed character, the format the Commit
				// methods parse, with the grid index used as the slot number. Entries that are
				// null or have no character are left out.
				stringBuilder.Append(battleCharData.GetBattleInvenIndex()).Append(separator).Append(battleCharData.GetGridIndex())
					.Append(separator)
					.Append(battleCharData.GetSequence())
					.Append(separator);
			}
		}
		WebServerModule.instance.Request(new DuelDeckSave(stringBuilder.ToString(), OnCompletDuelDeckSave));
	}

	/// <summary>
	/// Same flow as SaveDuelDeckToServer, with extra checks against the NewStarDuelData group-code
	/// limits and the ban list before sending.
	/// </summary>
	public static void SaveNewStarDuelDeckToServer()
	{
		BattlePlayData ownerPlayData = BattlePlayManager.GetOwnerPlayData();
		if (ownerPlayData.GetDeckCharDataCount(true) == 0)
		{
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2323), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			return;
		}
		if (ownerPlayData.IsDeckOneCharTypeAllSettting(4))
		{
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2324), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			return;
		}
		// If CheckExcessGroupCode reports the lineup over the limit group, message 2846 is shown
		// and nothing is sent.
		if (ownerPlayData.CheckExcessGroupCode(NewStarDuelData.GetData()._charLimitGroupCode))
		{
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2846), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			return;
		}
		int groupCodeUseCount = ownerPlayData.GetGroupCodeUseCount(NewStarDuelData.GetData()._charLimitCountGroupCode);
		// The use count must not exceed the configured maximum. With a maximum of 2 and 3
		// characters in the group, message 2847 is shown with "@" replaced by "3".
		if (groupCodeUseCount > NewStarDuelData.GetData()._charLimitCountGroupCodeMaxUse)
		{
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2847).Replace("@", groupCodeUseCount.ToString()), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			return;
		}
		List<BattleCharData> battleCharDataList = ownerPlayData.GetBattleCharDataList();
		string separator = "*";
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Length = 0;
		int i = 0;
		for (int count = battleCharDataList.Count; i < count; i++)
		{
			BattleCharData battleCharData = battleCharDataList[i];
			if (battleCharData == null || battleCharData.GetChar() == null)
			{
				continue;
			}
			// One banned character aborts the whole save: the builder is emptied and no request is
			// sent, even if other entries were already appended.
			if (NewStarDuelManager.CheckBanChar(battleCharData.GetChar().GetUniqueCode()))
			{
				stringBuilder.Length = 0;
				if ((bool)FindObjectManager.instance)
				{
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2848), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				}
				return;
			}
			stringBuilder.Append(battleCharData.GetBattleInvenIndex()).Append(separator).Append(battleCharData.GetGridIndex())
				.Append(separator)
				.Append(battleCharData.GetSequence())
				.Append(separator);
		}
		WebServerModule.instance.Request(new NewStarDuelDeckSaveRequest(stringBuilder.ToString(), OnCompletNewStarDuelDeckSave));
	}

	/// <summary>
	/// Sends the owner's lineup for the current territory. In allocate mode it validates the
	/// lineup, then saves the current deck and the mode/tab deck locally before sending a request
	/// with 0 as its first argument. In relocate mode it sends 1 without checks or local saves.
	/// When neither mode is active it does nothing.
	/// </summary>
	public static void SaveTerritorialDefenceDeck(UnityAction _onComplete = null)
	{
		// The callback is stored before any check, so an early return still replaces any earlier
		// callback.
		_onCompleteFunc = _onComplete;
		BattlePlayData ownerPlayData = BattlePlayManager.GetOwnerPlayData();
		List<BattleCharData> battleCharDataList = ownerPlayData.GetBattleCharDataList();
		TerritoryInvenBasic territoryInvenBasic = BattlePlayManager.GetTerritoryInvenBasic();
		if (territoryInvenBasic == null)
		{
			return;
		}
		int objectIndex = territoryInvenBasic.GetObjectIndex();
		if (BattlePlayManager.IsTerritorialDefenceAllocate())
		{
			if (ownerPlayData.IsDeckTerritoryDefenseChar())
			{
				if (FindObjectManager.instance != null)
				{
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(353), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				}
				return;
			}
			if (ownerPlayData.IsDeckOneCharTypeAllSettting(4))
			{
				if (FindObjectManager.instance != null)
				{
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2324), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				}
				return;
			}
			// The current deck is persisted with an issue update and the mode/tab deck is stored
			// before the server request, so these local saves happen even if the request later
			// fails.
			SaveCurrentByBattlePlayData(GetCurrentDeck(), BattlePlayManager.GetOwnerPlayData(), true);
			SaveModeTabDeckByBattlePlayData(BattlePlayManager.GetBattleModeType(), BattlePlayManager.GetBattleModeTabType(), BattlePlayManager.GetOwnerPlayData());
			WebServerModule.instance.Request(new TerritoryDeckSettingRequest(0, objectIndex, battleCharDataList, OnCompleteTerritoryDeckSave));
		}
		else if (BattlePlayManager.IsTerritorialDefenceRelocate())
		{
			WebServerModule.instance.Request(new TerritoryDeckSettingRequest(1, objectIndex, battleCharDataList, OnCompleteTerritoryDeckSave));
		}
	}

	/// <summary>
	/// Sends the guild-defence lineup after the same empty-lineup and
	/// IsDeckOneCharTypeAllSettting(4) checks as the duel save, plus the guild battle mode rules.
	/// </summary>
	public static void SaveGuildwarDeckToServer()
	{
		BattlePlayData ownerPlayData = BattlePlayManager.GetOwnerPlayData();
		if (ownerPlayData.GetDeckCharDataCount(true) == 0)
		{
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2323), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			return;
		}
		if (ownerPlayData.IsDeckOneCharTypeAllSettting(4))
		{
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2324), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			return;
		}
		// Without guild battle mode data the save stops silently, with no message.
		if (GuildInfoData.GetGuildBattleModeData() == null)
		{
			return;
		}
		// When _guildDeckSettingFree is 0, the lineup size must equal _guildDefenceMaxMember
		// exactly. With a maximum of 5 and 4 characters placed, message 2906 is shown with "@"
		// replaced by "5".
		if (GuildInfoData.GetGuildBattleModeData()._guildDeckSettingFree == 0 && GuildInfoData.GetGuildBattleModeData()._guildDefenceMaxMember != ownerPlayData.GetDeckCharDataCount(true))
		{
			if (FindObjectManager.instance != null)
			{
				string localText = LocalTextData.GetLocalText(2906);
				string message = localText.Replace("@", GuildInfoData.GetGuildBattleModeData()._guildDefenceMaxMember.ToString());
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(message, null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			return;
		}
		List<BattleCharData> battleCharDataList = ownerPlayData.GetBattleCharDataList();
		string separator = "*";
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Length = 0;
		int i = 0;
		for (int count = battleCharDataList.Count; i < count; i++)
		{
			BattleCharData battleCharData = battleCharDataList[i];
			if (battleCharData != null && battleCharData.GetChar() != null)
			{
				stringBuilder.Append(battleCharData.GetBattleInvenIndex()).Append(separator).Append(battleCharData.GetGridIndex())
					.Append(separator)
					.Append(battleCharData.GetSequence())
					.Append(separator);
			}
		}
		WebServerModule.instance.Request(new GuildwarDeckSave(stringBuilder.ToString(), OnCompleteGuildwarDeckSave));
	}

	/// <summary>
	/// Refreshes the territory deck from the battle data after the server accepts the save.
	/// </summary>
	private static void OnCompleteTerritoryDeckSave()
	{
		// The update list is built before the deck is overwritten, so it includes characters from
		// the previous deck as well as the new lineup.
		List<IssueProcCharData> updateProcDataList = GetUpdateProcDataList(GetTerritoryDeck(), BattlePlayManager.GetOwnerPlayData().GetBattleCharDataList());
		SaveCurrentByBattlePlayData(GetTerritoryDeck(), BattlePlayManager.GetOwnerPlayData(), false);
		CheckDeckCompareByBattlePlayData(GetTerritoryDeck(), BattlePlayManager.GetOwnerPlayData());
		GameUtil.Log("OnCompleteTerritoryDeckSave - IssueUpdate");
		if ((bool)IssueUpdateProc.instance)
		{
			IssueUpdateProc.instance.IssueUpdate(new UpdateAbleToGrowCountData(IssueUpdateType.IUT_DECK_CHANGE, IssueUpdateStateType.NONE, updateProcDataList));
		}
		// The stored callback runs only while the battle is still in allocate mode.
		if (BattlePlayManager.IsTerritorialDefenceAllocate() && _onCompleteFunc != null)
		{
			_onCompleteFunc();
		}
	}

	/// <summary>
	/// Refreshes the duel deck after the server accepts the save. The update list is built before
	/// the overwrite, so it covers both the old and the new characters.
	/// </summary>
	private static void OnCompletDuelDeckSave()
	{
		List<IssueProcCharData> updateProcDataList = GetUpdateProcDataList(GetDuelDeck(), BattlePlayManager.GetOwnerPlayData().GetBattleCharDataList());
		SaveCurrentByBattlePlayData(GetDuelDeck(), BattlePlayManager.GetOwnerPlayData(), false);
		CheckDeckCompareByBattlePlayData(GetDuelDeck(), BattlePlayManager.GetOwnerPlayData());
		GameUtil.Log("OnCompletDuelDeckSave - IssueUpdate");
		if ((bool)IssueUpdateProc.instance)
		{
			IssueUpdateProc.instance.IssueUpdate(new UpdateAbleToGrowCountData(IssueUpdateType.IUT_DECK_CHANGE, IssueUpdateStateType.NONE, updateProcDataList));
		}
	}

	/// <summary>
	/// Refreshes the new-star duel deck after the server accepts the save, using the same order as
	/// the duel completion handler.
	/// </summary>
	private static void OnCompletNewStarDuelDeckSave()
	{
		List<IssueProcCharData> updateProcDataList = GetUpdateProcDataList(GetNewStarDuelDeck(), BattlePlayManager.GetOwnerPlayData().GetBattleCharDataList());
		SaveCurrentByBattlePlayData(GetNewStarDuelDeck(), BattlePlayManager.GetOwnerPlayData(), false);
		CheckDeckCompareByBattlePlayData(GetNewStarDuelDeck(), BattlePlayManager.GetOwnerPlayData());
		GameUtil.Log("OnCompletNewStarDuelDeckSave - IssueUpdate");
		if ((bool)IssueUpdateProc.instance)
		{
			IssueUpdateProc.instance.IssueUpdate(new UpdateAbleToGrowCountData(IssueUpdateType.IUT_DECK_CHANGE, IssueUpdateStateType.NONE, updateProcDataList));
		}
	}

	/// <summary>
	/// Persists one mode/tab deck as "index,sequence," pairs under "mode_tab_modeCharDeckDic" plus
	/// the user index. The dictionary indexer requires the entry to exist;
	/// SaveModeTabDeckByBattlePlayData ensures it does before calling.
	/// </summary>
	private static void SaveModeTabDeckPlayerPrefs(int _modeType, int _tabType)
	{
		string key = string.Format("{0}_{1}", _modeType, _tabType);
		CustomDeckBasic customDeckBasic = _modeCharDeckDic[key];
		List<CharDeckBasic> deckList = customDeckBasic.GetDeckList();
		string separator = ",";
		StringBuilder stringBuilder = new StringBuilder(512);
		for (int i = 0; i < deckList.Count; i++)
		{
			stringBuilder.Append(deckList[i].GetInvenIndex()).Append(separator);
			stringBuilder.Append(deckList[i].GetSequence()).Append(separator);
		}
		GameUtil.Log("SaveModeTabDeckPlayerPrefs Key " + key + "_modeCharDeckDic" + UserDataManager.UserData.GetUserIndex());
		PlayerPrefs.SetString(key + "_modeCharDeckDic" + UserDataManager.UserData.GetUserIndex(), stringBuilder.ToString());
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Returns the mode/tab deck for the current battle mode and tab when one is cached or saved.
	/// Otherwise, in territory allocate mode it returns the cleared territory deck, and in all
	/// other cases the current deck.
	/// </summary>
	public static List<CharDeckBasic> GetCurrentModeDeck()
	{
		CustomDeckBasic modeTabDeckBasicByModeType = GetModeTabDeckBasicByModeType(BattlePlayManager.GetBattleModeType(), BattlePlayManager.GetBattleModeTabType());
		if (modeTabDeckBasicByModeType != null)
		{
			return modeTabDeckBasicByModeType.GetDeckList();
		}
		if (BattlePlayManager.IsTerritorialDefenceAllocate())
		{
			return GetEmptyTerritoryDeck();
		}
		return GetCurrentDeck();
	}

	/// <summary>
	/// Clears the shared territory list in place and returns it, so any list obtained earlier from
	/// GetTerritoryDeck is emptied as well.
	/// </summary>
	public static List<CharDeckBasic> GetEmptyTerritoryDeck()
	{
		for (int i = 0; i < _currentTerritoryCharDeck.Count; i++)
		{
			_currentTerritoryCharDeck[i].SetInvenIndex(0u);
			_currentTerritoryCharDeck[i].SetSequence(0);
		}
		return _currentTerritoryCharDeck;
	}

	/// <summary>
	/// Refreshes the guild-defence deck after the server accepts the save, using the same order as
	/// the duel completion handler.
	/// </summary>
	private static void OnCompleteGuildwarDeckSave()
	{
		List<IssueProcCharData> updateProcDataList = GetUpdateProcDataList(GetGuildwarDeck(), BattlePlayManager.GetOwnerPlayData().GetBattleCharDataList());
		SaveCurrentByBattlePlayData(GetGuildwarDeck(), BattlePlayManager.GetOwnerPlayData(), false);
		CheckDeckCompareByBattlePlayData(GetGuildwarDeck(), BattlePlayManager.GetOwnerPlayData());
		GameUtil.Log("OnCompleteGuildwarDeckSave - IssueUpdate");
		if ((bool)IssueUpdateProc.instance)
		{
			IssueUpdateProc.instance.IssueUpdate(new UpdateAbleToGrowCountData(IssueUpdateType.IUT_DECK_CHANGE, IssueUpdateStateType.NONE, updateProcDataList));
		}
	}

	/// <summary>
	/// Returns the live list rather than a copy, so any edits change the stored deck; the other
	/// deck getters below do the same.
	/// </summary>
	public static List<CharDeckBasic> GetCurrentDeck()
	{
		return _currentCharDeck;
	}

	public static List<CharDeckBasic> GetDuelDeck()
	{
		return _duelCharDeck;
	}

	/// <summary>
	/// Converts filled slots whose inventory entry still exists. Position keeps the slot number, so
	/// gaps survive: slots 0 and 3 filled give positions 0 and 3.
	/// </summary>
	public static List<SimpleBattleData> GetDuelDeckToSimpleBattleDataList()
	{
		List<SimpleBattleData> simpleBattleDataList = new List<SimpleBattleData>();
		int i = 0;
		for (int count = _duelCharDeck.Count; i < count; i++)
		{
			if (_duelCharDeck[i].GetInvenIndex() != 0)
			{
				CharInvenBasic charInvenByIndex = CharInvenManager.GetCharInvenByIndex(_duelCharDeck[i].GetInvenIndex());
				if (charInvenByIndex != null)
				{
					SimpleBattleData simpleBattleData = GameUtil.ConvertSimpleByCharInven(charInvenByIndex, _duelCharDeck[i].GetSequence());
					simpleBattleData.Position = i;
					simpleBattleDataList.Add(simpleBattleData);
				}
			}
		}
		return simpleBattleDataList;
	}

	public static List<CharDeckBasic> GetNewStarDuelDeck()
	{
		return _newStarDuelCharDeck;
	}

	public static List<SimpleBattleData> GetNewStarDuelDeckToSimpleBattleDataList()
	{
		List<SimpleBattleData> simpleBattleDataList = new List<SimpleBattleData>();
		int i = 0;
		for (int count = _newStarDuelCharDeck.Count; i < count; i++)
		{
			if (_newStarDuelCharDeck[i].GetInvenIndex() != 0)
			{
				CharInvenBasic charInvenByIndex = CharInvenManager.GetCharInvenByIndex(_newStarDuelCharDeck[i].GetInvenIndex());
				if (charInvenByIndex != null)
				{
					SimpleBattleData simpleBattleData = GameUtil.ConvertSimpleByCharInven(charInvenByIndex, _newStarDuelCharDeck[i].GetSequence());
					simpleBattleData.Position = i;
					simpleBattleDataList.Add(simpleBattleData);
				}
			}
		}
		return simpleBattleDataList;
	}

	public static List<CharDeckBasic> GetTerritoryDeck()
	{
		return _currentTerritoryCharDeck;
	}

	public static List<CharDeckBasic> GetGuildwarDeck()
	{
		return _guildDefenceCharDeck;
	}

	public static List<SimpleBattleData> GetGuildDeckToSimpleBattleDataList()
	{
		List<SimpleBattleData> simpleBattleDataList = new List<SimpleBattleData>();
		int i = 0;
		for (int count = _guildDefenceCharDeck.Count; i < count; i++)
		{
			if (_guildDefenceCharDeck[i].GetInvenIndex() != 0)
			{
				CharInvenBasic charInvenByIndex = CharInvenManager.GetCharInvenByIndex(_guildDefenceCharDeck[i].GetInvenIndex());
				if (charInvenByIndex != null)
				{
					SimpleBattleData simpleBattleData = GameUtil.ConvertSimpleByCharInven(charInvenByIndex, _guildDefenceCharDeck[i].GetSequence());
					simpleBattleData.Position = i;
					simpleBattleDataList.Add(simpleBattleData);
				}
			}
		}
		return simpleBattleDataList;
	}

	/// <summary>
	/// Counts only slots whose inventory entry still exists, so stale indexes are not counted.
	/// </summary>
	public static int GetGuildwarDeckCharCount()
	{
		int charCount = 0;
		int i = 0;
		for (int count = _guildDefenceCharDeck.Count; i < count; i++)
		{
			if (_guildDefenceCharDeck[i].GetInvenIndex() != 0)
			{
				CharInvenBasic charInvenByIndex = CharInvenManager.GetCharInvenByIndex(_guildDefenceCharDeck[i].GetInvenIndex());
				if (charInvenByIndex != null)
				{
					charCount++;
				}
			}
		}
		return charCount;
	}

	/// <summary>
	/// Sums GetCharacterCost over filled slots that still resolve to an inventory entry. For
	/// example, costs 4 and 6 with one empty slot give 10.
	/// </summary>
	public static int GetCurrentDeckCost()
	{
		int deckCost = 0;
		for (int i = 0; i < _currentCharDeck.Count; i++)
		{
			if (_currentCharDeck[i].GetInvenIndex() != 0)
			{
				CharInvenBasic charInvenByIndex = CharInvenManager.GetCharInvenByIndex(_currentCharDeck[i].GetInvenIndex());
				if (charInvenByIndex != null)
				{
					deckCost += charInvenByIndex.GetCharacterCost();
				}
			}
		}
		return deckCost;
	}

	/// <summary>
	/// Sums GetCharacterValue over filled slots that still resolve to an inventory entry.
	/// </summary>
	public static int GetCurrentDeckValue()
	{
		int deckValue = 0;
		for (int i = 0; i < _currentCharDeck.Count; i++)
		{
			if (_currentCharDeck[i].GetInvenIndex() != 0)
			{
				CharInvenBasic charInvenByIndex = CharInvenManager.GetCharInvenByIndex(_currentCharDeck[i].GetInvenIndex());
				if (charInvenByIndex != null)
				{
					deckValue += charInvenByIndex.GetCharacterValue();
				}
			}
		}
		return deckValue;
	}

	/// <summary>
	/// Returns null when _array is at or past the slot count.
	/// </summary>
	public static CharDeckBasic GetCurrentDeckBasicByArray(int _array)
	{
		if (_array >= _currentCharDeck.Count)
		{
			return null;
		}
		return _currentCharDeck[_array];
	}

	/// <summary>
	/// Returns the first slot holding the index, or -1 if there is none. Passing 0 finds the first
	/// empty slot.
	/// </summary>
	public static int GetCurrentDeckArrayByInvenIndex(uint _index)
	{
		for (int i = 0; i < _currentCharDeck.Count; i++)
		{
			if (_currentCharDeck[i].GetInvenIndex() == _index)
			{
				return i;
			}
		}
		return -1;
	}

	public static int GetDuelDeckArrayByInvenIndex(uint _index)
	{
		for (int i = 0; i < _duelCharDeck.Count; i++)
		{
			if (_duelCharDeck[i].GetInvenIndex() == _index)
			{
				return i;
			}
		}
		return -1;
	}

	public static int GetNewStarDuelDeckArrayByInvenIndex(uint _index)
	{
		for (int i = 0; i < _newStarDuelCharDeck.Count; i++)
		{
			if (_newStarDuelCharDeck[i].GetInvenIndex() == _index)
			{
				return i;
			}
		}
		return -1;
	}

	public static int GetGuildDefenceDeckArrayByInvenIndex(uint _index)
	{
		for (int i = 0; i < _guildDefenceCharDeck.Count; i++)
		{
			if (_guildDefenceCharDeck[i].GetInvenIndex() == _index)
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Reports whether the inventory index sits in the duel, new-star duel, guild-defence, current
	/// or any custom deck. Mode/tab and territory decks are not searched.
	/// </summary>
	public static bool IsDeckCharCheckByInvenIndex(uint _index)
	{
		if (GetDuelDeckArrayByInvenIndex(_index) != -1)
		{
			return true;
		}
		if (GetNewStarDuelDeckArrayByInvenIndex(_index) != -1)
		{
			return true;
		}
		if (GetGuildDefenceDeckArrayByInvenIndex(_index) != -1)
		{
			return true;
		}
		if (GetCurrentDeckArrayByInvenIndex(_index) != -1)
		{
			return true;
		}
		int key = 0;
		// Custom decks are read by key from 0 to Count-1, which relies on the keys being
		// contiguous.
		for (key = 0; key < _customCharDeckDic.Count; key++)
		{
			List<CharDeckBasic> deckList = _customCharDeckDic[key].GetDeckList();
			for (int i = 0; i < deckList.Count; i++)
			{
				if (deckList[i].GetInvenIndex() == _index)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Empties only the first slot holding the index. PlayerPrefs is not updated;
	/// SaveCurrentDeckPlayerPrefs must be called for the change to persist.
	/// </summary>
	public static bool RemoveCurrentDeck(uint _index)
	{
		for (int i = 0; i < _currentCharDeck.Count; i++)
		{
			if (_currentCharDeck[i].GetInvenIndex() == _index)
			{
				_currentCharDeck[i].SetInvenIndex(0u);
				_currentCharDeck[i].SetSequence(0);
				return true;
			}
		}
		return false;
	}

	public static int GetCustomDeckCount()
	{
		return _customCharDeckDic.Count;
	}

	public static CustomDeckBasic GetCustomDeckBasicByKey(int _key)
	{
		if (_customCharDeckDic.ContainsKey(_key))
		{
			return _customCharDeckDic[_key];
		}
		return null;
	}

	/// <summary>
	/// Uses the current count as the new key so keys stay contiguous: with 3 decks, the new key is
	/// 3, its number is 4, and its name ends in 4.
	/// </summary>
	public static void AddNewCustomDeckBasic()
	{
		_customCharDeckDic.Add(_customCharDeckDic.Count, new CustomDeckBasic(_customCharDeckDic.Count + 1, LocalTextData.GetLocalText(10041) + (_customCharDeckDic.Count + 1), UserDataManager.UserData.GetMaxDeckSlot()));
	}

	/// <summary>
	/// Checks keys 0 to _customDeckLength-1, skipping missing keys. It sends one request listing
	/// every renamed key, and no request when none was renamed.
	/// </summary>
	public static void CheckCustDeckNameChange(int _customDeckLength)
	{
		List<int> changedKeyList = new List<int>();
		for (int i = 0; i < _customDeckLength; i++)
		{
			CustomDeckBasic customDeckBasicByKey = GetCustomDeckBasicByKey(i);
			if (customDeckBasicByKey != null && customDeckBasicByKey.IsChangeName())
			{
				changedKeyList.Add(i);
			}
		}
		if (changedKeyList.Count != 0)
		{
			WebServerModule.instance.Request(new CharDeckNameSaveRequest(changedKeyList, null));
		}
	}

	/// <summary>
	/// Mode 27 is folded into 21, so both share one entry and one PlayerPrefs key. A cached entry
	/// is returned directly; otherwise the deck is loaded from PlayerPrefs and cached. The result
	/// is null only when nothing is cached and nothing is saved.
	/// </summary>
	public static CustomDeckBasic GetModeTabDeckBasicByModeType(int _modeType, int _tabType)
	{
		if (_modeType == 27)
		{
			_modeType = 21;
		}
		string key = $"{_modeType}_{_tabType}";
		if (_modeCharDeckDic.ContainsKey(key))
		{
			return _modeCharDeckDic[key];
		}
		string savedDeck = PlayerPrefs.GetString(key + "_modeCharDeckDic" + UserDataManager.UserData.GetUserIndex());
		if (string.IsNullOrEmpty(savedDeck))
		{
			return null;
		}
		string[] parts = savedDeck.Split(',');
		int partIndex = 0;
		CustomDeckBasic customDeckBasic = new CustomDeckBasic(0, string.Empty, UserDataManager.UserData.GetMaxDeckSlot());
		List<CharDeckBasic> deckList = customDeckBasic.GetDeckList();
		// Uses the same trailing-comma count rule as LoadPlayerPrefs. When the rule fails, an
		// empty deck is still cached and returned, so later calls do not read PlayerPrefs again.
		if (deckList.Count * 2 < parts.Length)
		{
			for (int i = 0; i < deckList.Count; i++)
			{
				uint invenIndex = Convert.ToUInt32(parts[partIndex++]);
				byte sequence = Convert.ToByte(parts[partIndex++]);
				if (CharInvenManager.GetCharInvenByIndex(invenIndex) != null)
				{
					deckList[i].SetInvenIndex(invenIndex);
					deckList[i].SetSequence(sequence);
				}
				else
				{
					deckList[i].SetInvenIndex(0u);
					deckList[i].SetSequence(sequence);
				}
			}
		}
		_modeCharDeckDic.Add(key, customDeckBasic);
		return customDeckBasic;
	}

	/// <summary>
	/// Slot i takes battle character i when its battle inventory index is nonzero; every other
	/// slot, including slots beyond the battle list, is emptied. Only when _isCurrentDeck is true
	/// is the result persisted with an issue update.
	/// </summary>
	public static void SaveCurrentByBattlePlayData(List<CharDeckBasic> _deckBasicList, BattlePlayData _battlePlayData, bool _isCurrentDeck)
	{
		List<BattleCharData> battleCharDataList = _battlePlayData.GetBattleCharDataList();
		for (int i = 0; i < _deckBasicList.Count; i++)
		{
			_deckBasicList[i].SetInvenIndex(0u);
			_deckBasicList[i].SetSequence(0);
			if (i < battleCharDataList.Count && battleCharDataList[i].GetBattleInvenIndex() != 0)
			{
				_deckBasicList[i].SetInvenIndex(battleCharDataList[i].GetBattleInvenIndex());
				_deckBasicList[i].SetSequence(battleCharDataList[i].GetSequence());
			}
		}
		if (_isCurrentDeck)
		{
			SaveCurrentDeckPlayerPrefs(true);
		}
	}

	/// <summary>
	/// Sets the change flag when any slot's index differs from the matching battle entry. When
	/// either index is nonzero, the sequences are compared too: deck (101, seq 1) against battle
	/// (101, seq 2) counts as a change. Slots past the end of the battle list are ignored.
	/// </summary>
	public static void CheckDeckCompareByBattlePlayData(List<CharDeckBasic> _deckBasicList, BattlePlayData _battlePlayData)
	{
		_isDeckChange = false;
		List<BattleCharData> battleCharDataList = _battlePlayData.GetBattleCharDataList();
		for (int i = 0; i < _deckBasicList.Count; i++)
		{
			if (i >= battleCharDataList.Count)
			{
				continue;
			}
			if (_deckBasicList[i].GetInvenIndex() != battleCharDataList[i].GetBattleInvenIndex())
			{
				_isDeckChange = true;
				break;
			}
			if (_deckBasicList[i].GetInvenIndex() != 0 || battleCharDataList[i].GetBattleInvenIndex() != 0)
			{
				if (_deckBasicList[i].GetSequence() != battleCharDataList[i].GetSequence())
				{
					_isDeckChange = true;
					break;
				}
			}
		}
	}

	public static bool IsDeckChange()
	{
		return _isDeckChange;
	}

	public static void DeckChangeStateInit()
	{
		_isDeckChange = false;
	}

	/// <summary>
	/// Does nothing for an unknown key. Otherwise it renames the deck, copies the lineup slot by
	/// slot, and sends the deck to the server with an issue update.
	/// </summary>
	public static void SaveCustomDeckByBattlePlayData(int _index, string _slotName, BattlePlayData _battlePlayData)
	{
		CustomDeckBasic customDeckBasicByKey = GetCustomDeckBasicByKey(_index);
		if (customDeckBasicByKey != null)
		{
			customDeckBasicByKey.SetSlotName(_slotName, false);
			List<CharDeckBasic> deckList = customDeckBasicByKey.GetDeckList();
			List<BattleCharData> battleCharDataList = _battlePlayData.GetBattleCharDataList();
			for (int i = 0; i < deckList.Count; i++)
			{
				deckList[i].SetInvenIndex(0u);
				deckList[i].SetSequence(0);
				if (i < battleCharDataList.Count && battleCharDataList[i].GetBattleInvenIndex() != 0)
				{
					deckList[i].SetInvenIndex(battleCharDataList[i].GetBattleInvenIndex());
					deckList[i].SetSequence(battleCharDataList[i].GetSequence());
				}
			}
			SaveCustomDeckToServer(_index, true);
		}
	}

	public static void SaveModeTabDeckByBattlePlayData(int _modeType, int _tabType, BattlePlayData _battlePlayData)
	{
		// Mode 27 is mapped to 21 here, before the key is built, so entries created here match the
		// key GetModeTabDeckBasicByModeType looks up.
		if (_modeType == 27)
		{
			_modeType = 21;
		}
		CustomDeckBasic modeTabDeckBasicByModeType = GetModeTabDeckBasicByModeType(_modeType, _tabType);
		if (modeTabDeckBasicByModeType == null)
		{
			string key = $"{_modeType}_{_tabType}";
			modeTabDeckBasicByModeType = new CustomDeckBasic(0, string.Empty, UserDataManager.UserData.GetMaxDeckSlot());
			_modeCharDeckDic.Add(key, modeTabDeckBasicByModeType);
		}
		List<CharDeckBasic> deckList = modeTabDeckBasicByModeType.GetDeckList();
		List<BattleCharData> battleCharDataList = _battlePlayData.GetBattleCharDataList();
		// The update list is taken before the slots are overwritten, so it includes both the
		// previous and the new characters.
		List<IssueProcCharData> updateProcDataList = GetUpdateProcDataList(deckList, battleCharDataList);
		for (int i = 0; i < deckList.Count; i++)
		{
			deckList[i].SetInvenIndex(0u);
			deckList[i].SetSequence(0);
			if (i < battleCharDataList.Count && battleCharDataList[i].GetBattleInvenIndex() != 0)
			{
				deckList[i].SetInvenIndex(battleCharDataList[i].GetBattleInvenIndex());
				deckList[i].SetSequence(battleCharDataList[i].GetSequence());
			}
		}
		// The deck is persisted before the optional issue update, which fires only when
		// LoadingManager.IsNotChangeLevel() is false and an IssueUpdateProc instance exists.
		SaveModeTabDeckPlayerPrefs(_modeType, _tabType);
		if (!LoadingManager.IsNotChangeLevel() && (bool)IssueUpdateProc.instance)
		{
			IssueUpdateProc.instance.IssueUpdate(new UpdateAbleToGrowCountData(IssueUpdateType.IUT_DECK_CHANGE, IssueUpdateStateType.NONE, updateProcDataList));
		}
	}

	/// <summary>
	/// Calls RemoveDeck with the character's index on each custom deck whose cost exceeds the
	/// user's maximum, and sends each such deck to the server without its own issue update. Returns
	/// true when at least one deck was over the limit, and then raises a single issue update for
	/// that character.
	/// </summary>
	public static bool CheckCharGrowCost(CharInvenBasic _invenBasic)
	{
		int key = 0;
		bool result = false;
		int maxDeckCost = UserDataManager.UserData.GetMaxDeckCost();
		for (key = 0; key < _customCharDeckDic.Count; key++)
		{
			if (_customCharDeckDic[key].GetDeckCost() > maxDeckCost)
			{
				_customCharDeckDic[key].RemoveDeck(_invenBasic.GetIndex());
				SaveCustomDeckToServer(key, false);
				result = true;
			}
		}
		if (result && (bool)IssueUpdateProc.instance)
		{
			IssueUpdateProc.instance.IssueUpdate(new UpdateAbleToGrowCountData(IssueUpdateType.IUT_DECK_CHANGE, IssueUpdateStateType.NONE, new IssueProcCharData(_invenBasic.GetIndex(), _invenBasic.GetStar(), _invenBasic.GetUniqueCode())));
		}
		return result;
	}

	/// <summary>
	/// Builds ten '*'-separated fields per filled slot: code, level, skill level, slot1, slot2,
	/// slot number, sequence and three soul item full codes. The slot number keeps gaps, and the
	/// string ends with '*'. Slots whose inventory entry is missing are skipped.
	/// </summary>
	public static string GetCurrentDeckByString()
	{
		string separator = "*";
		StringBuilder stringBuilder = new StringBuilder();
		for (int i = 0; i < _currentCharDeck.Count; i++)
		{
			if (_currentCharDeck[i].GetInvenIndex() == 0)
			{
				continue;
			}
			CharInvenBasic charInvenByIndex = CharInvenManager.GetCharInvenByIndex(_currentCharDeck[i].GetInvenIndex());
			if (charInvenByIndex != null)
			{
				stringBuilder.Append(charInvenByIndex.GetCharBasic()._code.ToString()).Append(separator);
				stringBuilder.Append(charInvenByIndex.GetLevel().ToString()).Append(separator);
				stringBuilder.Append(charInvenByIndex.GetSkillLevel().ToString()).Append(separator);
				stringBuilder.Append(charInvenByIndex.GetSlot1().ToString()).Append(separator);
				stringBuilder.Append(charInvenByIndex.GetSlot2().ToString()).Append(separator);
				stringBuilder.Append(i.ToString()).Append(separator);
				stringBuilder.Append(_currentCharDeck[i].GetSequence().ToString()).Append(separator);
				stringBuilder.Append(charInvenByIndex.GetSoulItem1().GetFullCode().ToString()).Append(separator);
				stringBuilder.Append(charInvenByIndex.GetSoulItem2().GetFullCode().ToString()).Append(separator);
				stringBuilder.Append(charInvenByIndex.GetSoulItem3().GetFullCode().ToString()).Append(separator);
			}
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Appends one CLT_LOW load entry per distinct inventory entry found in the current, duel,
	/// new-star duel, guild-defence and custom decks, and in the current mode/tab deck when
	/// _isBattle is true. The caller's list is not cleared first, and the territory deck is not
	/// included.
	/// </summary>
	public static void GetEnterLodingDeckInvenList(List<CharLoadData> _returnInvenList, bool _isBattle = false)
	{
		_loadingInvenList.Clear();
		int i = 0;
		int count = _currentCharDeck.Count;
		for (; i < count; i++)
		{
			if (_currentCharDeck[i].GetInvenIndex() == 0)
			{
				continue;
			}
			CharInvenBasic charInvenByIndex = CharInvenManager.GetCharInvenByIndex(_currentCharDeck[i].GetInvenIndex());
			if (charInvenByIndex != null && !_loadingInvenList.Contains(charInvenByIndex))
			{
				_loadingInvenList.Add(charInvenByIndex);
			}
		}
		i = 0;
		count = _duelCharDeck.Count;
		for (; i < count; i++)
		{
			if (_duelCharDeck[i].GetInvenIndex() == 0)
			{
				continue;
			}
			CharInvenBasic charInvenByIndex = CharInvenManager.GetCharInvenByIndex(_duelCharDeck[i].GetInvenIndex());
			if (charInvenByIndex != null && !_loadingInvenList.Contains(charInvenByIndex))
			{
				_loadingInvenList.Add(charInvenByIndex);
			}
		}
		i = 0;
		count = _newStarDuelCharDeck.Count;
		for (; i < count; i++)
		{
			if (_newStarDuelCharDeck[i].GetInvenIndex() == 0)
			{
				continue;
			}
			CharInvenBasic charInvenByIndex = CharInvenManager.GetCharInvenByIndex(_newStarDuelCharDeck[i].GetInvenIndex());
			if (charInvenByIndex != null && !_loadingInvenList.Contains(charInvenByIndex))
			{
				_loadingInvenList.Add(charInvenByIndex);
			}
		}
		i = 0;
		count = _guildDefenceCharDeck.Count;
		for (; i < count; i++)
		{
			if (_guildDefenceCharDeck[i].GetInvenIndex() == 0)
			{
				continue;
			}
			CharInvenBasic charInvenByIndex = CharInvenManager.GetCharInvenByIndex(_guildDefenceCharDeck[i].GetInvenIndex());
			if (charInvenByIndex != null && !_loadingInvenList.Contains(charInvenByIndex))
			{
				_loadingInvenList.Add(charInvenByIndex);
			}
		}
		Dictionary<int, CustomDeckBasic>.Enumerator enumerator = _customCharDeckDic.GetEnumerator();
		while (enumerator.MoveNext())
		{
			List<CharDeckBasic> deckList = enumerator.Current.Value.GetDeckList();
			i = 0;
			count = deckList.Count;
			for (; i < count; i++)
			{
				if (deckList[i].GetInvenIndex() == 0)
				{
					continue;
				}
				CharInvenBasic charInvenByIndex = CharInvenManager.GetCharInvenByIndex(deckList[i].GetInvenIndex());
				if (charInvenByIndex != null && !_loadingInvenList.Contains(charInvenByIndex))
				{
					_loadingInvenList.Add(charInvenByIndex);
				}
			}
		}
		// GetModeTabDeckBasicByModeType may read this deck from PlayerPrefs and cache it as a side
		// effect.
		if (_isBattle)
		{
			CustomDeckBasic modeTabDeckBasicByModeType = GetModeTabDeckBasicByModeType(BattlePlayManager.GetBattleModeType(), BattlePlayManager.GetBattleModeTabType());
			if (modeTabDeckBasicByModeType != null)
			{
				List<CharDeckBasic> modeTabDeckList = modeTabDeckBasicByModeType.GetDeckList();
				i = 0;
				count = modeTabDeckList.Count;
				for (; i < count; i++)
				{
					if (modeTabDeckList[i].GetInvenIndex() != 0)
					{
						CharInvenBasic charInvenByIndex = CharInvenManager.GetCharInvenByIndex(modeTabDeckList[i].GetInvenIndex());
						if (charInvenByIndex != null && !_loadingInvenList.Contains(charInvenByIndex))
						{
							_loadingInvenList.Add(charInvenByIndex);
						}
					}
				}
			}
		}
		i = 0;
		count = _loadingInvenList.Count;
		for (; i < count; i++)
		{
			_returnInvenList.Add(new CharLoadData(CharLoadType.CLT_LOW, _loadingInvenList[i].GetCharBasic(), _loadingInvenList[i].GetSkillBasic(), _loadingInvenList[i].GetCostumeCode()));
		}
		_loadingInvenList.Clear();
	}

	/// <summary>
	/// Fills the shared territory list from the given territory's battle data, overwriting what it
	/// held, and returns it. Returns null, leaving the list untouched, when the battle data or its
	/// character list is missing.
	/// </summary>
	public static List<CharDeckBasic> GetTerritoryDeck(TerritoryInvenBasic _invenBasic)
	{
		BattlePlayData battlePlayData = _invenBasic.GetBattlePlayData();
		if (battlePlayData == null)
		{
			return null;
		}
		List<BattleCharData> battleCharDataList = battlePlayData.GetBattleCharDataList();
		if (battleCharDataList == null)
		{
			return null;
		}
		for (int i = 0; i < _currentTerritoryCharDeck.Count; i++)
		{
			_currentTerritoryCharDeck[i].SetInvenIndex(0u);
			_currentTerritoryCharDeck[i].SetSequence(0);
			if (battleCharDataList.Count > i && battleCharDataList[i].GetBattleInvenIndex() != 0)
			{
				_currentTerritoryCharDeck[i].SetInvenIndex(battleCharDataList[i].GetBattleInvenIndex());
				_currentTerritoryCharDeck[i].SetSequence(battleCharDataList[i].GetSequence());
			}
		}
		return _currentTerritoryCharDeck;
	}

	/// <summary>
	/// True when every slot index is 0, and also when there are no slots. A stale index whose
	/// inventory entry is gone still counts as filled.
	/// </summary>
	public static bool IsDuelDeckEmpty()
	{
		int i = 0;
		for (int count = _duelCharDeck.Count; i < count; i++)
		{
			if (_duelCharDeck[i].GetInvenIndex() != 0)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Lists the deck's characters first and then the battle lineup's, skipping indexes with no
	/// inventory entry. Duplicates are kept, so a character in both lists appears twice.
	/// </summary>
	public static List<IssueProcCharData> GetUpdateProcDataList(List<CharDeckBasic> _deckBasicList, List<BattleCharData> _battleCharData)
	{
		List<IssueProcCharData> updateProcDataList = new List<IssueProcCharData>();
		int i = 0;
		int count = _deckBasicList.Count;
		for (; i < count; i++)
		{
			CharInvenBasic charInvenByIndex = CharInvenManager.GetCharInvenByIndex(_deckBasicList[i].GetInvenIndex());
			if (charInvenByIndex != null)
			{
				updateProcDataList.Add(new IssueProcCharData(charInvenByIndex.GetIndex(), charInvenByIndex.GetStar(), charInvenByIndex.GetUniqueCode()));
			}
		}
		i = 0;
		count = _battleCharData.Count;
		for (; i < count; i++)
		{
			CharInvenBasic charInvenByIndex = CharInvenManager.GetCharInvenByIndex(_battleCharData[i].GetBattleInvenIndex());
			if (charInvenByIndex != null)
			{
				updateProcDataList.Add(new IssueProcCharData(charInvenByIndex.GetIndex(), charInvenByIndex.GetStar(), charInvenByIndex.GetUniqueCode()));
			}
		}
		return updateProcDataList;
	}
}
