/*
 * Runs a recycled scroll list of point-reward rows. Awake creates a fixed pool of seven rows under
 * a UIWrapContent, and OnInitializeItem gives each visible row the entry that matches its real
 * index. Initialize loads the boss's reward list and scrolls to a position based on the list size
 * minus the claim count. UpdateReposition repeats that scroll after a claim. Claim clicks from
 * rows reach the owner window, set by SetOwnerWindow, through OnClickRecive.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WorldBossPointRefreshGridList : MonoBehaviour 
{
	public GameObject _objectPanel;

	private UIPanel _uiPanel = null;
	private UIWrapContent _uiWrapContent;

	private GameObject _objectOwnerWindow;

	private List<GameObject> _itemList = new List<GameObject>();
	private List<WorldBossPointRefreshBasic> _itemSortList;

	/// <summary>
	/// Pool size; StartPosition also uses half of it to place the target row partway down the view.
	/// </summary>
	private int _maxGridItem = 7;
	private int _targetCount;

	private void Awake()
	{
		_uiWrapContent = GameUtil.GetSafeComponent<UIWrapContent>(this.gameObject);
		// Registered before the rows are created, so every row the wrap content places is filled
		// through OnInitializeItem.
		_uiWrapContent.onInitializeItem = OnInitializeItem;

		Transform _parentTrans = base.transform;

		for(int i = 0; i < _maxGridItem; ++i)
		{
			GameObject _itemObject = Instantiate( Resources.Load("Prefabs/WorldBoss/WorldBossPointRefreshGridItem", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity ) as GameObject;
					
			Transform _itemTransform = _itemObject.transform;
			_itemTransform.parent = _parentTrans;
			_itemTransform.localScale = Vector3.one;
			_itemTransform.localPosition = Vector3.zero;

			// Rows send OnClickRecive back to this object.
			_itemObject.SendMessage("SetEventTrigger", this.gameObject);
		
			_itemList.Add(_itemObject);
		}

		// Initialize first runs here; the window calls it again on each enable.
		Initialize(WorldBossManager.BossInfo.BossCode);
	}

	private void SetOwnerWindow(GameObject _objectOwner)
	{	
		_objectOwnerWindow = _objectOwner;
	}

	private void Initialize(int _bossCode)
	{
		_itemSortList = WorldBossData.GetWorldBossPointRefreshBasicList(_bossCode);

		if(_itemSortList == null)
		{
			return;
		}

		if(_uiWrapContent != null)
		{
			// Real indexes run from -(Count-1) to 0, and OnInitializeItem uses their absolute
			// value. Example: 10 entries give a minIndex of -9.
			_uiWrapContent.minIndex = -( _itemSortList.Count - 1 );
			_uiWrapContent.maxIndex = 0;

			_targetCount = _itemSortList.Count - WorldBossManager.UserInfo.PointRewardCount;

			StartPosition(_targetCount - 1);
		}
	}

	private void StartPosition(int _position)
	{
		this.gameObject.SendMessage("ResetChildPositions");

		if (_objectPanel)
		{
			if (_uiPanel == null)
			{
				_uiPanel = GameUtil.GetSafeComponent< UIPanel >(_objectPanel);
			}
			float panelSize;
		
			panelSize = _uiPanel.GetViewSize().y - (_uiPanel.clipSoftness.y * 2);
		
			float allItemSize = _itemSortList.Count * _uiWrapContent.itemSize;
			float maxPanelPosition = allItemSize - panelSize;
			
			// The offset puts the target row about three rows below the top, because 7 times 0.5
			// truncates to 3. It is clamped at 0 and at the content height minus the view height.
			// Example: target 10 with item size 100 gives (10-3)*100 = 700, unless
			// maxPanelPosition is smaller.
			float curPosition = (((Mathf.Max(0, _position - (int)((float)_maxGridItem * 0.5f)))) * _uiWrapContent.itemSize);
			float controllPosition = Mathf.Min(maxPanelPosition, curPosition);
		
			_objectPanel.SendMessage("Init");
			_objectPanel.SendMessage("SetMovePanel", controllPosition);
		
			// At the clamp limit, the row layout offset is reduced by how far the pool's total
			// height exceeds the view height; Abs then makes it positive for RepositionChildItem.
			if(controllPosition == maxPanelPosition)
			{
				controllPosition = controllPosition - ( ( _maxGridItem * _uiWrapContent.itemSize ) - panelSize);
			}
		
			controllPosition = Mathf.Abs( controllPosition );
		
			StartCoroutine("RepositionChildItem", controllPosition) ;
		}
	}

	/// <summary>
	/// After one frame, stacks the pool rows downward from -_pos at item-size spacing, then calls
	/// UpdateAllItem on the wrap content.
	/// </summary>
	private IEnumerator RepositionChildItem(float _pos)
	{
		// Waits one frame, so the layout runs after the ResetChildPositions and panel messages
		// sent just before.
		yield return null;
				
		for(int i = 0, max = _itemList.Count; i < max; ++i)
		{
			Transform _item = _itemList[i].transform;
			
			_item.localPosition = new Vector3(0, -(_pos + (i * _uiWrapContent.itemSize)), 0);
		}
		
		_uiWrapContent.UpdateAllItem();
	}

	/// <summary>
	/// Same scroll computation as StartPosition, with the target taken from the current claim
	/// count; the window calls this after a claim request completes.
	/// </summary>
	private void UpdateReposition()
	{
		int _position = _itemSortList.Count - WorldBossManager.UserInfo.PointRewardCount - 1;

		if (_objectPanel)
		{
			if (_uiPanel == null)
			{
				_uiPanel = GameUtil.GetSafeComponent< UIPanel >(_objectPanel);
			}
			float panelSize;
		
			panelSize = _uiPanel.GetViewSize().y - (_uiPanel.clipSoftness.y * 2);
			
			float allItemSize = _itemSortList.Count * _uiWrapContent.itemSize;
			float maxPanelPosition = allItemSize - panelSize;
			
			float curPosition = (((Mathf.Max(0, _position - (int)((float)_maxGridItem * 0.5f)))) * _uiWrapContent.itemSize);
			float controllPosition = Mathf.Min(maxPanelPosition, curPosition);
			
			_objectPanel.SendMessage("Init");
			_objectPanel.SendMessage("SetMovePanel", controllPosition);
			
			if(controllPosition == maxPanelPosition)
			{
				controllPosition = controllPosition - ( ( _maxGridItem * _uiWrapContent.itemSize ) - panelSize);
			}
			
			controllPosition = Mathf.Abs( controllPosition );
			
			StartCoroutine("RepositionChildItem", controllPosition) ;
		}
	}
	
	private void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
	{
		if(this.gameObject.activeInHierarchy == false)
		{
			return;
		}
		
		// Real indexes are zero or negative, so the absolute value is the list position; rows past
		// the end are hidden.
		int _position = Mathf.Abs(_realIndex);
		
		if(_position < _itemSortList.Count)
		{	
			_objectGrid.SetActive(true);
			_objectGrid.SendMessage("SetData", _itemSortList[ _position ]);
		}
		else
		{
			_objectGrid.SetActive(false);
		}
	}

	private void OnClickRecive(WorldBossPointRefreshBasic _basic)
	{
		// The row's data is passed on only while the owner window is active.
		if(_objectOwnerWindow != null && _objectOwnerWindow.activeInHierarchy == true)
		{
			_objectOwnerWindow.SendMessage("OnReciveSelectReward", _basic);
		}
	}
}
