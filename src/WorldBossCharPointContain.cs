/*
 * Keeps a row of per-character point badges for a world boss or training battle. Awake builds one
 * pooled badge per selectable character slot under the pivot, and OnEnable caches the owner's
 * battle character list, which every later call reads. Before battle, SetCharPointItem shows
 * default points. StartBattle hides the background, keeps only characters with data and a scene
 * object, orders them by sequence and grid index, and shows play totals. SetTurnChar and SetPhase
 * address badges by index in that sorted list, so StartBattle must run before them.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorldBossCharPointContain : MonoBehaviour
{
	public GameObject _objectBackground;

	public Transform _transformItemPivot;

	public float _distance;

	private List<BattleCharData> _battleCharDataList;

	private List<BattleCharData> _battleUpdateList = new List<BattleCharData>();
	private List<GameObject> _pointItemList = new List<GameObject>();

	private int _currentTurn;

	private void Awake()
	{
		// Outside world boss or training battles no badges are created, so the pool stays empty
		// and GetPointItem returns null for every index.
		if (BattlePlayManager.IsWorldBossOrTraing() == false)
		{
			return;
		}

		WorldBossBasic worldBossBasic = BattlePlayManager.GetWorldBossBasic();
		if (worldBossBasic == null)
		{
			GameUtil.LogWarning("WorldBossCharPointContain WorldBossBasic is null");
			return;
		}

		// The pool size is the boss's character selection limit, which caps how many characters
		// can get a badge.
		for (int i = 0, max_i = worldBossBasic._charSelectLimit; i < max_i; ++i)
		{
			GameObject pointItem = Instantiate(Resources.Load("Prefabs/WorldBoss/WorldBossCharPointItem", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
			if (pointItem == null)
			{
				GameUtil.LogWarning("WorldBossCharPointContain - GetPointItem is null");
				return;
			}

			pointItem.SetActive(false);

			Transform tr = pointItem.transform;
			// The local transform is reset after reparenting, so each badge starts at the pivot
			// with unit scale and no rotation.
			tr.parent = _transformItemPivot;
			tr.localScale = Vector3.one;
			tr.localPosition = Vector3.zero;
			tr.localEulerAngles = Vector3.zero;

			_pointItemList.Add(pointItem);
		}
	}

	private void OnEnable()
	{
		_battleCharDataList = BattlePlayManager.GetOwnerBattleCharList();
	}

	private void SetCharPointItem()
	{
		InActivePointItem();

		int index = 0;
		Transform tr = null;
		GameObject pointItem = null;
		// Characters lacking either character data or a spawned object are skipped. Index counts
		// only the shown characters, so badges fill from slot 0 without gaps.
		for (int i = 0, max_i = _battleCharDataList.Count; i < max_i; ++i)
		{
			if (_battleCharDataList[i].GetChar() == null)
			{
				continue;
			}

			if (_battleCharDataList[i].GetCharObject() == null)
			{
				continue;
			}

			pointItem = GetPointItem(index++);
			pointItem.SetActive(true);
			pointItem.SendMessage("SetDefaultData", GameBattlePointManager.instance.GetWorldBossCharPointData(_battleCharDataList[i].GetChar()._code));
		}

		// Centres the shown badges on the pivot. With 3 shown and a distance of 100, the start is
		// -100 and the badges sit at -100, 0 and 100. Every pooled badge is repositioned, and
		// hidden ones continue the same spacing past the last shown one.
		float startDistance = -_distance * (index - 1) * 0.5f;
		index = 0;

		for (int i = 0, max_i = _pointItemList.Count; i < max_i; ++i)
		{
			tr = _pointItemList[i].transform;
			tr.localPosition = new Vector3(startDistance + _distance * index, 0.0f, 0.0f);

			++index;
		}
	}

	private void StartBattle()
	{
		_objectBackground.SetActive(false);

		InActivePointItem();
		_battleUpdateList.Clear();

		for (int i = 0, max_i = _battleCharDataList.Count; i < max_i; ++i)
		{
			if (_battleCharDataList[i].GetChar() == null)
			{
				continue;
			}

			if (_battleCharDataList[i].GetCharObject() == null)
			{
				continue;
			}

			_battleUpdateList.Add(_battleCharDataList[i]);
		}

		// Orders by ascending sequence sort value and falls back to grid index on ties. The
		// filtered list count is passed, as a byte, to each sort value call.
		_battleUpdateList.Sort(
			delegate( BattleCharData x, BattleCharData y )
			{
				int x_sequence = x.GetSequenceSortValue((byte)_battleUpdateList.Count);
				int y_sequence = y.GetSequenceSortValue((byte)_battleUpdateList.Count);
				if( x_sequence < y_sequence )
				{
					return -1;
				}
				else if( x_sequence == y_sequence )
				{
					return x.GetGridIndex().CompareTo(y.GetGridIndex());
				}
				else
				{
					return 1;
				}
			}
		);

		UpdateCharPointItem();
	}

	private void UpdateCharPointItem()
	{
		GameObject pointItem;
		for (int i = 0, max_i = _battleUpdateList.Count; i < max_i; ++i)
		{
			// Badge i shows the i-th sorted character. Once the pool runs out, the remaining
			// characters get no badge.
			pointItem = GetPointItem(i);
			if( pointItem == null )
			{
				break;
			}

			pointItem.SetActive(true);
			pointItem.SendMessage("SetPlayData", GameBattlePointManager.instance.GetWorldBossCharPointData(_battleUpdateList[i].GetChar()._code));
		}
	}

	private void InActivePointItem()
	{
		for (int i = 0, max_i = _pointItemList.Count; i < max_i; ++i)
		{
			_pointItemList[i].SetActive(false);
		}
	}

	private GameObject GetPointItem(int _arrayIndex)
	{
		if (0 > _arrayIndex || _pointItemList.Count <= _arrayIndex)
		{
			return null;
		}

		return _pointItemList[_arrayIndex];
	}

	/********************************************/
	/*             send message                 */
	/********************************************/
	private void SetCurrentTurn(int _turnCount)
	{
		_currentTurn = _turnCount;
	}

	private void SetTurnChar(BattleCharData _data)
	{
		GameObject pointItem;
		for (int i = 0, max_i = _battleUpdateList.Count; i < max_i; ++i)
		{
			pointItem = GetPointItem(i);
			if (pointItem == null)
			{
				break;
			}

			// Only active badges are messaged, so hidden pool slots keep their old turn state.
			if (pointItem.activeInHierarchy == true)
			{
				// Matching is by reference against the sorted list. Only the acting character's
				// badge also receives the turn number stored by SetCurrentTurn.
				if (_data == _battleUpdateList[i])
				{
					pointItem.SendMessage("SetTurnChar", true);
					pointItem.SendMessage("SetTurnCount", _currentTurn);
				}
				else
				{
					pointItem.SendMessage("SetTurnChar", false);
				}
			}
		}
	}

	private void SetPhase(int _phase)
	{
		GameObject pointItem;
		for (int i = 0, max_i = _battleUpdateList.Count; i < max_i; ++i)
		{
			pointItem = GetPointItem(i);
			if (pointItem == null)
			{
				break;
			}

			if (pointItem.activeInHierarchy == true)
			{
				// Each active badge rechecks its own union state for the given phase.
				pointItem.SendMessage("SetUnionCheck", _phase);
			}
		}
	}
}
