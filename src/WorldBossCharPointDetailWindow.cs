/*
 * Shows a vertical list of point detail rows, one per battle character, plus a combined total and
 * a description for the current world boss. Awake pools one row per selectable character slot.
 * Each OnEnable hides the pool, rebuilds the filtered and sorted character list, and fills the
 * rows in that order, so the list is refreshed every time the window opens. Rows receive SetData
 * by message, and during the battle-ready state they also receive SetBattleReadyPlayPoint.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorldBossCharPointDetailWindow : MonoBehaviour 
{
	public GameObject _objectDescText;
	public GameObject _objectTotalPoint;

	public Transform _transformItemParent;
	public float _itemDistance;

	private WorldBossBasic _worldBossBasic;

	private List<GameObject> _pointItemList = new List<GameObject>();
	private List<BattleCharData> _displayCharDataList = new List<BattleCharData>();

	private void Awake()
	{
		_worldBossBasic = BattlePlayManager.GetWorldBossBasic();
		// The pool is sized by the boss's character selection limit, so characters beyond that
		// count get no row.
		for (int i = 0, max_i = _worldBossBasic._charSelectLimit; i < max_i; ++i)
		{
			GameObject pointItem = Instantiate(Resources.Load("Prefabs/WorldBoss/WorldBossCharPointDetailItem", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
			if (pointItem == null)
			{
				GameUtil.LogWarning("WorldBossCharPointContain - GetPointItem is null");
				return;
			}

			pointItem.SetActive(false);

			Transform tr = pointItem.transform;
			tr.parent = _transformItemParent;
			tr.localScale = Vector3.one;
			tr.localPosition = Vector3.zero;
			tr.localEulerAngles = Vector3.zero;

			_pointItemList.Add(pointItem);
		}	
	}

	void OnEnable()
	{
		InActivePointItem();

		_displayCharDataList.Clear();
		List<BattleCharData> ownerCharBattleList = BattlePlayManager.GetOwnerBattleCharList();
		for (int i = 0, max_i = ownerCharBattleList.Count; i < max_i; ++i)
		{
			if (ownerCharBattleList[i].GetChar() == null)
			{
				continue;
			}

			if( ownerCharBattleList[i].GetCharObject() == null )
			{
				continue;
			}

			_displayCharDataList.Add(ownerCharBattleList[i]);
		}

		// Uses the same comparator as the badge row: ascending sequence sort value, then grid
		// index for ties.
		_displayCharDataList.Sort(
			delegate(BattleCharData x, BattleCharData y)
			{
				int x_sequence = x.GetSequenceSortValue((byte)_displayCharDataList.Count);
				int y_sequence = y.GetSequenceSortValue((byte)_displayCharDataList.Count);
				if (x_sequence < y_sequence)
				{
					return -1;
				}
				else if (x_sequence == y_sequence)
				{
					return x.GetGridIndex().CompareTo(y.GetGridIndex());
				}
				else
				{
					return 1;
				}
			}
		);

		Transform detailItemTransform = null;
		GameObject detailItem = null;

		bool isBattleReady = (BattlePlayManager.GetBattlePlayStateType() == BattlePlayStateType.BPST_BATTLE_READY) ? true : false;

		for (int i = 0, max_i = _displayCharDataList.Count; i < max_i; ++i)
		{
			detailItem = GetPointItem(i);

			if (detailItem == null)
			{
				break;
			}

			detailItemTransform = detailItem.transform;
			// Rows stack downward from the parent. With an _itemDistance of 80, rows 0, 1 and 2
			// sit at y 0, -80 and -160.
			detailItemTransform.localPosition = new Vector3(0.0f, -_itemDistance * i, 0.0f);
			detailItem.SetActive(true);
			detailItem.SendMessage("SetData", GameBattlePointManager.instance.GetWorldBossCharPointData(_displayCharDataList[i].GetChar()._code));

			if (isBattleReady == true)
			{
				// This is sent after SetData, so the dash overwrites the play point just written.
				detailItem.SendMessage("SetBattleReadyPlayPoint");
			}
		}

		SetTotalPoint();
		SetDescText();
	}

	private void SetTotalPoint()
	{
		// The header total is the manager's default points plus play points, not a sum of the rows
		// listed above.
		int baseTotalPoint = WorldBossManager.DefaultPoint + WorldBossManager.PlayPoint;
		_objectTotalPoint.SendMessage("SetText", baseTotalPoint.ToString());
	}

	private void SetDescText()
	{
		WorldBossBasic worldBossBasic = BattlePlayManager.GetWorldBossBasic();
		if (worldBossBasic == null)
		{
			return;
		}

		WorldBossTypeBasic worldBossType = WorldBossData.GetWorldBossTypeBasic(worldBossBasic._bossType);
		if (worldBossType == null)
		{
			return;
		}

		_objectDescText.SendMessage("SetText", worldBossType._pointWindowDescText);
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
}
