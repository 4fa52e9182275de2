/*
 * Configures a special-mode battle start button from the SpecialModeBattleBasic passed to
 * SetButton. It first resets the collider and the extended label, then sets the icon, cost and
 * labels by mode type. Rune and event modes show a movement cost against the user's movement.
 * Growth mode shows the daily win-limit count or a reserve purchase cost. The object then receives
 * Sort, and a coroutine polls the user's movement each second, rebuilding the button when it
 * changes and stopping when the object is disabled.
 */
using UnityEngine;
using System.Collections;

public class BackgroundBattleStartButton : MonoBehaviour
{
	public GameObject				_objectIcon;
	public GameObject				_objectCount;
	public GameObject				_objectStartText;
	public GameObject				_objectCurrencyEffect;
	public GameObject				_objectDisableTitle;

	public BoxCollider				_boxCollider;
	
	public UILabel					_labelTitle;
	public UILabel					_labelPossesion;
	public UILabel					_labelPossesionExtend;

	public Color					_normalColorTop;
	public Color					_normalColorBot;
	public Color					_emptyColorTop;
	public Color					_emptyColorBot;

	private SpecialModeBattleBasic	_specialModeBattleBasic;
	/// <summary>
	/// Sprite path sent to the icon for the rune and event movement cost.
	/// </summary>
	private readonly string			SPECIALMODE_CURRENCY	= "GUI1*icon_hoof";

	private void OnDisable()
	{
		StopAllCoroutines();
	}

	private void SetButton( SpecialModeBattleBasic _basic )
	{
		// Each call restores these pieces first, so a growth-mode layout that showed only the
		// extended label does not carry over into the next mode.
		if( _boxCollider != null )
		{
			_boxCollider.enabled = true;
		}

		if( _objectDisableTitle != null )
		{
			_objectDisableTitle.SetActive(false);
		}

		_labelPossesionExtend.gameObject.SetActive(false);

		_specialModeBattleBasic = _basic;
		if( _specialModeBattleBasic == null )
		{
			gameObject.SetActive(false);
			return;
		}
		// A null argument hides the button above, before the mode is read.
		switch( _specialModeBattleBasic.GetModeType() )
		{
		case SpecialModeType.SMT_RUNE:
		case SpecialModeType.SMT_EVENT:
			{
				if( _specialModeBattleBasic == null )
				{
					gameObject.SetActive(false);
				}
				else
				{
					// The cost uses the normal gradient when the user's movement covers it. For
					// example, a cost of 5 with 5 movement is normal, while 4 movement switches to
					// the empty colours.
					int movement = _specialModeBattleBasic._movement;
					_objectIcon.SetActive(true);
					_objectCount.SetActive(true);
					_objectIcon.SendMessage( "ChangeSpriteByPath", SPECIALMODE_CURRENCY );
					_objectCount.SendMessage( "SetText", string.Format("{0}", movement) );
					if( movement <= UserDataManager.UserData.GetMovement() )
					{
						_objectCount.SendMessage( "SetTextTopGradation", _normalColorTop );
						_objectCount.SendMessage( "SetTextBottomGradation", _normalColorBot );
					}
					else
					{						
						_objectCount.SendMessage( "SetTextTopGradation", _emptyColorTop );
						_objectCount.SendMessage( "SetTextBottomGradation", _emptyColorBot );
					}
				}

				_labelTitle.gameObject.SetActive(true);
				_labelTitle.text = LocalTextData.GetLocalText( 10188 );

				_labelPossesion.gameObject.SetActive(true);
				_labelPossesion.text = LocalTextData.GetLocalText( 222 ) + " " + UserDataManager.UserData.GetMovement().ToString(); 
			}
			break;
		case SpecialModeType.SMT_GROWTH:
			{
				// The states are checked in order. A positive win-limit count shows that count
				// with no icon. Otherwise a positive reserve count shows the reserve text with the
				// buy cost from ModePlayLimitData. Otherwise only the extended label is shown.
				if( UserDataManager.DailyData.GetGrowthModeWinLimitCount() > 0 )
				{						
					_objectIcon.SetActive(false);
					_objectCount.SetActive(false);

					_labelTitle.gameObject.SetActive(true);
					_labelTitle.text = LocalTextData.GetLocalText( 10188 );

					_labelPossesion.gameObject.SetActive(true);
					_labelPossesion.text = LocalTextData.GetLocalText( 2440 ).Replace( "@", UserDataManager.DailyData.GetGrowthModeWinLimitCount().ToString() );
				}
				else if( UserDataManager.DailyData.GetGrowthModeWinLimitReserveCount() > 0 )
				{
					_labelPossesion.gameObject.SetActive(true);
					_labelPossesion.text = LocalTextData.GetLocalText( 2444 ).Replace( "@", UserDataManager.DailyData.GetGrowthModeWinLimitReserveCount().ToString() );

					_labelTitle.gameObject.SetActive(true);
					_labelTitle.text = LocalTextData.GetLocalText( 2445 );

					_objectIcon.SetActive(true);
					_objectCount.SetActive(true);
					_objectIcon.SendMessage( "ChangeSpriteByPath", ElementResourceData.GetElementResourceIconPath( ModePlayLimitData.Data._growthModePlayCountInitBuyType, ModePlayLimitData.Data._growthModePlayCountInitBuyCode ) );
					_objectCount.SendMessage( "SetText", string.Format("{0}", ModePlayLimitData.Data._growthModePlayCountInitBuyCount) );
				}
				else
				{
					_objectIcon.SetActive(false);
					_objectCount.SetActive(false);
					_labelTitle.gameObject.SetActive(false);
					_labelPossesion.gameObject.SetActive(false);

					_labelPossesionExtend.gameObject.SetActive(true);
					_labelPossesionExtend.text = LocalTextData.GetLocalText( 2443 );
				}
			}
			break;
		}

		// Reached for every non-null argument, including mode types the switch does not list,
		// which keep their earlier icon and label state.
		gameObject.SendMessage( "Sort" );

		StopAllCoroutines();
		// The movement value at setup is the baseline. Any later difference calls SetButton again,
		// which restarts this poll with the new value.
		StartCoroutine( "CheckMovementChange", UserDataManager.UserData.GetMovement() );
	}

	private IEnumerator CheckMovementChange( int _movement )
	{
		while( true )
		{
			// The loop exits only on a change, so it otherwise runs until the object is disabled
			// or SetButton stops it.
			if( _movement != UserDataManager.UserData.GetMovement() )
			{
				break;
			}
			yield return new WaitForSeconds(1.0f);
		}
		SetButton( _specialModeBattleBasic );
	}
}
