/*
 * Loads the resource list from XML on first use, localizes it, and answers queries by code, by
 * resource type and by display group. A _show value of 2 covers all entries, while other values
 * filter on _resourcesShow. GetResourcesBasicByArray counts within that same filtered view.
 * ReGameInit clears the list so the next call reloads it.
 */
using System.Collections.Generic;

public class ResourcesData {
	private static ResourcesBasicList _resourcesBasicList;

	public ResourcesData () {
	}

	public static void ReGameInit() {
		_resourcesBasicList = null;
	}

	private static void LoadXML() {
		if (_resourcesBasicList == null) {
			_resourcesBasicList = (XmlManager.LoadXML("ResourcesBasicList", typeof(ResourcesBasicList)) as ResourcesBasicList);
			_resourcesBasicList.SetLocalText();
		}
	}

	public static int GetResourcesCount(int _show) {
		LoadXML();

		if (_show == 2) 
			return _resourcesBasicList._itemList.Count;
		int i, j = 0, count;
		for (i = 0, count = _resourcesBasicList._itemList.Count ; i < count ; i++) {
			if (_resourcesBasicList._itemList[i]._resourcesShow == _show)
				j++;
		}
		return j;
	}

	public static ResourcesBasic GetResourcesBasicByArray(int _array, int _show) {
		LoadXML();

		// The count guard rejects an index past the end of the filtered view before any scan.
		if (_array >= GetResourcesCount(_show))
			return null;

		if (_show == 2)
			return _resourcesBasicList._itemList[_array];

		for (int i = 0, count = _resourcesBasicList._itemList.Count ; i < count ; i++) {
			if (_resourcesBasicList._itemList[i]._resourcesShow != _show)
				continue;
			// Counts down through matching entries only. With _resourcesShow values [1, 0, 1, 1],
			// _show 1 and _array 1, the second match, item 2, is returned.
			if (_array-- == 0)
				return _resourcesBasicList._itemList[i];
		}
		return null;
	}

	public static ResourcesBasic GetResourcesBasicByCode(int _code) {
		LoadXML();

		for (int i = 0 ; i < _resourcesBasicList._itemList.Count ; i++) {
			if (_resourcesBasicList._itemList[i]._code == _code)
				return _resourcesBasicList._itemList[i];
		}
		return null;
	}

	public static int GetCountByResourcesType(int _resourceType) {
		LoadXML();

		int count = 0;
		for (int i = 0 ; i < _resourcesBasicList._itemList.Count ; i++) {
			if (_resourcesBasicList._itemList[i]._resourceType == _resourceType)
				count++;
		}
		return count;
	}

	public static ResourcesBasic GetResourceBasicByResourcesType(int _resourceType) {
		LoadXML();

		for (int i = 0 ; i < _resourcesBasicList._itemList.Count ; i++) {
			// Returns the first entry of the type, or null; GetCountByResourcesType tells whether
			// more exist.
			if (_resourcesBasicList._itemList[i]._resourceType == _resourceType)
				return _resourcesBasicList._itemList[i];
		}
		return null;
	}

	public static void GetResourceCodeListByResourcesType(int _resourceType, ref List<int> _codeList) {
		LoadXML();

		// Empties the caller's list before filling it, so its earlier contents are lost.
		_codeList.Clear();

		for (int i = 0 ; i < _resourcesBasicList._itemList.Count ; i++) {
			if (_resourcesBasicList._itemList[i]._resourceType == _resourceType)
				_codeList.Add(_resourcesBasicList._itemList[i]._code);
		}
	}

	public static List<ResourcesBasic> GetResourceBasicListByResourcesType(int _resourceType) {
		LoadXML();

		// Builds a new list on each call.
		List<ResourcesBasic>	getResourceBasicList = new List<ResourcesBasic>();
		for (int i = 0 ; i < _resourcesBasicList._itemList.Count ; i++) {
			if (_resourcesBasicList._itemList[i]._resourceType == _resourceType)
				getResourceBasicList.Add(_resourcesBasicList._itemList[i]);
		}

		return getResourceBasicList;
	}
}
