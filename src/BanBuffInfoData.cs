/*
 * Looks up, per battle mode, which buff codes are banned and which banned codes the UI shows. The
 * data is a list loaded from XML on first use and kept in a static field until ReGameInit clears
 * it. Every public lookup first maps mode 27 onto mode 21, then calls LoadXML, then scans the list
 * for the first entry with a matching mode.
 */
using System.Collections.Generic;

public static class BanBuffInfoData
{
	private static BanBuffBasicList _banBuffBasicList;

	public static void ReGameInit()
	{
		// Dropping the cached list makes the next lookup reload it through LoadXML.
		BanBuffInfoData._banBuffBasicList = null;
	}

	public static void LoadXML()
	{
		if (BanBuffInfoData._banBuffBasicList == null)
		{
			BanBuffInfoData._banBuffBasicList = (XmlManager.LoadXML("BanBuffBasicList", typeof(BanBuffBasicList)) as BanBuffBasicList);
		}
	}

	public static BanBuffBasic GetBanBuffBasicByBattleModeType(int _battleModeType)
	{
		// Mode 27 shares mode 21's entry: a lookup for 27 returns the row whose _modeType is 21.
		if (_battleModeType == 27)
		{
			_battleModeType = 21;
		}
		BanBuffInfoData.LoadXML();
		if (BanBuffInfoData._banBuffBasicList != null)
		{
			int count = BanBuffInfoData._banBuffBasicList._itemList.Count;
			for (int i = 0; i < count; i++)
			{
				if (BanBuffInfoData._banBuffBasicList._itemList[i]._modeType == _battleModeType)
				{
					return BanBuffInfoData._banBuffBasicList._itemList[i];
				}
			}
			// A mode with no entry gives null without a warning; only a failed load logs one here.
			return null;
		}
		GameUtil.LogWarning("BuffInfoData GetBanBuffBasicByBattleModeType _banBuffBasicList is null");
		return null;
	}

	public static List<int> GetUIBanBuffCodeListByBattleModeType(int _battleModeType)
	{
		if (_battleModeType == 27)
		{
			_battleModeType = 21;
		}
		BanBuffInfoData.LoadXML();
		if (BanBuffInfoData._banBuffBasicList != null)
		{
			BanBuffBasic banBuffBasicByBattleModeType = BanBuffInfoData.GetBanBuffBasicByBattleModeType(_battleModeType);
			if (banBuffBasicByBattleModeType != null)
			{
				return banBuffBasicByBattleModeType._uiBanBuffCode;
			}
		}
		// Reached both when the list failed to load and when no entry matches the mode, and the
		// same warning is logged in each case.
		GameUtil.LogWarning("BuffInfoData GetBanBuffBasicByBattleModeType _banBuffBasicList is null");
		return null;
	}

	public static bool IsBanBuffCodeByCode(int _battleModeType, int _buffcode)
	{
		if (_battleModeType == 27)
		{
			_battleModeType = 21;
		}
		BanBuffInfoData.LoadXML();
		if (BanBuffInfoData._banBuffBasicList == null)
		{
			return false;
		}
		BanBuffBasic banBuffBasicByBattleModeType = BanBuffInfoData.GetBanBuffBasicByBattleModeType(_battleModeType);
		// False when the mode has no entry; otherwise the result is whether that entry's
		// _banBuffCode list contains the code.
		return !(banBuffBasicByBattleModeType == null) && banBuffBasicByBattleModeType._banBuffCode.Contains(_buffcode);
	}
}
