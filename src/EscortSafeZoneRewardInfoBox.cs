/*
 * Lays out the reward info box. The safety layout grows the box by 2 × _distanceY, puts the gold
 * row at +_distanceY and the HP row at -_distanceY, and lowers the arrow by _distanceY. The end
 * layout hides the HP row and restores the default size and positions. Example: 200×80 with
 * distance 15 becomes 200×110.
 */
using UnityEngine;


public class EscortSafeZoneRewardInfoBox : MonoBehaviour
{
	public UIWidget _widgetBoxSprite = null;
	public Transform _transArrow = null;
	public GameObject _objectEscortGold = null;
	public GameObject _objectHPRecover = null;

	public GameObject _objectEscortGoldIcon = null;
	public UILabel _objectEscortGoldValue = null;

	public Vector2 _defalutBoxSize;
	public int _defalutArrowYPos = 0;
	public int _distanceY = 0;



	private void SetSafeZoneEscortGoldRewardInfo( int _value )
	{
		_widgetBoxSprite.SetDimensions( ( int )_defalutBoxSize.x, ( int )_defalutBoxSize.y + ( _distanceY * 2 ) );
		
		_transArrow.localPosition = new Vector3( 0, _defalutArrowYPos - _distanceY, 0 );
		
		
		
		Transform _escortGoldTransform = _objectEscortGold.transform;
		Transform _hpRecoverTransform = _objectHPRecover.transform;



		_escortGoldTransform.localPosition = new Vector3( 0, _distanceY, 0 );
		_hpRecoverTransform.localPosition = new Vector3( 0, -_distanceY, 0 );
		


		_objectHPRecover.SetActive( true );



		_objectEscortGoldValue.text = _value.ToString();
	}
	
	
	
	private void SetEndZoneEscortGoldRewardInfo( int _value )
	{
		_widgetBoxSprite.SetDimensions( ( int )_defalutBoxSize.x, ( int )_defalutBoxSize.y );
		
		_transArrow.localPosition = new Vector3( 0, _defalutArrowYPos, 0 );



		Transform _escortGoldTransform = _objectEscortGold.transform;
		
		_escortGoldTransform.localPosition = Vector3.zero;



		_objectHPRecover.SetActive( false );

		
		_objectEscortGoldValue.text = _value.ToString();
	}
}
