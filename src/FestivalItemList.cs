/*
 * Runs a recycling scroll list of festival entries for one window open type and keeps one entry
 * selected. Awake creates eight pooled items that know this object as their owner.
 * SetExtendWindowOpenData calls Initialize, which loads the display list, sets the wrap range and
 * toggles the scroll arrows. It then selects either the entry it was given or a default one: the
 * first new entry, else the first with a reward, else the first. Selecting an entry sends
 * OpenWindow to the parent, and SetPosition scrolls the panel and lays out the pooled items one
 * frame later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FestivalItemList : MonoBehaviour 
{
	public GameObject _objectPanel = null;
	public GameObject _objectParent = null;
	public GameObject[] _objectScrollArrow = null;

	private UIPanel _uiPanel = null;
	private UIWrapContent _uiWrapContent = null;
	private List<FestivalDataBasic> _festivalData = null;
	private FestivalDataBasic _currentBasic = null;
	/// <summary>
	/// Pool size; the list scrolls to a position only when it has more entries than this.
	/// </summary>
	private int _maxGridItem = 8;

	List<GameObject> _itemList = new List<GameObject>();

	void Awake()
	{
		_uiWrapContent = gameObject.GetComponent<UIWrapContent>();
		_uiWrapContent.onInitializeItem = OnInitializeItem;

		Transform tr = transform;
		for(int i = 0; i < _maxGridItem; ++i)
		{
			GameObject objectItem = Instantiate(Resources.Load("Prefabs/Festival/FestivalListGridItem", typeof(GameObject))as GameObject, Vector3.zero, Quaternion.identity)as GameObject;
			Transform _transformItem = objectItem.transform;
			_transformItem.parent = tr;
			_transformItem.localScale = Vector3.one;
			_transformItem.localPosition = Vector3.zero;
			objectItem.SendMessage("SetOwner", gameObject);
			_itemList.Add(objectItem);
		}
	}

	void OnDisable()
	{
		// Clears the selection so that the next opening sends OpenWindow again, even for the same
		// entry.
		_currentBasic = null;
		SetScrollArrowDisable(false);
	}

	void SetScrollArrowDisable(bool _active)
	{
		for (int i = 0, j = _objectScrollArrow.Length; i < j; ++i)
		{
			if(_objectScrollArrow[i] != null)
			{
				_objectScrollArrow[i].SetActive(_active);

				if(_active)
				{
					_objectScrollArrow[i].SendMessage("SetAutoCloseParent", _objectPanel);
				}
			}
		}
	}

	void SetExtendWindowOpenData(ExtendFestivalWindowOpenData _data)
	{
		Initialize(_data._type);

		if(_data._basic == null)
		{
			SetDefaultItem();
		}
		else
		{
			SetPosition(_data._basic);
		}
	}
	
	void Initialize( FestivalWindowOpenType _type)
	{
		_festivalData = FestivalData.GetDisplayList(_type);

		if(_uiWrapContent != null && _festivalData != null)
		{
			// The scroll arrows are shown only when the list has at least as many entries as the
			// pool.
			if(_festivalData.Count < _maxGridItem)
			{
				SetScrollArrowDisable(false);
			}
			else
			{
				SetScrollArrowDisable(true);
			}

			// Twelve entries give a wrap range of -11 to 0.
			_uiWrapContent.minIndex = -(_festivalData.Count - 1);
			_uiWrapContent.maxIndex = 0;
			gameObject.SendMessage("ResetChildPositions");

			if(_objectPanel != null)
			{
				_objectPanel.SendMessage("Init");
			}
		}
	}
	

	void SetDefaultItem()
	{
		if(_festivalData != null && _festivalData.Count > 0)
		{
			// Defaults in priority order: an entry marked new, then an entry with a reward, then
			// the first entry.
			for (int i = 0; i < _festivalData.Count; ++i)
			{
				if(FestivalManager.Instance.IsNewCheck((FestivalPackageType)_festivalData[i]._popupType))
				{
					SetPosition(_festivalData[i]);

					return;
				}
			}

			for (int i = 0; i < _festivalData.Count; ++i)
			{
				if(FestivalManager.Instance.IsGetReward((FestivalPackageType)_festivalData[i]._popupType, _festivalData[i])){
					SetPosition(_festivalData[i]);
					return;
				}
			}
			
			OnSelectItem(_festivalData[0]);
		}
	}
	
	void SetPosition(FestivalDataBasic _basic)
	{
		OnSelectItem(_basic);

		int position = 0;

		for (int i = 0; i < _festivalData.Count; ++i)
		{
			if(_festivalData[i] == _basic)
			{
				position = i;
				break;
			}
		}

		int gridCount = _festivalData.Count;

		if(gridCount > _maxGridItem)
		{
			// Clamps the start row so the last page stays filled: with 12 entries, 8 items and
			// position 10, the start row is min(10, 5) = 5.
			StartPosition( Mathf.Min(position, gridCount - (_maxGridItem - 1)));
		}
	}


	void StartPosition(int _position)
	{
		gameObject.SendMessage("ResetChildPositions");

		if(_objectPanel)
		{
			if(_uiPanel == null)
			{
				_uiPanel = GameUtil.GetSafeComponent<UIPanel>(_objectPanel);
			}
			float height;
			Vector2 veiwsize = _uiPanel.GetViewSize();
			height = veiwsize.y;
			float potal = _festivalData.Count * _uiWrapContent.itemSize;
			// The largest scroll offset is the content height minus the visible height.
			float pos = (potal - height);
			float destPos = _position * _uiWrapContent.itemSize;
			float targetPos = Mathf.Min(pos, destPos);
			
			_objectPanel.SendMessage("Init");
			_objectPanel.SendMessage("SetMovePanel", targetPos);

			// When clamped to the end, the child layout is shifted up by the pool height minus the
			// view height. With itemSize 100, view height 700 and 12 entries, 500 becomes 500 -
			// (800 - 700) = 400.
			if(targetPos == pos)
			{
				targetPos -= (_maxGridItem * _uiWrapContent.itemSize - height);
			}
			
			targetPos = Mathf.Abs(targetPos);

			StartCoroutine("RepositionChildItem", targetPos);
		}
	}
	
	IEnumerator RepositionChildItem(float _pos)
	{
		// Waits one frame after the panel move before laying out the children.
		yield return null;

		for (int i = 0, j = _itemList.Count; i < j; ++i)
		{
			Transform tr = _itemList[i].transform;
			// Items are stacked downward from the computed offset, one itemSize apart.
			tr.localPosition = new Vector3(0.0f, -(_pos + (i * _uiWrapContent.itemSize)) , 0.0f);
		}

		_uiWrapContent.UpdateAllItem();
	}
	
	void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
	{
		if(_festivalData == null)
		{
			return;
		}

		if(!gameObject.activeInHierarchy)
		{
			return;
		}

		int i = Mathf.Abs(_realIndex);
		int j = _festivalData.Count;

		if(i < j)
		{
			FestivalDataBasic _basic = _festivalData[i];
			_objectGrid.SetActive(true);
			_objectGrid.SendMessage("CreateFestivalDataBasic", _basic);

			if(_currentBasic != null)
			{
				// Every filled row gets the selected index so it can mark whether it is the
				// selection.
				_objectGrid.SendMessage("OnSelectItem", _currentBasic._index);
			}
		}
		else
		{
			_objectGrid.SetActive(false);
		}
	}

	void OnSelectItem(FestivalDataBasic _basic)
	{
		// Selecting the current entry again does nothing, so no second OpenWindow is sent.
		if(_currentBasic != _basic)
		{
			_currentBasic = _basic;

			if(_objectParent != null)
			{
				_objectParent.SendMessage("OpenWindow", _currentBasic);
			}

			_uiWrapContent.UpdateAllItem();
		}
	}

}
