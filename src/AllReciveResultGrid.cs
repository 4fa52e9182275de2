/*
 * Lists received goods in a recycled wrap-content grid. Awake builds a fixed pool of hidden items
 * and hooks the wrap callback. SetAllReciveResultGrid sets the index range and scrolls to the
 * start. OnInitializeItem then fills each recycled item with the entry for its index.
 */
using System.Collections.Generic;
using UnityEngine;
public class AllReciveResultGrid : MonoBehaviour
{
	public GameObject _objectPanel;

	private UIWrapContent _uiWrapContent;
	private int _maxGridItem = 9;
	private List<RandomGoodsBasic> _randomBoodsBasicList = new List<RandomGoodsBasic>();
	private void Awake()
	{
		_uiWrapContent = base.gameObject.GetComponent<UIWrapContent>();
		_uiWrapContent.onInitializeItem = OnInitializeItem;
		Transform gridParent = base.gameObject.transform;
		for (int i = 0; i < _maxGridItem; i++)
		{
			GameObject objectGridItem = Object.Instantiate((GameObject)Resources.Load("Prefabs/AllReciveResult/AllReciveResultGridItem", typeof(GameObject)), Vector3.zero, Quaternion.identity);
			Transform gridItemTransform = objectGridItem.transform;
			gridItemTransform.parent = gridParent;
			gridItemTransform.localScale = Vector3.one;
			gridItemTransform.localPosition = Vector3.zero;
			objectGridItem.SetActive(false);
		}
	}
	private void SetAllReciveResultGrid(List<RandomGoodsBasic> _list)
	{
		_randomBoodsBasicList = _list;
		// Indices run from 0 down to -(Count-1). With 5 entries minIndex is -4, and
		// OnInitializeItem maps realIndex -3 back to entry 3 through Mathf.Abs.
		_uiWrapContent.minIndex = -(_randomBoodsBasicList.Count - 1);
		_uiWrapContent.maxIndex = 0;
		StartPosition(0);
	}
	private void StartPosition(int _position)
	{
		base.gameObject.SendMessage("ResetChildPositions");
		if ((bool)_objectPanel)
		{
			_objectPanel.SendMessage("Init");
			// The offset is _position times itemSize, so position 0 scrolls back to the start.
			_objectPanel.SendMessage("SetMovePanel", (float)(_position * _uiWrapContent.itemSize));
		}
	}
	private void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
	{
		if (!base.gameObject.activeInHierarchy)
		{
			return;
		}
		int listIndex = Mathf.Abs(_realIndex);
		if (listIndex < _randomBoodsBasicList.Count)
		{
			_objectGrid.SetActive(true);
			_objectGrid.SendMessage("SetReciveResultItem", _randomBoodsBasicList[listIndex]);
		}
		else
		{
			_objectGrid.SetActive(false);
		}
	}
}
