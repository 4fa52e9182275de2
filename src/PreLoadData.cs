/*
 * Answers sound-preload queries from a PreLoadDataBasicList loaded lazily from XML: whether a
 * character code is listed, and which entries belong to a scene level type. The per-level-type
 * results are cached in a dictionary on first request, and the same list is returned afterwards.
 */
using System.Collections.Generic;
using System;

// 사운드 프리로드 할 데이터
// 스테이지 진입 사운드
public static class PreLoadData {	
	private static PreLoadDataBasicList _preLoadDataBasicList = null;
	private static Dictionary<LevelType, List<PreLoadDataBasic> >	_preLoadDataBasicTable	= new Dictionary<LevelType, List<PreLoadDataBasic> >();

	public static void ReGameInit() {
		_preLoadDataBasicList		= null;
	}

	/// <summary>
	/// Does a linear scan of _charUniqueCode; it also returns false when the data failed to load.
	/// </summary>
	public static bool IsSoundPreLoadChar(int _charUniqueCode) {
		LoadXML();

		if (_preLoadDataBasicList != null) {

			for (int i = 0 , count = _preLoadDataBasicList._charUniqueCode.Count ; i < count ; i++) {
				if (_preLoadDataBasicList._charUniqueCode[i] == _charUniqueCode)
					return true;
			}
			return false;
		}
		GameUtil.Log("PreLoadData GetCharUniqueCodeList _preLoadDataBasicList is null");
		return false;
	}

	/// <summary>
	/// 레벨 타입으로 사운드 프리로드할 리스트 가져오기
	/// </summary>
	public static List<PreLoadDataBasic> GetPreLoadDataListByLevelType(LevelType _levelType) {
		LoadXML();

		if (_preLoadDataBasicList != null) {

			List<PreLoadDataBasic> preLoadDataBasicList;
			// A level type with no matching entries is still cached, as an empty list.
			if (_preLoadDataBasicTable.TryGetValue(_levelType, out preLoadDataBasicList) == false) {
				int levelTypeInt							= (int)_levelType;
				preLoadDataBasicList						= new List<PreLoadDataBasic>();								
				
				for (int i = 0, count = _preLoadDataBasicList._itemList.Count ; i < count ; i++) {
					// An entry matches when its _sceneLevelType equals the enum's integer value.
					if (_preLoadDataBasicList._itemList[i]._sceneLevelType == levelTypeInt) {
						preLoadDataBasicList.Add(_preLoadDataBasicList._itemList[i]);
					}
				}

				_preLoadDataBasicTable.Add(_levelType, preLoadDataBasicList);
			}
				
			GameUtil.Log("GetPreLoadDataListByLevelType LevelType " + _levelType + " Count " + preLoadDataBasicList.Count);

			// Callers receive the cached list itself, so any change they make persists for later
			// calls.
			return preLoadDataBasicList;
		}
		GameUtil.Log("PreLoadData GetPreLoadDataListByLevelType _preLoadDataBasicList is null");
		return null;
	}

	
	private static void LoadXML() {
		if (_preLoadDataBasicList == null) {
			_preLoadDataBasicList = (XmlManager.LoadXML("PreLoadData", typeof(PreLoadDataBasicList)) as PreLoadDataBasicList);
		}
	}
}
