/*
 * Builds the voice rows in Awake from a prefab. Rows are stacked downward by _gridItemWidth, which
 * is -59 per row. Each row gets _objectContain as its trigger and its index cast to VoiceType.
 * With _maxGridItem set to 1, only type 0 is created. The row count and the starting scroll are
 * then reported to handlers on this same object, and the panel is re-initialized each time the
 * list is enabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class VoiceGridList : MonoBehaviour
{
	public GameObject _objectPanel;
	public GameObject _objectContain;
		
	private int _maxGridItem = 0;
	private int _scrollCurrent = 0;
	private float _gridItemWidth = -59.0f;	

	private List<GameObject> _itemList = new List<GameObject>();
	
	
	
	private void Awake()
	{
		Transform _objectTransform = this.gameObject.transform;		
		
		_maxGridItem = 1;
		for(int i = 0; i < _maxGridItem; i++)
		{			
			GameObject _objectItem = Instantiate(Resources.Load("Prefabs/GameSettingGUI/VoiceGridItem")) as GameObject;
			Transform _itemTransform = _objectItem.transform;
			_itemTransform.parent = _objectTransform;
			_itemTransform.localScale = Vector3.one;
			_itemTransform.localPosition = new Vector3(0.0f, (i*_gridItemWidth), 0.0f);
			_itemTransform.localRotation = Quaternion.identity;
			
			_objectItem.SendMessage( "SetEventTrigger", _objectContain );
			_objectItem.SendMessage( "SetVoiceItem", (VoiceType)i);
			_itemList.Add(_objectItem);
		}
		
		_scrollCurrent = 0;		
		base.gameObject.SendMessage( "SetGridMax", _maxGridItem );
		base.gameObject.SendMessage( "UpdateScroll", _scrollCurrent ); 
	}
	
	private void OnEnable()
	{
		if( _objectPanel != null )
		{
			_objectPanel.SendMessage( "Init" );	
		}		
	
	}
	
	
	/// <summary>
	/// Places row k at y = (_scrollNew + k) * -59 through the post-increment. For example, with
	/// _scrollNew 2, row 0 lands at -118 and row 1 at -177.
	/// </summary>
	private void UpdateCurrentScroll( int _scrollNew )
	{
		_scrollCurrent = _scrollNew;		
		foreach( GameObject _item in _itemList )
		{
			_item.transform.localPosition = new Vector3(0.0f, (_scrollNew++*_gridItemWidth), 0.0f);
		}		
	}
}
