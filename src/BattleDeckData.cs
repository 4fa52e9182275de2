/*
 * Keeps the battle deck table from the "BattleDeckList" binary resource in one static cache and
 * looks up a deck's character list by its code. Lookups load the cache on first use, and
 * ReGameInit drops it so the next lookup reloads it. The editor setter edits the cached table and
 * writes all of it back as XML.
 */
using UnityEngine;
using System.Collections.Generic;

public static class BattleDeckData
{
	static BattleDeckBasicList	_battleDeckBasicList = null;
	
	//////////////////////////////////////////////////////
	// 초기화.
	public static void ReGameInit()
	{
		_battleDeckBasicList = null;
	}

	static void LoadXML()
	{
		if (_battleDeckBasicList == null)
			_battleDeckBasicList = BinManager.LoadBIN("BattleDeckList", typeof(BattleDeckBasicList), false) as BattleDeckBasicList;
	}

	static void SaveXML()
	{
		if (_battleDeckBasicList == null)
			return;

		XmlManager.SaveXML(Application.dataPath + "/BundleResources/XML/BattleDeckList.txt", _battleDeckBasicList, typeof(BattleDeckBasicList));
	}
	
	/// <summary>
	/// Does not call LoadXML, so the table must already be loaded by GetBattleDeckList or
	/// GetBattleDeckCharList. A deck with a matching code is replaced in place, otherwise it is
	/// appended, and either way the whole file is rewritten.
	/// </summary>
	public static void SetEditorBattleDataBasic(BattleDeckBasic _battleDeckBasic)
	{
		for (int i = 0; i < _battleDeckBasicList._itemList.Count; i++)
		{
			if (_battleDeckBasicList._itemList[i]._code == _battleDeckBasic._code)
			{
				_battleDeckBasicList._itemList[i] = _battleDeckBasic;

				SaveXML();
				return;
			}
		}

		_battleDeckBasicList._itemList.Add(_battleDeckBasic);

		SaveXML();
	}

	//////////////////////////////////////////////////////////
	// 전투 덱.
	public static BattleDeckBasicList GetBattleDeckList()
	{
		LoadXML();

		return _battleDeckBasicList;
	}

	public static List<BattleDeckCharBasic> GetBattleDeckCharList(int _code)
	{
		LoadXML();

		for (int i = 0; i < _battleDeckBasicList._itemList.Count; i++)
		{
			if (_battleDeckBasicList._itemList[i]._code == _code)
				return _battleDeckBasicList._itemList[i]._deckList;
		}

		// null when no deck carries the code.
		return null;
	}
}
