/*
 * Loads the prologue step list and its localized text table once, then tracks which step the
 * player is on. The starting step depends on the user's newbie state. UpdateCurrentStep advances
 * by treating each step's _step value as its position in the list. GetNextStepsPrefabs loads
 * inactive prefabs from the current step onward, and ReGameInit clears all three fields so the
 * next call reloads.
 */
using System.Collections.Generic;
using UnityEngine;

public static class PrologSetData {
	private static PrologSetBasicList	_prologSetBasicList			= null;
	private static LocalTextBasicList	_prologSetBasicListText		= null;
	private static PrologSetBasic		_currentPrologBasic			= null;

	public static void ReGameInit() {
		_prologSetBasicList			= null;
		_prologSetBasicListText		= null;
		_currentPrologBasic			= null;
	}
	
	private static void LoadXML() {
		if (_prologSetBasicList == null) {
			_prologSetBasicList			= (XmlManager.LoadXML("PrologSetBasicList",							typeof(PrologSetBasicList))	as PrologSetBasicList);
			// The text table must be assigned before SetLocalText runs. That call looks up text
			// through GetLocalText, whose own LoadXML call returns at once because the step list
			// is already set.
			_prologSetBasicListText		= (XmlManager.LoadXML("PrologSetBasicListText" + AppLocaleData.Data.LocalePath(), typeof(LocalTextBasicList)) as LocalTextBasicList);
			_prologSetBasicList.SetLocalText();
			_prologSetBasicList.SetTextVoice();

			// 현재 StepType 읽기
			if (UserDataManager.UserData.GetNewbieState() == (int)NewbieState.NS_MAIN_PROLOUGE) {
				// The main prologue starts from the first item. The other states take the first
				// item of the matching type, and the current step stays null if there is none.
				_currentPrologBasic = _prologSetBasicList._itemList[0];
			}
			else if (UserDataManager.UserData.GetNewbieState() == (int)NewbieState.NS_DUNGEON_PROLOUGE) {
				for (int i = 0 , count = _prologSetBasicList._itemList.Count ; i < count ; i++) { 
					if (_prologSetBasicList._itemList[i]._type == (int)StepType.ST_DUNGEON_PROLOUGE) {
						_currentPrologBasic = _prologSetBasicList._itemList[i];
						break;
					}
				}
			}
			else {
				for (int i = 0 , count = _prologSetBasicList._itemList.Count ; i < count ; i++) { 
					if (_prologSetBasicList._itemList[i]._type == (int)StepType.ST_LV_UP) {
						_currentPrologBasic = _prologSetBasicList._itemList[i];
						break;
					}
				}
			}
		}
	}

	public static string GetLocalText(int _code) {
		LoadXML();

		for (int i = 0 ; i < _prologSetBasicListText._itemList.Count ; i++) {
			if (_prologSetBasicListText._itemList[i]._code == _code)
				return _prologSetBasicListText._itemList[i]._text;
		}
		return "LocalText None Code : " + _code.ToString();
	}

	public static PrologSetBasicList GetStepList() {
		LoadXML();
		return _prologSetBasicList;
	}

	public static List<GameObject> GetNextStepsPrefabs() {
		LoadXML();
		List<GameObject> prefabs = new List<GameObject>();
		
		// Starts at index _step, so the current step's own prefab is included; a null name, "none"
		// and a failed load are skipped.
		for (int i = _currentPrologBasic._step, c = _prologSetBasicList._itemList.Count ; i < c ; i++) {
			string stepName = _prologSetBasicList._itemList[i]._name;
			if (stepName == null)
				continue;
			if (stepName == "none")
				continue;
			GameObject go = ResourceManager.LoadBundleToGameObject(BundleType.Prefab, stepName);
			if (go == null)
				continue;
			go.SetActive(false);
			go.name = stepName;
			prefabs.Add(go);
		}
		return prefabs;
	}

	public static void UpdateCurrentStep() {
		LoadXML();
		
		if (_currentPrologBasic == null)
			return;
		
		int count = _prologSetBasicList._itemList.Count;
		// With 5 items, step 3 moves to item 4, while step 4 sets the current step to null.
		if (_currentPrologBasic._step + 1 >= count)
			_currentPrologBasic = null;
		else
			_currentPrologBasic = _prologSetBasicList._itemList[_currentPrologBasic._step + 1];
	}

	public static PrologSetBasic GetCurrentStep() {
		LoadXML();
		return _currentPrologBasic;
	}
}
