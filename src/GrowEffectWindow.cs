/*
 * Hosts the grow result effects. Each Set...EffectWindow method slides the calling grow or
 * combination window off screen, fetches an effect object by slot, and sends it the result data.
 * Effect objects are created lazily, cached per slot and told to report back here. An effect's
 * close therefore ends in OnCloseGrowEffect, which slides the window back in, hides this host and
 * sends OnCompleteGrowEffect to its own trigger.
 */
using UnityEngine;
using System.Collections.Generic;

public class GrowEffectWindow : MonoBehaviour 
{
	public GameObject 	_objectCombinationWindow;
	public GameObject 	_objectGrowWindow;
	public Transform 	_effectParent;
	public Transform 	_subEffectParent;

	private GameObject _growEffect;
	private GameObject _eventTrigger;

	private GrowEffectWindowData	_data;

	/// <summary>
	/// Prefab names under Prefabs/Effect, one per slot. Slots 0 to 6 are indexed by the types
	/// passed to GetEffectPrefabs below.
	/// </summary>
	public string[]	_effectPrefabsName = new string[7];
	private GameObject[] _objectEffect = new GameObject[7];

	private void SetEventTrigger( GameObject _object )
	{
		_eventTrigger	= _object;
	}

	private void OnEnable()
	{
		BackButtonManager.OpenWindow( gameObject );
	}

	private void OnDisable()
	{
		// When IsNotChangeLevel() returns true this returns early, leaving cached effects active
		// and the window still registered with BackButtonManager.
		if ( LoadingManager.IsNotChangeLevel() == true )
			return;

		for (int i = 0; i < 7; ++i) {
			if( _objectEffect[ i ] == null )
				continue;

			_objectEffect[ i ].SetActive( false );
		}

		BackButtonManager.CloseWindow( gameObject );	
	}

	private void SetGrowEffectWindow( GrowEffectWindowData _windowData )
	{
		_data = _windowData;

		// Type 4 came from the combination window; every other type returns to the grow window.
		if( _data.GetGrowWindowType() == 4 ){
			_objectCombinationWindow.SendMessage ("MoveScreenOut");
		} else {
			_objectGrowWindow.SendMessage ("MoveScreenOut");
		}
		

		_growEffect = GetEffectPrefabs( _data.GetGrowWindowType() );
		_growEffect.SetActive( true );
		_growEffect.SendMessage( "SetEffect", _data );
	}

	private void SetGrowLevelupEffectWindow( List<CharGrowthUpRequestData> _growthUpRequestDataList )
	{
		// Cleared so that OnCloseGrowEffect takes the grow window path.
		_data = null;
		_objectGrowWindow.SendMessage ("MoveScreenOut");
		_growEffect = GetEffectPrefabs( 0 );
		_growEffect.SetActive( true );
		_growEffect.SendMessage( "SetEffect", _growthUpRequestDataList );
	}

	private void SetGrowSkillupEffectWindow( List<CharGrowthUpRequestData> _growthUpRequestDataList )
	{
		_data = null;
		_objectGrowWindow.SendMessage ("MoveScreenOut");
		_growEffect = GetEffectPrefabs( 1 );
		_growEffect.SetActive( true );
		_growEffect.SendMessage( "SetEffect", _growthUpRequestDataList );
	}

	private void SetGrowSynthesisEffectWindow( List<CharGrowthUpRequestData> _growthUpRequestDataList )
	{
		_data = null;
		_objectGrowWindow.SendMessage ("MoveScreenOut");
		// Synthesis shares slot 1 with skill-up, so both show the same effect object.
		_growEffect = GetEffectPrefabs( 1 );
		_growEffect.SetActive( true );
		_growEffect.SendMessage( "SetEffect", _growthUpRequestDataList );
	}

	private void SetGrowSkillTransmissionEffectWindow( CharGrowthUpRequestData _growthUpRequestData )
	{
		_data = null;
		_objectGrowWindow.SendMessage ("MoveScreenOut");
		_growEffect = GetEffectPrefabs( 6 );
		_growEffect.SetActive( true );
		_growEffect.SendMessage( "SetEffect", _growthUpRequestData );
	}

	/// <summary>
	/// Instantiates a slot's prefab only on the first request. An empty name in that slot returns
	/// null and creates nothing.
	/// </summary>
	private GameObject GetEffectPrefabs( int _type )
	{
		if( _objectEffect[_type] == null ){
			if( string.IsNullOrEmpty( _effectPrefabsName[_type] ) == true )
				return null;

			_objectEffect[_type] = Instantiate(Resources.Load("Prefabs/Effect/" + _effectPrefabsName[_type], typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;	
			_objectEffect[_type].transform.parent = _effectParent;
			_objectEffect[_type].transform.localPosition = Vector3.zero;
			_objectEffect[_type].transform.localScale = Vector3.one;
			_objectEffect[_type].SendMessage( "SetEventTrigger", gameObject );
		}
		return _objectEffect[_type];	
	}

	/// <summary>
	/// Forwards the back action to the current effect only while that effect is active; the effect
	/// decides whether to close.
	/// </summary>
	private void OnClose()
	{
		if ( _growEffect.activeSelf == true ) {
			_growEffect.SendMessage( "OnClose" );
		}
	}

	private void OnCloseGrowEffect()
	{
		if( _data != null && _data.GetGrowWindowType() == 4 ){
			_objectCombinationWindow.SendMessage ("MoveScreenIn");
		} else {
			_objectGrowWindow.SendMessage ("MoveScreenIn");
		}

		// This window is deactivated before the trigger is notified, so OnCompleteGrowEffect runs
		// with the window already hidden.
		gameObject.SetActive( false );

		if( _eventTrigger != null )
			_eventTrigger.SendMessage( "OnCompleteGrowEffect" );
	}
}
