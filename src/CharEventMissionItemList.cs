/*
 * Runs a recycling scroll list of mission grid items for the missions returned for term 3. Awake
 * creates six pooled items under this object and hooks the wrap content's item callback. SetList
 * copies the missions into a local list, records the first cleared one and sets the wrap range.
 * OnInitializeItem then fills each recycled item by absolute index, and SetPosition scrolls toward
 * the recorded mission. Items receive this object as their event trigger, so reward clicks arrive
 * in OnGetReward; its server reply notifies the parent and rebuilds the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharEventMissionItemList : MonoBehaviour 
{
	public GameObject _objectPanel = null;
	public GameObject _objectParent = null;

	private UIPanel _uiPanel = null;
	private UIWrapContent _uiWrapContent = null;
	/// <summary>
	/// A value of -1 means no cleared mission was found, and Initialize then scrolls to the top
	/// (index 0).
	/// </summary>
	private int _setPosIndex = -1;
	/// <summary>
	/// Size of the item pool; SetList also uses it as the lower bound for the wrap range.
	/// </summary>
	private int _maxGridItem = 6;
	private List<MissionInvenBasic> _missionInvenBasicList = new List<MissionInvenBasic>();

	private void Awake()
	{
		_uiWrapContent = gameObject.GetComponent<UIWrapContent>();
		_uiWrapContent.onInitializeItem = OnInitializeItem;

		Transform tr = transform;
		for(int i = 0; i < _maxGridItem; ++i)
		{
			GameObject objectItem = Instantiate(Resources.Load("Prefabs/Festival/CharEventMissionGridItem", typeof(GameObject))as GameObject, Vector3.zero, Quaternion.identity)as GameObject;
			Transform _transformItem = objectItem.transform;
			_transformItem.parent = tr;
			_transformItem.localScale = Vector3.one;
			_transformItem.localPosition = Vector3.zero;
		}
	}


	void Initialize()
	{
		if(_uiWrapContent != null)
		{
			gameObject.SendMessage("ResetChildPositions");

			if(_objectPanel != null)
			{
				_objectPanel.SendMessage("Init");
			}

			SetList();
			SetPosition(_setPosIndex != -1? _setPosIndex : 0);
		}
	}



	void OnInitializeItem(GameObject _objectGridItem, int _wrapIndex, int _realIndex)
	{
		if(!gameObject.activeInHierarchy)
		{
			return;
		}

		int count = _missionInvenBasicList.Count;
		// Wrap indices run from a negative minIndex up to 0, so the absolute value is the list
		// position: real index -3 shows mission 3.
		int index = Mathf.Abs(_realIndex);

		if(index < count)
		{
			_objectGridItem.SetActive(true);
			_objectGridItem.SendMessage("SetEventTrigger", gameObject);
			_objectGridItem.SendMessage("SetData", _missionInvenBasicList[index]);
		}
		else
		{
			_objectGridItem.SetActive(false);
		}
	}



	void SetPosition(int _index)
	{
		if(_objectPanel)
		{
			if(_uiPanel == null)
			{
				_uiPanel = GameUtil.GetSafeComponent<UIPanel>(_objectPanel);
			}

			_objectPanel.SendMessage("Init");

			// Scrolls only when the list has more than five missions. With itemSize 100, 10
			// missions and index 8: height 500, total 1000, and min(500, 800) gives 500, so the
			// panel stops at the last full page instead of running past the end.
			if(_missionInvenBasicList.Count > _maxGridItem - 1)
			{
				float height = (_maxGridItem - 1) * _uiWrapContent.itemSize;
				float potal = _missionInvenBasicList.Count * _uiWrapContent.itemSize;
				_objectPanel.SendMessage("SetMovePanel", Mathf.Min(potal - height, _index * _uiWrapContent.itemSize));
				_uiWrapContent.UpdateAllItem();
			}
		}
	}



	void SetList()
	{
		List<MissionInvenBasic> missionInvenBasicList = MissionManager.GetMissionInvenBasicListByTerm(3);

		_missionInvenBasicList.Clear();
		_setPosIndex = -1;

		if(missionInvenBasicList != null)
		{
			for(int i = 0; i < missionInvenBasicList.Count; ++i)
			{
				_missionInvenBasicList.Add(missionInvenBasicList[i]);

				// Only the first cleared mission is kept as the scroll target.
				if(_setPosIndex == -1 && missionInvenBasicList[i].GetMissionInvenState() == MissionInvenState.MIS_CLEAR)
				{
					_setPosIndex = i;
				}
			}
		}

		// The range covers at least the whole pool: 3 missions still give -5, and OnInitializeItem
		// hides the items past the list.
		_uiWrapContent.minIndex = -(Mathf.Max(_maxGridItem, _missionInvenBasicList.Count) - 1);
		_uiWrapContent.maxIndex = 0;
		_uiWrapContent.UpdateAllItem();
	}

	void OnGetReward(MissionInvenBasic _missionInvenBasic)
	{
		// Index 0 or a mission still waiting to be inserted sends no request.
		if(_missionInvenBasic.GetMissionInvenIndex() == 0 || _missionInvenBasic.IsInsertWaitBasic())
		{
			GameUtil.Log("OnRewardItem None Index");
			return;
		}

		WebServerModule.instance.Request(
			new MissionRewardRequest(_missionInvenBasic.GetMissionInvenIndex(), null, OnCompleteRewardRequest));

		// The mission is marked as rewarded as soon as the request is queued, without waiting for
		// the reply.
		_missionInvenBasic.ReceiveReward();
	}

	void OnCompleteRewardRequest()
	{
		if(_objectParent != null)
		{
			_objectParent.SendMessage("OnGetMissionRewardComplete");
		}

		// Rebuilds the list so the rewarded mission's new state and the scroll target are
		// refreshed.
		SetList();
	}

	void OnQuickMove(MissionDataBasic _missionDataBasic)
	{
		if(_objectParent != null)
		{
			_objectParent.SendMessage("OnQuickMove", _missionDataBasic);
		}
	}
}
