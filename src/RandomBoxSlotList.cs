/*
 * Builds a fixed grid of result slots and relays between them and the use window. Slots are filled
 * in order after InitSlotItems resets the insert index, selection highlights one slot, and chosen
 * items are forwarded to _objectRandomBoxUseWindow.
 */
using UnityEngine;
using System.Collections.Generic;

public class RandomBoxSlotList : MonoBehaviour
{
	public Transform	_objectSlotParent							= null;
	public GameObject	_objectRandomBoxUseWindow					= null;

	List<GameObject>	_objectSlotList								= new List<GameObject>();
	
	int					_insertIndex								= 0;
	
	int					_maxGridItem								= 10;
	
	float				_gridItemWidth								= 83.0f;
	float				_gridItemHeight								= -89.0f;
	
	
	void Awake( )
	{
		for( int count = 0 ; count < _maxGridItem ; ++count )
		{
			GameObject clone				= Instantiate( Resources.Load( "Prefabs/RandomBoxUseGUI/RandomBoxResultSlotItem" , typeof(GameObject) ) as GameObject , Vector3.zero , Quaternion.identity ) as GameObject;
			
			clone.gameObject.transform.parent			= _objectSlotParent;
			clone.gameObject.transform.localScale			= new Vector3( 0.9f , 0.9f , 1.0f );
			// Two columns: count 5 gives x = 1 * 83 and y = 2 * -89 = -178, so ten slots fill five
			// rows downward.
			clone.gameObject.transform.localPosition		= new Vector3( ( count % 2 ) * _gridItemWidth , ( count / 2 ) * _gridItemHeight , 0.0f );
			
			// Each slot gets this object as its trigger so it can call SelectItemIndex and
			// SelectItem back here.
			clone.SendMessage( "SetEventTrigger" , gameObject );
			
			_objectSlotList.Add( clone );
		}
	}
	
	void InitSlotItems( )
	{
		_insertIndex						= 0;
		
		for( int count = 0; count < _objectSlotList.Count; ++count )
		{
			_objectSlotList[ count ].SendMessage( "InitSlotItem" );
		}
	}
	
	void SetRandomBoxSlotItem( RandomGoodsBasic _goodsBasic )
	{
		// At most _maxGridItem calls may follow InitSlotItems; an eleventh would index past the
		// ten slots.
		_objectSlotList[ _insertIndex ].SendMessage( "SetIndex" , _insertIndex );
		_objectSlotList[ _insertIndex ].SendMessage( "SetSlotItem" , _goodsBasic );
		++_insertIndex;
	}
	
	void SelectItemIndex( int _index )
	{
		for( int count = 0 ; count < _objectSlotList.Count ; ++count )
		{
			if( count == _index )
			{
				_objectSlotList[ count ].SendMessage( "SelectIcon" );
			}
			else
			{
				_objectSlotList[ count ].SendMessage( "UnSelectIcon" );
			}
		}
	}
	
	void SelectItem( RandomGoodsBasic _goodsBasic )
	{
		_objectRandomBoxUseWindow.SendMessage( "SelectItem" , _goodsBasic );
	}
}
