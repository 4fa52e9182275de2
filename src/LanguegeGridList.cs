/*
 * Builds one row per supported locale on Awake, stacked 59 units apart going down, and moves the
 * rows when the scroll offset changes. The row count and the starting offset are sent to other
 * components on this object.
 */
using System.Collections.Generic;
using UnityEngine;

public class LanguegeGridList : MonoBehaviour {

	public GameObject _objectPanel;
	public GameObject _objectContain;
	private int _maxGridItem;
	private float _gridItemWidth = -59f;
	private int _scrollCurrent = 0;
	private List<GameObject> _itemList = new List<GameObject>();

    private void Awake()
    {
        var thisTransform = gameObject.transform;
        var infobasiclist = AppLocaleData.Data.GetSupportLocaleList();

        _maxGridItem = infobasiclist.Count;
		for(int i=0 ; i<_maxGridItem ; ++i)
		{
			GameObject obj = Instantiate(Resources.Load("Prefabs/GameSettingGUI/LanguegeGridItem")) as GameObject;
			var tf = obj.transform;
			tf.parent = thisTransform;
			tf.localScale = Vector3.one;
			tf.localPosition = new Vector3(0, i * _gridItemWidth, 0);
			tf.localRotation = Quaternion.identity;
			obj.SendMessage("SetEventTrigger", _objectContain);
			obj.SendMessage("SetLanguegeItem", (LanguegeType)infobasiclist[i]._languegeType);
			_itemList.Add(obj);
		}
		gameObject.SendMessage("SetGridMax", _maxGridItem);
		_scrollCurrent = 0;
		gameObject.SendMessage("UpdateScroll", _scrollCurrent);
    }

	void OnEnable()
	{
		if(_objectPanel != null)
			_objectPanel.SendMessage("Init");
	}
	
	private void UpdateCurrentScroll(int _scrollNew)
	{ 
		_scrollCurrent = _scrollNew;
		foreach(GameObject item in _itemList)
		{
			// Row k lands at (start + k) * -59, so a start of -2 puts row 0 at y 118 and row 2 at
			// 0; the increment changes only the parameter, and _scrollCurrent keeps the start
			// value.
			item.transform.localPosition = new Vector3(0, _scrollNew++ * _gridItemWidth, 0);
		}
	}
}
