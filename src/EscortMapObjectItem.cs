/*
 * Shows one point on the escort map. It picks its icon and labels from the zone type and from how
 * its index compares to the current progress stage, and draws a road sprite toward the next point.
 * EscortMapManager sends SetItemEscortBattlePointBasic first and then SetLoad, which reads _basic,
 * so that order is required. UpdateItem is sent again after each stage move.
 */
using UnityEngine;


public class EscortMapObjectItem : MonoBehaviour
{
	public GameObject _objectSpritePoint = null;
	public GameObject _objectPointIndex = null;
	public GameObject _objectPointName = null;
	public GameObject _objectPointType = null;

	public GameObject _objectSpriteLoad = null;

	public GameObject _objectTextBox = null;
	public GameObject _objectEff = null;
	public GameObject _objectCheck = null;


	/// <summary>
	/// Widget of the road sprite. Its width is set to the road length in SetLoad.
	/// </summary>
	private UIWidget _widgetLoad = null;
	
	private EscortBattlePointBasic _basic = null;
	
	/// <summary>
	/// Progress stage read in the latest UpdateItem.
	/// </summary>
	private int _battleStage = 0;


	////////////////////////////////////////////////////////////////////////////////////////
	
	
	private void Awake()
	{
		_widgetLoad = GameUtil.GetSafeComponent<UIWidget>( _objectSpriteLoad );
	}



	////////////////////////////////////////////////////////////////////////////////////////
	

	private void SetItemEscortBattlePointBasic( EscortBattlePointBasic _escortBattlePointBasic )
	{
		_basic = _escortBattlePointBasic;
		UpdateItem();
	}
	
	
	/// <summary>
	/// Hides every optional child, then enables only those the zone case needs. The point at the
	/// current stage uses its progress icon. Name labels sit a quarter of the sprite height below
	/// its centre.
	/// </summary>
	private void UpdateItem()
	{
		_objectEff.SetActive( false );
		_objectCheck.SetActive( false );
		_objectPointIndex.SetActive( false );
		_objectTextBox.SetActive( false );
		_objectPointType.SetActive( false );
		_objectPointName.SetActive( false );
			

		_battleStage = EscortBattleManager.GetProgressStage();
		
		
		string _path = _basic._objectIcon;


		if( _basic._index == _battleStage )
		{
			_path = _basic._objectIconProgress;	
		}
			
		
		_objectSpritePoint.SendMessage( "ChangeSpriteByPath", _path );
		_objectSpritePoint.SendMessage( "MakePixelPerfect" );
		
		
		
		// Set Text.
		UIWidget _spriteWidget = GameUtil.GetSafeComponent<UIWidget>( _objectSpritePoint );

		Transform _TextTF = null;


		switch( _basic._zoneType )
		{
		// Battle points show the effect when current and the check once passed.
		case (int)EscortBattleZoneType.EBZT_BATTLE:
			{
				if( _battleStage == _basic._index )
				{
					_objectEff.SetActive( true );
				}
				

				else if( _battleStage > _basic._index )
				{
					_objectCheck.SetActive( true );
				}
				

				_objectPointIndex.SetActive( true );
				_objectPointIndex.SendMessage( "SetText", _basic._name );
				_TextTF = _objectPointIndex.transform;
				_TextTF.localPosition = new Vector3( 0, _spriteWidget.height * -0.25f, 0 );
			}
			break;
			
			
			
		case (int)EscortBattleZoneType.EBZT_END:
		// 최종 지점.
		case (int)EscortBattleZoneType.EBZT_SAFETY:
		// 안전 지대.
			{	
				_objectPointType.SetActive( true );
				_objectPointType.SendMessage( "SetText", _basic._name );
				_TextTF = _objectPointType.transform;
				_TextTF.localPosition = new Vector3( 0, _spriteWidget.height * -0.25f, 0 );


				// Passed end or safety points skip the reward box. Current and upcoming points
				// show it, half a sprite height above.
				if( _battleStage > _basic._index )
					break;



				Transform _transTextBox = _objectTextBox.transform;
				_objectTextBox.SetActive( true );
				_transTextBox.localPosition = new Vector3( 0, _spriteWidget.height * 0.5f, 0 );
				
				
				
				float _escortGoldValue = EscortBattleInfoData.Info._rewardEscortGoldValue;
				float _createValue = EscortBattleManager.GetCreateValue();
				float _escortGoldConstant = EscortBattleInfoData.Info._rewardEscortGoldConstant;
				float _value = Mathf.Pow( _createValue, _escortGoldConstant );
				// Same reward formula as EscortMapManager's reward message, so the preview matches
				// the amount granted.
				float _escortRewardValue = _escortGoldValue * _value * _basic._rewardMultiply;




				if( _basic._zoneType == (int)EscortBattleZoneType.EBZT_SAFETY )
					_objectTextBox.SendMessage( "SetSafeZoneEscortGoldRewardInfo", (int)_escortRewardValue );
				
					
				else _objectTextBox.SendMessage( "SetEndZoneEscortGoldRewardInfo", (int)_escortRewardValue );
			}
			break;
			
			
	
		case (int)EscortBattleZoneType.EBZT_START:
		//	출발지점
			{
				_objectPointType.SetActive( true );
				_objectPointType.SendMessage( "SetText", _basic._name );
				_TextTF = _objectPointType.transform;
				_TextTF.localPosition = new Vector3( 0, _spriteWidget.height * -0.25f, 0 );
			}
			break;				
		}
	}
	
	
	/// <summary>
	/// End points get no road. Otherwise the sprite is placed halfway to the target, sized to the
	/// distance and rotated to face it. Example: an offset of (100, 60) gives a midpoint of (50,
	/// 30), a length of about 116 and an angle of about 31°.
	/// </summary>
	private void SetLoad( Vector3 _target )
	{
		// 최종 지점은 길을 출력하지 않는다.
		if( _basic._zoneType == (int)EscortBattleZoneType.EBZT_END )
		{
			_objectSpriteLoad.SetActive( false );
			return;
		}
		
	
		_objectSpriteLoad.SetActive( true );
		


		Transform _transform = transform;
		
		// 중심점을 구한다.
		Vector3 _betWeenVector = ( _target - _transform.localPosition ) * 0.5f;
		
		
		// 백터의 크기를 구한다.
		float _length = Vector3.Distance( _transform.localPosition, _target );
		
	
		
		// 길 이미지의 폭을 설정한다.
		_widgetLoad.width = (int)_length;
		
		
		// 길 이미지의 각도를 설정한다.
		Transform _spriteLoadTransform = _objectSpriteLoad.transform;
		Vector3 _targetVector = _target - transform.localPosition;


		_spriteLoadTransform.localPosition = _betWeenVector;
		// Resetting before Rotate stops repeated calls from adding up the angles.
		_spriteLoadTransform.rotation = Quaternion.identity;
		_spriteLoadTransform.Rotate( new Vector3( 0, 0, 180 / Mathf.PI * Mathf.Atan2( _targetVector.y, _targetVector.x ) ) );
	}
}
