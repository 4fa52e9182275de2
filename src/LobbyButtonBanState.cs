/*
 * Shows a lobby button as usable or locked and, for a locked one, tells which campaign stage
 * unlocks it. SetButtonState switches the collider, the UIButton and the lock marker together and
 * swaps the label gradient between normal and ban colors. OnClickBanButton maps _type to a local
 * text code and a limit stage from UIBanData. SetMsgBox then turns that stage number into a
 * chapter-stage label and shows the combined message through FindObjectManager.
 */
using UnityEngine;

public class LobbyButtonBanState : MonoBehaviour
{
	public Collider					_collider		= null;
	public UIButton					_uiButton		= null;
	public GameObject				_objectLock		= null;
	public UILabel					_label			= null;
	public Color					_banColorTop;
	public Color					_banColorBot;
	public Color					_normalColorTop;
	public Color					_normalColorBot;
	public LobbyButtonType			_type;

	/// <summary>
	/// Both branches set the collider and button enabled to _isUse and the lock object to the
	/// opposite. Only the gradient colors differ. Each part is optional and is skipped when null.
	/// </summary>
	void SetButtonState( bool _isUse )
	{
		if( _isUse )
		{
			if( _collider )
				_collider.enabled = _isUse;

			if( _uiButton )
				_uiButton.enabled = _isUse;

			if( _objectLock )
				_objectLock.SetActive( !_isUse );

			if( _label )
			{
				_label.gradientTop		= _normalColorTop;
				_label.gradientBottom	= _normalColorBot;
			}
		}
		else
		{
			if( _collider )
				_collider.enabled = _isUse;

			if( _uiButton )
				_uiButton.enabled = _isUse;

			if( _objectLock )
				_objectLock.SetActive( !_isUse );

			if( _label )
			{
				_label.gradientTop		= _banColorTop;
				_label.gradientBottom	= _banColorBot;
			}
		}
	}

	// NOTE(OnClick은 선택콜이 덮어씌워짐) 2015-11-11
	public void OnClickBanButton()
	{
		// A type missing from the switch keeps code 0, which makes SetMsgBox return without
		// showing a message.
		int			_localCode		= 0;
		int			_limitStage		= 0;

		switch (_type)
		{
		// 캐릭인벤
		case LobbyButtonType.LBT_CHARINVENTORY:
			_localCode = 18;
			_limitStage = UIBanData.GetUiBanBaicList()._charInvenLimitCampaignStage;
			break;

		// 룬
		case LobbyButtonType.LBT_RUNE:
			_localCode = 40;
			_limitStage = UIBanData.GetUiBanBaicList()._charInvenLimitCampaignStage;
			break;

		// 임무
		case LobbyButtonType.LBT_MISSION:
			_localCode = 10057;
			_limitStage = UIBanData.GetUiBanBaicList()._shopLimitCampaignStage;
			break;
	
		// 우편
		case LobbyButtonType.LBT_MAIL:
			_localCode = 1039;
			_limitStage = UIBanData.GetUiBanBaicList()._shopLimitCampaignStage;
			break;

		// 친구
		case LobbyButtonType.LBT_FRIEND:
			_localCode = 1521;
			_limitStage = UIBanData.GetUiBanBaicList()._shopLimitCampaignStage;
			break;
	
		// 상점
		case LobbyButtonType.LBT_NORMAL_SHOP:
			_localCode = 10058;
			_limitStage = UIBanData.GetUiBanBaicList()._shopLimitCampaignStage;
			break;
	
		// 소환
		case LobbyButtonType.LBT_SCOUT_SHOP:
			_localCode = 2104;
			_limitStage = UIBanData.GetUiBanBaicList()._shopLimitCampaignStage;
			break;
			
		// PVP
		case LobbyButtonType.LBT_PVP:
			_localCode = 1440;
			_limitStage = UIBanData.GetUiBanBaicList()._pvpLimitCampaignStage;
			break;
	
		// 마신성지
		case LobbyButtonType.LBT_CHALLENGE:
			_localCode = 1439;
			_limitStage = UIBanData.GetUiBanBaicList()._challengeLimitCampaignStage;
			break;
	
		// 기간상품
		case LobbyButtonType.LBT_TERM_PACKAGE:
			_localCode = 1595;
			_limitStage = UIBanData.GetUiBanBaicList()._userEventLimitCampaignStage;
			break;
	
		// 에테리얼던
		case LobbyButtonType.LBT_ROULETTE:
			_localCode = 1446;
			_limitStage = UIBanData.GetUiBanBaicList()._userEventLimitCampaignStage;
			break;
		
		// 오늘의 보물
		case LobbyButtonType.LBT_HOTDEAL:
			_localCode = 1445;
			_limitStage = UIBanData.GetUiBanBaicList()._hotDealLimitCampaignStage;
			break;
		}

		SetMsgBox( _localCode, _limitStage );
	}

	void SetMsgBox( int _localCode, int _limitStage )
	{
		if( _localCode == 0 )
			return;

		string	_msgBoxString	= LocalTextData.GetLocalText( _localCode );
		// The limit stage is a campaign number resolved against CampaignModeData.Data( 0 ). Its
		// chapter index and its order inside the chapter form the label; for example, chapter 3
		// and order 5 give "3-5".
		CampaignModeBattleBasic _campaignBasic	= CampaignModeData.Data( 0 ).GetCampaignBattleBasicByNumber( _limitStage, false );

		int	_chapter		= _campaignBasic._chapterIndex;
		int _stageOrder		= CampaignModeData.Data( 0 ).GetChapterStageNumberByNumber( _limitStage );
		string	_gotoString		= LocalTextData.GetLocalText( (int)SystemLocalTextType.SLT_GOTO_NORMAL );
		string _dungeonString	= string.Format( "{0}-{1}", _chapter, _stageOrder );

		// In the goto text, "$" becomes the season text and "@" becomes the chapter-stage label.
		_gotoString		= _gotoString.Replace( "$", CampaignModeData.Data( 0 ).GetSeasonLocalText() );
		_gotoString		= _gotoString.Replace( "@", _dungeonString );
	
		// The box text is the locked message, then the SLT_ENTER text, a space and the goto text.
		// Nothing is shown when FindObjectManager has no instance.
		if( FindObjectManager.instance != null )
			FindObjectManager.instance.SetMessageBox( new MessageBoxData( _msgBoxString + LocalTextData.GetLocalText( (int)SystemLocalTextType.SLT_ENTER ) + " " + _gotoString, null, MsgBoxType.MSG_BASE, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1" ) );
	}
}
