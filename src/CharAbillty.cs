/*
 * Fans one character's battle data out to eight child panels through Unity SendMessage, so each
 * panel only needs receiver methods with matching names. SetViewerType must be called before
 * SetBattleCharData or SetChangeAction, because both read the stored viewer type when they pass it
 * on. SetBattleCharData sends each panel its own sequence of display messages. SetChangeAction
 * instead gives each panel one CharAbilltyItemChangeData tagged with an AbilltyItemChange kind.
 * Disabling the component hides the grid, and each setup method shows it again.
 */
using UnityEngine;

public class CharAbillty : MonoBehaviour {

	public GameObject _parentObject;
	public GameObject _objectAbilltyGrid;

	public GameObject _objectSkillInfo;
	public GameObject _objectAbilltyInfo;
	public GameObject _objectEquipInfo;
	public GameObject _objectEvolutionInfo;
	public GameObject _objectAwakenInfo;
	public GameObject _objectCharSetInfo;
	public GameObject _objectCharCostumeInfo;
	public GameObject _objectSoulItemInfo;

	CharBasic _charBasic;
	BattleCharData _charBattleData;

	/// <summary>
	/// Viewer mode kept as a plain int; receiving panels cast it to CharViewerType. It stays 0
	/// until SetViewerType is called.
	/// </summary>
	int _charViewerType;

