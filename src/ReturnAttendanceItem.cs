/*
 * Displays one day of the returning-user attendance rewards and reacts to messages from the slot
 * list. SetReturnsAttendanceItem stores the reward and fills the day label, title and icon.
 * OnCheckIcon and SetSelectLine compare a given day with the stored day to mark received days and
 * the current day. FillActioniCheckIcon animates the received mark filling in, then re-applies
 * OnCheckIcon. A click opens a viewer for the reward through FindObjectManager.
 */
using UnityEngine;
using System.Collections;

public class ReturnAttendanceItem : MonoBehaviour
{
	public GameObject			_objectRewardIcon;
	public GameObject			_objectSelectLine;
	public UILabel				_labelDayCount;
	public UILabel				_labelRewardTitle;
	public GameObject			_objectGetIcon;
	public UISprite				_spriteGetIcon;

	public Color				_reciveColorTop;
	public Color				_reciveColorBot;
	public Color				_unReciveColorTop;
	public Color				_unReciveColorBot;

	private ReturnsAttendanceRewardBasic _basic;

	private void SetReturnsAttendanceItem( ReturnsAttendanceRewardBasic _returnsAttendanceRewardBasic )
	{
		_basic = _returnsAttendanceRewardBasic;
		_labelDayCount.text		= string.Format( "{0}{1}", _basic._day, LocalTextData.GetLocalText(1566) );
		_labelRewardTitle.text	= _basic._text;
		_objectRewardIcon.SendMessage("ChangeSpriteByPath", _basic._imagePath );

		// The listed element types only log a message and random boxes do nothing, so no type
		// changes the display.
		switch( (ElementType)_basic._itemType )
		{
		case ElementType.ET_CHAR:
		case ElementType.ET_EQUIP:
		case ElementType.ET_CASH:
		case ElementType.ET_DUELSWORD:
		case ElementType.ET_RESOURCES:
		case ElementType.ET_GOLD:
		case ElementType.ET_JEWELRY:
		case ElementType.ET_ESCORTSTONE:
		case ElementType.ET_ENERGY:
		case ElementType.ET_MOVEMENT:
		case ElementType.ET_MEDAL:
		case ElementType.ET_HONORPOINT:
		case ElementType.ET_ARENASWORD:
		case ElementType.ET_NEWSTAR_DUELSWORD:
		case ElementType.ET_MONSTER_HORN:	GameUtil.Log("SetReturnsAttendanceItem ReturnAttendanceRewardBasic NotSupport ElementType : " + _basic._itemType );							break;
		case ElementType.ET_RANDOM_BOX:		break;
		}
	}

	private void OnCheckIcon( int _day )
	{
		if( _basic == null )
		{
			return;
		}

		// Restores a full mark after any partial fill. Items whose day is at or below the given
		// day count as received; for example, day 3 marks days 1 to 3.
		_spriteGetIcon.fillAmount = 1.0f;
		if( _day >= _basic._day )
		{			
			_objectGetIcon.SetActive(true);
			_labelDayCount.gradientTop    = _reciveColorTop;
			_labelDayCount.gradientBottom = _reciveColorBot;
		}
		else
		{
			_objectGetIcon.SetActive(false);
			_labelDayCount.gradientTop    = _unReciveColorTop;
			_labelDayCount.gradientBottom = _unReciveColorBot;
		}
	}

	public void OnClickItem()
	{
		if( _basic == null )
		{
			GameUtil.Log("ReturnAttendanceItem OnClickItem ReturnsAttendanceRewardBasic null");
			return;
		}

		if( FindObjectManager.instance != null )
		{
			FindObjectManager.instance.SetViewer( new ViewerCardInfo( _basic._itemType, _basic._itemCode, _basic._itemCount, 0, 0, null, null, "OnCompleteClose", false, 0 ) );
		}
	}

	/// <summary>
	/// Only the item whose day equals the given day shows the line. Items without data hide it.
	/// </summary>
	private void SetSelectLine( int _day )
	{
		if( _basic == null )
		{
			_objectSelectLine.SetActive(false);
			return;
		}
		_objectSelectLine.SetActive( _day == _basic._day );
	}

	private void FillActioniCheckIcon()
	{
		StartCoroutine( "FillAmount" );
	}

	private IEnumerator FillAmount()
	{
		yield return new WaitForSeconds( 0.2f );
		_objectGetIcon.SetActive(true);
		float	effectSec		= 0.5f;
		_spriteGetIcon.fillAmount = 0f;
		// A step of deltaTime × 2 reaches 1 in about 0.5 s. MoveTowards lands exactly on its
		// target, so this exact comparison ends the loop.
		while( _spriteGetIcon.fillAmount != 1f )
		{
			float delta = (Time.deltaTime * (1f / effectSec ));
			_spriteGetIcon.fillAmount = Mathf.MoveTowards( _spriteGetIcon.fillAmount, 1f, delta );
			yield return null;
		}

		// The item's own day always counts as received, so the received mark and colours are
		// applied.
		OnCheckIcon( _basic._day );
	}
}
