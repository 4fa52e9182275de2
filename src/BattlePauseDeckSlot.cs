/*
 * Shows one deck slot on the battle pause screen. InitializeTeam must run first, because it
 * creates the character icon the other methods use, turns it for the red team, and empties the
 * slot. SetBattleCharData then fills in the icon, turn marker and disabled overlay and enables
 * clicks. A click sends the grid index to the event trigger set through SetEventTrigger. The
 * flicker methods only log.
 */
using UnityEngine;

public class BattlePauseDeckSlot : MonoBehaviour 
{
	#region GameObject For Battle Pause
	public GameObject _objectBackGroundSprite;
	public GameObject _objectSequenceLabel;
	public GameObject _objectDisable;
	
	public Color32 _ownerColor;
	public Color32 _enemyColor;
	
	private GameObject _objectCharIcon;
	private BattleCharData _battleCharData;
	private GameObject _objectEventTrigger;
	private TeamType _teamType;
	#endregion
	
	/// <summary>
	/// -1 means no grid is assigned, and OnClickSlot ignores clicks while it holds.
	/// </summary>
	private int _gridIndex = -1;
	
	void OnEnable()
	{
	}
	
	#region From BattleReadyDeckSlot
	void SetEventTrigger( GameObject _object )
	{
		_objectEventTrigger = _object;
	}
	
	void SetBattleReadyWindow( GameObject _object )
	{
	
	}
	
	#endregion
	
	#region From BattlePauseDeckSlot
	void InitializeTeam( TeamType _team )
	{
		_teamType = _team;
		
		// 500/30 0.67배율.
		_objectCharIcon = Instantiate( Resources.Load("Prefabs/Icon/ExtendCharIcon") ) as GameObject;
		Transform _transform = _objectCharIcon.transform;
		_transform.parent = transform;
		_transform.localPosition = Vector3.zero;
		// X and y take the 0.67 scale, and z is set to 0.
		_transform.localScale = new Vector3( 0.67f, 0.67f, 0.0f );
		_transform.localRotation = Quaternion.identity;
		
		if( _teamType == TeamType.TEAM_RED )
		{
			_objectCharIcon.SendMessage("SetCharRotate", true);
		}
		
		SetEmptyChar();
	}
	
	void SetBackgroundIcon( int _grid )
	{
		// Grid indexes here are zero-based while formation data is one-based, so grid 0 reads
		// formation grid 1.
		FormationBasic _basic = DeckFormationData.GetFormationBasicByGrid(_grid+1);
		
		if( _basic == null ) return;

		_objectBackGroundSprite.SendMessage("ChangeSpriteByPath", _basic._imageIcon );
	}
	
	//BattlePauseDeckSlot- Initialize Continue.
	void SetBattleCharData( BattleCharData _charData )
	{
		_battleCharData = _charData;
		
		// Set Grid 
		_gridIndex = _battleCharData.GetGridIndex();
		
		// The grid index is kept even when there is no character. In that case the icon and
		// collider are left as SetEmptyChar set them.
		if( _battleCharData.GetChar() == null ) return;
		
		if (gameObject.GetComponent<Collider>())
			gameObject.GetComponent<Collider>().enabled = true;
		
		string _icon = _battleCharData.GetCharDesignBasic()._uiIconImageName;

		_objectCharIcon.SetActive(true);
		if( _teamType == TeamType.TEAM_RED )
		{
			// The red team uses the alternate icon unless its name is "none".
			if( _battleCharData.GetCharDesignBasic()._uiIconImageNameR != "none" )
			{
				_icon = _battleCharData.GetCharDesignBasic()._uiIconImageNameR;
			}
			
			_objectCharIcon.SendMessage("SetCharRotate", true);
		}
		
		_objectCharIcon.SendMessage("SetCharPath", _icon );

		// Both the question-mark and the disabled sequence modes hide the turn marker by passing
		// 0.
		if(_battleCharData.IsModeSequenceQuestionMark() == true ) 
		{
			SetSequence(0);
		}
		else if(_battleCharData.IsModeSequenceDisabled() == true )
		{
			SetSequence(0);
		}
		else
		{
			SetSequence(_battleCharData.GetSequence());
		}
		
		_objectDisable.SetActive(_charData.IsModeDisabled() == true );
	}
	
	/// <summary>
	/// Only acts while the icon is active in the hierarchy, so an empty slot ignores it.
	/// </summary>
	void SetStageBoss(bool _isBoss)
	{
		if( _objectCharIcon.activeInHierarchy )
			_objectCharIcon.SendMessage("SetBossStage", _isBoss);
	}

	void SetEmptyChar()
	{
		_battleCharData = null;
		
		_objectDisable.SetActive(false);
		_objectCharIcon.SetActive(false);
		SetSequence(0);
		
		if (gameObject.GetComponent<Collider>())
			gameObject.GetComponent<Collider>().enabled = false;
	}
	
	
	/// <summary>
	/// Values below 1 hide the marker. A value of 1 uses the icon_turn1 sprite and any higher value
	/// uses icon_turn2; for example, 3 shows icon_turn2 with the text "3".
	/// </summary>
	void SetSequence( int _seq )
	{
		if( _seq < 1 )
		{
			_objectSequenceLabel.SetActive(false);
		}
		else
		{			
			_objectSequenceLabel.SetActive(true);
			
			if( _seq == 1 )
			{
				_objectSequenceLabel.SendMessage( "ChangeSpriteByName", "icon_turn1");
			}
			else
			{
				_objectSequenceLabel.SendMessage( "ChangeSpriteByName", "icon_turn2");
			}
			
			_objectSequenceLabel.SendMessage("SetText", _seq.ToString() );
		}
	}
	
	#endregion

	
	
	public void OnClickSlot()
	{
		if( _objectEventTrigger )
		{
			if( _battleCharData == null || _gridIndex == -1 ) return;
			
			_objectEventTrigger.SendMessage("SelectDeckSlot", _gridIndex );
		}
	}
	
	void ShowOwnerTargetFlicker()
	{
		Debug.Log( "ShowOwnerTargetFlicker Not available.");
	}

	void ShowEnemyTargetFlicker()
	{
		Debug.Log( "ShowEnemyTargetFlicker Not available.");
	}
	
	void HideTargetFlicker()
	{
		Debug.Log( "HideTargetFlicker Not available.");
	}
}