	/// <summary>
	/// Pairs with the SetActive(true) calls in the setup methods and OnNewSkill, so a reopened view
	/// stays hidden until one of them runs.
	/// </summary>
	void OnDisable() {
		_objectAbilltyGrid.SetActive( false );
	}
	void SetViewerType( int _type ) {
		_charViewerType = _type;
	}
	void SetBattleCharData( BattleCharData _CharData ) {
		_objectAbilltyGrid.SetActive( true );
		_charBattleData = _CharData;
		_charBasic = _charBattleData.GetChar();

		// May be null. Unlike SetChangeAction, this method carries on and only skips the
		// SetInvenBasic messages.
		CharInvenBasic _invenBasic = CharInvenManager.GetCharInvenByIndex( _charBattleData.GetBattleInvenIndex() );
		_objectAbilltyInfo.SetActive( true );
		// SendMessage runs synchronously, so SetViewerType reaches each panel before its data
		// message. The ability panel reads the viewer type while building its buttons.
		_objectAbilltyInfo.SendMessage( "SetColor" , 1f );
		_objectAbilltyInfo.SendMessage( "SetViewerType" , _charViewerType );
		_objectAbilltyInfo.SendMessage( "SetAbilltyByBattleCharData" , _charBattleData );
		
		_objectSkillInfo.SetActive( true );
		_objectSkillInfo.SendMessage( "SetColor" , 1f );
		_objectSkillInfo.SendMessage( "SetViewerType" , _charViewerType );
		// SetInvenBasic must follow SetViewerType because the evolution panel's SetViewerType
		// clears its stored inventory entry. Swapping the two would discard the entry.
		if (_invenBasic != null)
			_objectSkillInfo.SendMessage( "SetInvenBasic" , _invenBasic );
		_objectSkillInfo.SendMessage( "SetSkillByBattleCharData" , _charBattleData );
		
		_objectEquipInfo.SetActive( true );
		_objectEquipInfo.SendMessage( "SetColor" , 1f );
		_objectEquipInfo.SendMessage( "SetViewerType" , _charViewerType );
		_objectEquipInfo.SendMessage( "SetSlotByBattleCharData" , _charBattleData );

		_objectSoulItemInfo.SetActive( true );
		_objectSoulItemInfo.SendMessage( "SetColor" , 1f );
		_objectSoulItemInfo.SendMessage( "SetViewerType" , _charViewerType );
		if (_invenBasic != null)
			_objectSoulItemInfo.SendMessage( "SetInvenBasic" , _invenBasic );
		_objectSoulItemInfo.SendMessage( "SetSoulItemByBattleCharData" , _charBattleData );


		_objectEvolutionInfo.SetActive( true );
		_objectEvolutionInfo.SendMessage( "SetColor" , 1f );
		_objectEvolutionInfo.SendMessage( "SetViewerType" , _charViewerType );
		if (_invenBasic != null)
			_objectEvolutionInfo.SendMessage( "SetInvenBasic" , _invenBasic );
		// The evolution and awaken panels get the static CharBasic rather than the battle data.
		_objectEvolutionInfo.SendMessage( "SetStar" , _charBasic );
		
		_objectAwakenInfo.SetActive( true );
		_objectAwakenInfo.SendMessage( "SetColor" , 1f );
		_objectAwakenInfo.SendMessage( "SetViewerType" , _charViewerType );
		if (_invenBasic != null)
			_objectAwakenInfo.SendMessage( "SetInvenBasic" , _invenBasic );
		_objectAwakenInfo.SendMessage( "SetCharIcon" , _charBasic );

		_objectCharSetInfo.SetActive( true );
		_objectCharSetInfo.SendMessage( "SetColor" , 1f );
		// The deck set panel gets no viewer type. It is reset with InitSetDeckInfo and then given
		// the character's unique code.
		_objectCharSetInfo.SendMessage( "InitSetDeckInfo" );
		_objectCharSetInfo.SendMessage("SetCharDeckSetBasic",_charBasic.GetUniqueCode());

		// The costume panel is not sent SetColor.
		_objectCharCostumeInfo.SetActive( true );
		_objectCharCostumeInfo.SendMessage( "SetViewerType" , _charViewerType );
		_objectCharCostumeInfo.SendMessage( "SetCostumeIcon" , _charBattleData );
	}
	/// <summary>
	/// Forwards a slot highlight to the equipment panel only.
	/// </summary>
	void SelectEffectSlotItem( int _slotIndex ) {
		_objectEquipInfo.SendMessage( "SelectSlotEffect" , _slotIndex );
	}
	/// <summary>
	/// Reaches the same panels as SetBattleCharData, but each one gets a single
	/// SetAbilltyItemChange message. Its data object's tag names the section; the equipment panel
	/// is tagged AIC_RUNE.
	/// </summary>
	void SetChangeAction( BattleCharData _CharData ) {
		_objectAbilltyGrid.SetActive( true );
		_charBattleData = _CharData;
		_charBasic = _charBattleData.GetChar();
		CharInvenBasic _invenBasic = CharInvenManager.GetCharInvenByIndex( _charBattleData.GetBattleInvenIndex() );
		// A missing inventory entry is logged and stops the method. The grid is already shown, and
		// the panels receive nothing new.
		if (_invenBasic == null) {
			GameUtil.Log( "CharAbillty SetChangeAction _targetCharInvenBasic is null ! invenIndex : " + _charBattleData.GetBattleInvenIndex() );
			return;
		}
		_objectAbilltyInfo.SetActive( true );
		_objectAbilltyInfo.SendMessage( "SetAbilltyItemChange" , new CharAbilltyItemChangeData( AbilltyItemChange.AIC_ABILLTY , _charViewerType , _charBattleData , _invenBasic ) );
		
		_objectSkillInfo.SetActive( true );
		_objectSkillInfo.SendMessage( "SetAbilltyItemChange" , new CharAbilltyItemChangeData( AbilltyItemChange.AIC_SKILL , _charViewerType , _charBattleData , _invenBasic ) );
		
		_objectEquipInfo.SetActive( true );
		_objectEquipInfo.SendMessage( "SetAbilltyItemChange" , new CharAbilltyItemChangeData( AbilltyItemChange.AIC_RUNE , _charViewerType , _charBattleData , _invenBasic ) );

		_objectEvolutionInfo.SetActive( true );
		_objectEvolutionInfo.SendMessage( "SetAbilltyItemChange" , new CharAbilltyItemChangeData( AbilltyItemChange.AIC_EVOLUTION , _charViewerType , _charBattleData , _invenBasic ) );
		
		_objectAwakenInfo.SetActive( true );
		_objectAwakenInfo.SendMessage( "SetAbilltyItemChange" , new CharAbilltyItemChangeData( AbilltyItemChange.AIC_AWAKEN , _charViewerType , _charBattleData , _invenBasic ) );

		_objectCharSetInfo.SetActive( true );
		_objectCharSetInfo.SendMessage( "SetAbilltyItemChange" , new CharAbilltyItemChangeData( AbilltyItemChange.AIC_DECKSET , _charViewerType , _charBattleData , _invenBasic ) );

		_objectCharCostumeInfo.SetActive( true );
		_objectCharCostumeInfo.SendMessage( "SetAbilltyItemChange" , new CharAbilltyItemChangeData( AbilltyItemChange.AIC_COSTUME , _charViewerType , _charBattleData , _invenBasic ) );

		_objectSoulItemInfo.SetActive( true );
		_objectSoulItemInfo.SendMessage( "SetAbilltyItemChange" , new CharAbilltyItemChangeData( AbilltyItemChange.AIC_SOULITEM , _charViewerType , _charBattleData , _invenBasic ) );

	}
	/// <summary>
	/// Re-shows the grid and passes the buff slot index to the skill panel only.
	/// </summary>
	void OnNewSkill( int _buffSlotIndex ) {
		_objectAbilltyGrid.SetActive( true );
		_objectSkillInfo.SendMessage( "OnNewSkill" , _buffSlotIndex );
	}
}
