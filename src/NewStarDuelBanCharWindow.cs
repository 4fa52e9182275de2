/*
 * Shows current and next week's bans side by side. Awake places a NewStarDuelBanCharIcon prefab
 * under each slot of both transform arrays. OnEnable caches NewStarDuelManager.BanCharDataList and
 * hides the window when that list is null or empty. SetData reads that cache, so it relies on
 * OnEnable having run first. It picks two adjacent lists and forwards each CharBasic to the
 * matching icon's SetData.
 */
using System.Collections.Generic;
using UnityEngine;

public class NewStarDuelBanCharWindow : MonoBehaviour
{
	public Transform[] _transformCurrentCharIcons;
	public Transform[] _transformNextCharIcons;

	private GameObject[] _objectCurrentCharIcons;
	private GameObject[] _objectNextCharIcons;
	
	private List<NewStarDuelCharBanData> _banCharDataList;

	void Awake()
	{
		_objectCurrentCharIcons = new GameObject[_transformCurrentCharIcons.Length];
		_objectNextCharIcons = new GameObject[_transformNextCharIcons.Length];

		for (int i = 0, _max = _transformCurrentCharIcons.Length; i < _max; i++)
		{
			GameObject _object = Instantiate(Resources.Load("Prefabs/NewStarDuelGUI/NewStarDuelBanCharIcon", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
			Transform _tranform = _object.transform;
			_tranform.parent = _transformCurrentCharIcons[i];
			_tranform.localScale = Vector3.one;
			_tranform.localPosition = Vector3.zero;
			_objectCurrentCharIcons[i] = _object;
		}

		for (int i = 0, _max = _transformNextCharIcons.Length; i < _max; i++)
		{
			GameObject _object = Instantiate(Resources.Load("Prefabs/NewStarDuelGUI/NewStarDuelBanCharIcon", typeof (GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
			Transform _tranform = _object.transform;
			_tranform.parent = _transformNextCharIcons[i];
			_tranform.localScale = Vector3.one;
			_tranform.localPosition = Vector3.zero;
			_objectNextCharIcons[i] = _object;
		}
	}

	void OnEnable()
	{
		_banCharDataList = NewStarDuelManager.BanCharDataList;

		if (_banCharDataList == null || _banCharDataList.Count == 0)
		{
			gameObject.SetActive(false);
			return;
		}
	}

	private void SetData()
	{
		// Fewer than three lists draws nothing, because the first branch below reads index 2.
		if (_banCharDataList.Count < 3)
			return;

		NewStarDuelCharBanData _currentWeek = null;
		NewStarDuelCharBanData _nextWeek = null;

		// The week state shifts the pair: when it equals NSDBLT_CURRENT, lists 1 and 2 are shown;
		// otherwise lists 0 and 1.
		if (GlobalDateManager.GetNewStarDuelWeekState() == (int)NewStarDuelBanListCondition.NSDBLT_CURRENT)
		{
			// 0주 밴 뿐임.
			_currentWeek = _banCharDataList[1];
			_nextWeek = _banCharDataList[2];
		}
		else
		{
			// 다음주 밴만 존재.
			_currentWeek = _banCharDataList[0];
			_nextWeek = _banCharDataList[1];
		}

		// If either list is longer than its slot array, neither week is filled.
		if (_currentWeek.BanCharList.Count > _objectCurrentCharIcons.Length || _nextWeek.BanCharList.Count > _objectNextCharIcons.Length)
			return;

		// 현재 주.
		for (int i = 0, _max = _currentWeek.BanCharList.Count; i < _max; i++)
		{
			CharBasic _charBasic = CharInfoData.GetCharBasicByUniqueCode(_currentWeek.BanCharList[i]);
			// A missing character skips its slot but keeps the index, so the skipped slot keeps
			// its earlier content.
			if (_charBasic == null)
				continue;

			_objectCurrentCharIcons[i].SendMessage("SetData", _charBasic);
		}

		// 다음 주
		for (int i = 0, _max = _nextWeek.BanCharList.Count; i < _max; i++)
		{
			CharBasic _charBasic = CharInfoData.GetCharBasicByUniqueCode(_nextWeek.BanCharList[i]);
			if (_charBasic == null)
				continue;

			_objectNextCharIcons[i].SendMessage("SetData", _charBasic);
		}
	}
}
