/*
 * Hosts the equipment growth effect. On a growth-up request it slides the underlying equipment
 * screen out, creates the effect prefab on first use and hands it the request list. When the
 * effect reports that it closed, the window slides the screen back in, hides itself and sends
 * OnCompleteGrowEffect to its own event trigger. EquipGrowEffectWindowData carries a window type
 * plus either a before-and-after equipment pair or a list of equipment indexes.
 */
using UnityEngine;
using System.Collections.Generic;

/////////////////////////////////////////////////////////////////////////////////////////////////

public class EquipGrowEffectWindowData
{
	private int _growWindowType = 0;					// EquipmentEffectWindowType
	private EquipmentBasic _preveBasic = null;			// 강화 전 장비 데이터
	private EquipmentBasic _resultBasic = null;			// 강화 후 장비 데이터

	private List<uint> _indexList = null;

	public EquipGrowEffectWindowData( int _type, EquipmentBasic _prev, EquipmentBasic _result )
	{
		_growWindowType = _type;
		_preveBasic = _prev;
		_resultBasic = _result;
		_indexList = null;
	}

	/// <summary>
	/// Leaves both equipment fields null; only the index list is set.
	/// </summary>
	public EquipGrowEffectWindowData( int _type, List<uint> _equipIndexList )
	{
		_growWindowType = _type;
		_indexList = _equipIndexList;
	}

	public int GetGrowWindowType()
	{
		return _growWindowType;
	}

	public List<uint> GetIndexList()
	{
		return _indexList;
	}

	public EquipmentBasic GetPrevBasic()
	{
		return _preveBasic;
	}

	public EquipmentBasic GetResultBasic()
	{
		return _resultBasic;
	}
}

/////////////////////////////////////////////////////////////////////////////////////////////////

public class EquipmentGrowEffectWindow : MonoBehaviour
{
	public GameObject _objectEquipGrowWindow;
	public Transform _effectParent;
	public Transform _subEffectParent;

	/// <summary>
	/// Prefab names under Prefabs/Effect, indexed the same way as _objectEffect.
	/// </summary>
	public string[] _effectPrefabsName = new string[ 1 ];

	private GameObject _growEffect = null;

	private GameObject _eventTrigger = null;

	private GameObject[] _objectEffect = new GameObject[ 1 ];

	private void SetEventTrigger( GameObject _object )
	{
		_eventTrigger = _object;
	}

	void OnEnable()
	{
		BackButtonManager.OpenWindow( gameObject );
	}

	void OnDisable()
	{
		// When LoadingManager.IsNotChangeLevel() returns true, the effects and the back button
		// registration are left as they are.
		if( LoadingManager.IsNotChangeLevel() )
		{
			return;
		}

		for( int i = 0; i < 1; ++i )
		{
			if( _objectEffect[ i ] == null )
			{
				continue;
			}
			
			_objectEffect[ i ].SetActive( false );
		}

		BackButtonManager.CloseWindow( gameObject );
	}

	void SetGrowthupEffectWindow( List<EquipGrowRequestData> _growthUpRequestDataList  )
	{
		// 원본화면 슬라이드 아웃!
		_objectEquipGrowWindow.SendMessage( "MoveScreenOut" );

		// 장비 강화 이펙트.
		_growEffect = GetEffectPrefabs( 0 );
		_growEffect.SetActive( true );
		// The trigger must be set before SetEffect so that the effect can report OnCloseGrowEffect
		// back to this window.
		_growEffect.SendMessage( "SetEventTrigger", this.gameObject );
		_growEffect.SendMessage( "SetEffect", _growthUpRequestDataList );
	}

	private GameObject GetEffectPrefabs( int _type )
	{
		// Each prefab is created once, parented under _effectParent and reused afterwards; an
		// empty name returns null instead.
		if( _objectEffect[ _type ] == null )
		{
			if( string.IsNullOrEmpty( _effectPrefabsName[ _type ] ) )
			{
				return null;
			}

			_objectEffect[ _type ] = Instantiate( Resources.Load( "Prefabs/Effect/" + _effectPrefabsName[ _type ], typeof( GameObject ) ) as GameObject, Vector3.zero, Quaternion.identity );
			_objectEffect[ _type ].transform.parent = _effectParent;
			_objectEffect[ _type ].transform.localPosition = Vector3.zero;
			_objectEffect[ _type ].transform.localScale = Vector3.one;
		}

		return _objectEffect[ _type ];
	}

	void OnClose()
	{
		// Forwards the close request only while the effect object is active.
		if( _growEffect.activeSelf )
		{
			_growEffect.SendMessage( "OnClose" );
		}
	}

	void OnCloseGrowEffect()
	{
		_objectEquipGrowWindow.SendMessage( "MoveScreenIn" );
		gameObject.SetActive( false );

		if( _eventTrigger != null )
		{
			_eventTrigger.SendMessage( "OnCompleteGrowEffect" );
		}
	}
}
