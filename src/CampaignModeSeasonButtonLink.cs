/*
 * Sets up a season entry button: its name, title, large banner, and whether it can be clicked. The
 * button is locked with a caution text when the season is not open, or when the gating stage in
 * the check season has not been passed at difficulty 0. A click fades the screen in, and the fade
 * then calls OnClick, which stores the season and opens the campaign GUI.
 */
using UnityEngine;
using System.Text;

public class CampaignModeSeasonButtonLink : MonoBehaviour {
	
	public GameObject _objectMenuParent;
	public GameObject _objectCampaignModeGUI;
	public GameObject _objectCoution;
	public BoxCollider _colliderButton;
	public GameObject _objectNew;
	public GameObject _objectSeasonText;
	public GameObject _objectSeasonTitleText;
	public GameObject _objectBackground;
	public CampaignModeSeasonType _seasonType = CampaignModeSeasonType.MAX;
	
	/// <summary>
	/// Stores the type and refreshes the button immediately instead of waiting for the next
	/// OnEnable.
	/// </summary>
	private void SetSeasonType ( CampaignModeSeasonType _type) {
		_seasonType = _type;
		
		SetSeasonButton();
		
		
	}
	
	void OnEnable () {
		SetSeasonButton();
		
		_objectNew.SetActive(false);
		
		// The new badge can only appear on the season 2 button, and only while the campaign lobby
		// menu is flagged as new.
		if ( _seasonType == CampaignModeSeasonType.CMST_SEASON_2 ) {		
			if ( IssueManager.IsNewOpenMenu( LobbyButtonType.LBT_CAMPAIGN ) ) {
				_objectNew.SetActive(true);
			}
			else {
				_objectNew.SetActive(false);
			}
		}
		else {
			_objectNew.SetActive(false);
		}
	}
	
	void SetSeasonButton () {
		CampaignModeSeasonData _data = CampaignModeData.Data( (int)_seasonType );		
		
		_objectSeasonText.SetActive(true);
		_objectSeasonText.SendMessage( "SetText", _data.GetSeasonLocalText() );
		_objectSeasonTitleText.SetActive(true);
		_objectSeasonTitleText.SendMessage( "SetText", _data.GetSeasonTitleLocalText() );
		
		_objectBackground.SendMessage("ChangeSpriteByPath", _data.GetBigEnterBannerPath() );
		
		if (_data.GetOpenSeason() == 0) {		
			
			string _text = LocalTextData.GetLocalText(6895);
			_text = _text.Replace("@", _data.GetSeasonLocalText());
			
			_objectCoution.SetActive(true);
			_objectCoution.SendMessage( "SetText", _text);
			_colliderButton.enabled = false;				
		}
		else {
			int _checkSeasonType = _data.GetCheckSeasonType();
			int _checkBattleLevel = 0;
			int _stageLimit = _data.GetStageLimit();
			
			// A stage limit of 0 means the season has no gate, so the button is enabled.
			if ( _stageLimit != 0) {
				// The button stays locked while the saved stage number is at or below the limit.
				// With a limit of 20, a saved number of 20 is still locked and 21 unlocks it.
				if ( UserCampaignManager.GetStageNumber( _checkSeasonType, _checkBattleLevel ) <= _stageLimit ) {
					
					CampaignModeSeasonData _checkData = CampaignModeData.Data( _checkSeasonType );
					CampaignModeBattleBasic _campaignBattleBasic = _checkData.GetCampaignBattleBasicByNumber( _stageLimit, false );
					
					// If no battle matches the limit number, the generic unopened message is shown
					// instead of a stage name.
					if ( _campaignBattleBasic == null ) {
						
						string _text = LocalTextData.GetLocalText(6895);
						_text = _text.Replace("@", _data.GetSeasonLocalText());
						
						_objectCoution.SetActive(true);
						_objectCoution.SendMessage( "SetText", _text);
						
						_colliderButton.enabled = false;							
					}
					else {
						
						int _chapterIndex = _campaignBattleBasic._chapterIndex;
						int _stageIndex = _checkData.GetChapterStageNumberByNumber(_stageLimit);
						
						StringBuilder _builder = new StringBuilder();
						_builder.Length = 0;
						_builder.Append(LocalTextData.GetLocalText(1467));
						_builder = _builder.Replace("$", _checkData.GetSeasonLocalText()); // 시즌명
						
						string _stage = string.Empty;
						
						// The difficulty label is picked the same way as on the battle button:
						// level 0 gets one text, any other level gets the other.
						if ( _checkBattleLevel == 0 ) {
							_stage = string.Format( "[{0}]", LocalTextData.GetLocalText(1191) );
						}
						else {
							_stage = string.Format( "[{0}]", LocalTextData.GetLocalText(1192));
						}
						
						// The placeholders are reordered so the difficulty comes first, for
						// example "[label] 2-5".
						_builder = _builder.Replace("@", string.Format("{2} {0}-{1}", _chapterIndex, _stageIndex, _stage));
						
						_objectCoution.SetActive(true);
						_objectCoution.SendMessage( "SetText", _builder.ToString());
						
						_colliderButton.enabled = false; 
					}					
				}
				else {
					_objectCoution.SetActive(false);
					_colliderButton.enabled = true;
				}
			}
			else {
				_objectCoution.SetActive(false);
				_colliderButton.enabled = true;
			}
		}
	}
	
	public void OnClickModeButton () {
		BlackScene.instance.SetFadeIn(OnClick);
	}
	
	/// <summary>
	/// Runs as the fade-in callback, so the campaign GUI appears only after the screen has faded.
	/// The menu parent is optional.
	/// </summary>
	private void OnClick () {
		
		UserCampaignManager.SetlastSelectModeSeason( (int)_seasonType );
		_objectCampaignModeGUI.SetActive(true);
		
		if ( _objectMenuParent ) {
			_objectMenuParent.SetActive(false);
		}
	}
}
