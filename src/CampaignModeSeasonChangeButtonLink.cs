/*
 * Sets up a smaller season switch button the same way as the season entry button, but with the
 * small banner and only the title text. Whenever the button is locked, the title is hidden behind
 * the caution text. A click sends SelectTarget to the UI move controller instead of opening a
 * screen.
 */
using UnityEngine;
using System.Text;

public class CampaignModeSeasonChangeButtonLink : MonoBehaviour {
	
	public GameObject _objectParent;
	public GameObject _objectUIMoveController;
	public GameObject _objectCoution;
	public BoxCollider _colliderButton;
	public GameObject _objectNew;
	public GameObject _objectSeasonTitleText;
	public GameObject _objectBackground;
	public CampaignModeSeasonType _seasonType = CampaignModeSeasonType.MAX;
	
	/// <summary>
	/// Unlike the entry button, this one refreshes and sets the new badge only when SetSeasonType
	/// is called; it does nothing in OnEnable.
	/// </summary>
	private void SetSeasonType ( CampaignModeSeasonType _type) {
		_seasonType = _type;		
		SetSeasonButton();
		
		_objectNew.SetActive(false);
		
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
		
		_objectSeasonTitleText.SetActive(true);
		_objectSeasonTitleText.SendMessage( "SetText", _data.GetSeasonTitleLocalText() );
		
		_objectBackground.SendMessage("ChangeSpriteByPath", _data.GetSmallChangeBannerPath() );
		
		// The season is closed, so the caution replaces the title and clicks are disabled.
		if (_data.GetOpenSeason() == 0) {		
			
			string _text = LocalTextData.GetLocalText(6895);
			_text = _text.Replace("@", _data.GetSeasonLocalText());
			
			_objectCoution.SetActive(true);
			_objectCoution.SendMessage( "SetText", _text);
			_colliderButton.enabled = false;
			_objectSeasonTitleText.SetActive(false);
		}
		else {
			int _checkSeasonType = _data.GetCheckSeasonType();
			int _checkBattleLevel = 0;
			int _stageLimit = _data.GetStageLimit();
			
			if ( _stageLimit != 0) {
				// The button stays locked until the saved stage number at difficulty 0 in the
				// check season exceeds the limit. With a limit of 20, a saved number of 21 unlocks
				// it.
				if ( UserCampaignManager.GetStageNumber( _checkSeasonType, _checkBattleLevel ) <= _stageLimit ) {
					
					CampaignModeSeasonData _checkData = CampaignModeData.Data( _checkSeasonType );
					CampaignModeBattleBasic _campaignBattleBasic = _checkData.GetCampaignBattleBasicByNumber( _stageLimit, false );
					
					if ( _campaignBattleBasic == null ) {
						
						string _text = LocalTextData.GetLocalText(6895);
						_text = _text.Replace("@", _data.GetSeasonLocalText());
						
						_objectCoution.SetActive(true);
						_objectCoution.SendMessage( "SetText", _text);
						
						_colliderButton.enabled = false;		
						_objectSeasonTitleText.SetActive(false);
					}
					else {
						
						int _chapterIndex = _campaignBattleBasic._chapterIndex;
						int _stageIndex = _checkData.GetChapterStageNumberByNumber(_stageLimit);
						
						StringBuilder _builder = new StringBuilder();
						_builder.Length = 0;
						// In this template, "@" takes the check season's name and "#" takes
						// "chapter-stage", for example "2-5", with no difficulty label.
						_builder.Append(LocalTextData.GetLocalText(6894));
						_builder = _builder.Replace("@", _checkData.GetSeasonLocalText()); // 시즌명
						_builder = _builder.Replace( "#", string.Format("{0}-{1}", _chapterIndex, _stageIndex) ); // 스테이지명
						
						_objectCoution.SetActive(true);
						_objectCoution.SendMessage( "SetText", _builder.ToString());
						
						_colliderButton.enabled = false; 
						
						_objectSeasonTitleText.SetActive(false);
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
	
	/// <summary>
	/// Season 1 sends 1 and season 2 sends 44. Any other type keeps the default of 1.
	/// </summary>
	public void OnClickModeButton () {
		int _idx = 1;
		switch (_seasonType) {
			case CampaignModeSeasonType.CMST_SEASON_1: _idx = 1; break;
			case CampaignModeSeasonType.CMST_SEASON_2: _idx = 44; break;
		}
		_objectUIMoveController.SendMessage("SelectTarget", new UIMoveControllerBasic(_idx, 0, 0, null, string.Empty));
	}
	
}
