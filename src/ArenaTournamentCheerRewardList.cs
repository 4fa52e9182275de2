/*
 * Shows the cheer reward tiers in a vertical wrapping list that reuses pooled grid items.
 * Initialize reads the tier count and sets the wrap range. StartPosition then works out a scroll
 * offset and starts a coroutine one frame later. That coroutine lays out the items and calls
 * UpdateAllItem, which drives OnInitializeItem to bind each visible item to a tier.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class ArenaTournamentCheerRewardList : MonoBehaviour
{
	public GameObject	_objectPanel;
	
	/// <summary>
	/// Only this many item objects exist, and they are recycled as the list scrolls.
	/// </summary>
	private const int MAX_GRID_ITEM = 6;	//최대 그리드 아이템 개수
	private int	_maxRewardCount;			//최대 보상 갯수
	private UIPanel	_uiPanel;
	private UIWrapContent	_uiWrapContent;
	private ArenaTournamentCheerBasicList _arenaTournamentCheerBasicList;
	private List<GameObject>	_itemList = new List<GameObject>();	//그리드 리스트
	
//========================= Start =========================//	
	private void Awake()
	{
		_uiWrapContent = GameUtil.GetSafeComponent<UIWrapContent>(gameObject);
		_uiWrapContent.onInitializeItem = OnInitializeItem;
		Transform baseTransform = transform;
		for(int i = 0 ; i < MAX_GRID_ITEM; ++i)
		{
			GameObject gridObject = Instantiate(Resources.Load("Prefabs/ArenaGUI/ArenaTournamentCheerRewardGridItem", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
			Transform gridTransform = gridObject.transform;
			gridTransform.parent = baseTransform;
			gridTransform.localScale = Vector3.one;
			gridTransform.localPosition = Vector3.zero;
			gridObject.SetActive(false);
			_itemList.Add(gridObject);
		}
	}

	private void Initialize()
	{
		_arenaTournamentCheerBasicList = ArenaTournamentData.GetArenaTournamentCheerBasicList();
		if(_arenaTournamentCheerBasicList == null)
			return;
		_maxRewardCount = _arenaTournamentCheerBasicList._itemList.Count;
		if(_uiWrapContent!=null)
		{
			// Real indices run from -count to 0, so the list grows downward, and OnInitializeItem
			// maps them back to tiers.
			_uiWrapContent.minIndex = -_maxRewardCount;
			_uiWrapContent.maxIndex = 0;
			StartPosition(0);
		}
	}
	
	private void StartPosition(int _position)
	{
		gameObject.SendMessage("ResetChildPositions");
		if(_objectPanel != null)
		{
			if(_uiPanel == null)
				_uiPanel = GameUtil.GetSafeComponent<UIPanel>(_objectPanel);
			float panelEnd;
			panelEnd = _uiPanel.GetViewSize().y;
			float gridEnd = _maxRewardCount  *_uiWrapContent.itemSize - 10;
			float sub = gridEnd - panelEnd;
			// This keeps the target row about three rows below the top: with itemSize 100,
			// position 5 gives (5-3)*100 = 200, and positions 0 to 3 give 0.
			float pos = Mathf.Max(0, _position - (int)(MAX_GRID_ITEM * 0.5f)) * _uiWrapContent.itemSize;
			pos = Mathf.Min(sub, pos);
			
			_objectPanel.SendMessage("Init");
			// An offset clamped to the end is shifted by the pool height minus the view height.
			// For example, 4 tiers, itemSize 100 and view 500 give sub = 390-500 = -110, so pos =
			// -110, then -110-(600-500) = -210, and abs gives 210.
			if(pos == sub)
			{
				pos -= (MAX_GRID_ITEM  * _uiWrapContent.itemSize - panelEnd);
			}
			pos = Mathf.Abs(pos);
			StartCoroutine("RepositionChildItem", pos);
		}
	}

	private IEnumerator RepositionChildItem(float _pos)
	{
		// This waits one frame so the layout runs after the reset and the panel Init sent above.
		yield return null;
		for(int i = 0, max = _itemList.Count ; i < max; ++i)
		{
			Transform childTransform = _itemList[i].transform;
			childTransform.localPosition = new Vector3(0f, -( _pos + ( i * _uiWrapContent.itemSize) ) , 0f);
		}
		_uiWrapContent.UpdateAllItem();
	}

	private void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
	{
		if(gameObject.activeInHierarchy == false)
			return;
		int currentIndex = Mathf.Abs(_realIndex);
		if(currentIndex < _maxRewardCount)
		{
			_objectGrid.SetActive(true);
			// Row 0 shows the largest right count: with 5 tiers, realIndex 0 maps to 5 and -4 maps
			// to 1, while -5 (abs 5) is hidden.
			_objectGrid.SendMessage("SetData", _arenaTournamentCheerBasicList.GetCheerBasicByRightCount(_maxRewardCount - currentIndex));
		}
		else
		{
			_objectGrid.SetActive(false);
		}
	}
}
