/*
 * Runs the chapter view of one campaign season: SelectLevel records the chosen difficulty,
 * SetChapterContain fills the star total, chapter labels and stage grid for the stored chapter
 * number, and ChangeLevel switches the difficulty window effects. The grid answers with
 * OnStageSelect, which stores the chosen stage in _campaignBattleBasic and refreshes the
 * background, NPC story, reward icons and battle button. OnStageBattleClick and OnSelectTrigger
 * read that field, so a stage has to be selected before they run. _season, _level and
 * _chapterBasic are shared state that every method reads. Other UI objects are reached through
 * SendMessage by method name, so renaming a receiver breaks the link without any compile error.
 */
using UnityEngine;

public class CampaignContain : MonoBehaviour {
	public GameObject _objectGrid;
	public GameObject _objectStarCountLabel;
	public GameObject _objectChapterLabel;
	public GameObject _objectChapterNameLabel;
	public GameObject _objectTitleSort;
	public GameObject _objectLargeTalkWindow;
	public GameObject _objectPrevButton;
	public GameObject _objectNextButton;
	public GameObject _objectTabWindow;
	public GameObject _objectStageStarter;
	public GameObject _objectMessageBox;
	public GameObject _objectNewChapter;
	public GameObject _obejctHardNewChpater;
	public GameObject _objectNpcStroy;
	public Vector3 _rewardIconFirstPos;
	public Vector3 _rewardIconSecondPos;
	
	public GameObject _objectBattleButton;
	public GameObject _objectCoutionText;

	public GameObject _objectClear;
	public GameObject _objectFirstRewardLabel;
	public GameObject _objectChanceRewardLabel;
	public Vector3 _labelRewardPos;

	public GameObject _objectContainBackgoundMap;
	
	public UIPanel _panelGrid;
	public Animation _animGrid;
	public string _animGridLeftIn = "UI_CampaignModeModalGridLeftIn";
	public string _animGridRigntIn = "UI_CampaignModeModalGridRigntIn";
	/// <summary>
	/// Indexed by difficulty level 0 to 2 in ChangeLevel and OnDisable, so both effect arrays need
	/// at least three entries.
	/// </summary>
	public GameObject[] _objectWindowffect;
	public GameObject[] _objectWindowLineffect;
	public float _fadeSec = 0.5f;


	/// <summary>
	/// Built on first use by CreateIcon together with _objectFirstRewardIcon.
	/// </summary>
	private GameObject _objectChanceRewardIcon;
	private GameObject _objectFirstRewardIcon;
	
	private int _season;
	private StageLevelValue _level;	
	private CampaignModeChapterBasic _chapterBasic;
	private CampaignModeBattleBasic _campaignBattleBasic;
	
	private void SelectWindow () {
	
	}
	
	void OnDisable () {
		// When LoadingManager.IsNotChangeLevel() is true, the effects are left as they are;
		// otherwise all three effect pairs are turned off.
		if ( LoadingManager.IsNotChangeLevel() ) {
			return;		
		}
		for ( int i = 0; i < 3; i++) {
			_objectWindowffect[i].SetActive(false);			
			_objectWindowLineffect[i].SetActive(false);			
		}
	}
	
	/// <summary>
	/// The int is cast straight to StageLevelValue and is also used as an effect index in
	/// ChangeLevel, so it has to be 0, 1 or 2. The level is saved per season before the chapter is
	/// rebuilt.
	/// </summary>
	private void SelectLevel (int _stageLevel) {
		_season = UserCampaignManager.GetLastSelectModeSeason();
		_level = (StageLevelValue)_stageLevel;
		UserCampaignManager.SetSelectChapterLevel(_season, _level);
		SetChapterContain();
		ChangeLevel((int)_level);
	}
	
	private void SetChapterContain () {
		
		if ( _level == StageLevelValue.SLV_LEVEL2
			|| _level == StageLevelValue.SLV_LEVEL3 ) {
			GameUtil.PlayAudio( SoundType.ST_EFFECT, SoundExtendData.Data._campaignHardLevel);
		}
		
		// If no chapter exists for the stored number, the method logs and returns, and the labels,
		// grid and buttons keep whatever they showed before.
		_chapterBasic = CampaignModeData.Data(_season).GetChapterBasicbyIndex(UserCampaignManager.GetSelectChapterNumber(_season));
		if ( _chapterBasic == null ) {
			GameUtil.Log("CampaignContain : _chapterBasic is null" + UserCampaignManager.GetSelectChapterNumber(_season) );
			return;
		}
		int _totalStar = 0;
		// Stage numbers run across the whole season. With a start index of 10 and _stageCount of
		// 5, stars are summed for stages 11 to 15 at the current level.
		int _terminal = CampaignModeData.Data(_season).GetStartIndexByChapter(_chapterBasic._index) + 1;

		for ( int i = 0; i < _chapterBasic._stageCount; i++ ) {
			_totalStar += UserCampaignManager.GetStageClearStar(_season, (int)_level, _terminal++);
		}
		
		// The maximum is three stars per battle, so a chapter with 5 battles shows "n/15".
		_objectStarCountLabel.SendMessage("SetText", string.Format("{0}/{1}", _totalStar, _chapterBasic._campaignModeBattleList.Count * 3));
		_objectChapterLabel.SendMessage("SetText", CampaignModeData.Data(_chapterBasic._seasonType).GetSeasonLocalText() + " " + LocalTextData.GetLocalText(1190) + _chapterBasic._index.ToString());
		_objectChapterNameLabel.SendMessage("SetText", _chapterBasic._chapterName);

		int _lastSelectIndex = UserCampaignManager.GetStageNumber(_season, (int)_level);
		int _lastindex = CampaignModeData.Data(_season).GetLastIndexByChapter(_chapterBasic._index);
		if ( _lastSelectIndex > _lastindex ) {
			_lastSelectIndex = _lastindex;
		}

		_objectGrid.SetActive(true);
		// The level is sent before the list because the grid reads it while building each item's
		// open or locked state.
		_objectGrid.SendMessage("SetCampaignLevel", _level);
		_objectGrid.SendMessage("SetCampaignList", _chapterBasic);
		_objectTitleSort.SendMessage("Sort");

		// Chapter indexes start at 1, so Previous is hidden on chapter 1. Next is hidden once the
		// index reaches the chapter count.
		if ( _chapterBasic._index <= 1 ) {
			_objectPrevButton.SetActive(false);
		}
		else {
			_objectPrevButton.SetActive(true);
		}
		
		if ( _chapterBasic._index < CampaignModeData.Data(_season).GetChapterBasicCount() ) {
			_objectNextButton.SetActive(true);
		}
		else {
			_objectNextButton.SetActive(false);
		}
		
		CheckNewChapter();
		
	}
	
	/// <summary>
	/// The grid moves its focus marker and then calls back OnStageSelect on this object.
	/// </summary>
	private void SetTargetStageByBasic (CampaignModeBattleBasic _battleBasic) {
		_objectGrid.SendMessage("OnStageSelectGridItem", _battleBasic);
	}
	
	private void OnStageSelect (CampaignModeBattleBasic _battleBasic) {
		// The stage is stored first because SetRewardIcon and SetBattleButton both read
		// _campaignBattleBasic.
		_campaignBattleBasic = _battleBasic;
		_objectContainBackgoundMap.SendMessage( "ChangeSpriteByPath", BackgroundMapData.GetUiMapPath(_campaignBattleBasic._battleMapIndex) );
		OnStroy(_campaignBattleBasic._storyDataListCode);
		SetRewardIcon();
		SetBattleButton();
	}
	
	private void OnStroy( int _code) {
		StoryDataBasic _basic = StoryData.GetStoryDataBasicByCode(_code);
		_objectNpcStroy.SendMessage("ShowNpc", _basic);
	}

	private void SetRewardIcon () {
		CreateIcon();
		
		// The clear mark and both icons are hidden first, so a stage without a matching box shows
		// nothing instead of the previous stage's reward.
		_objectClear.SetActive(false);
		
		_objectFirstRewardIcon.SetActive(false);
		_objectChanceRewardIcon.SetActive(false);
		
		if ( _campaignBattleBasic != null ) {
			RandomBoxBasic _basic = null;
			
			// The chance reward is shown only when the stage has a chance path for this level and
			// its box code resolves to a RandomBoxBasic.
			if ( !string.IsNullOrEmpty(_campaignBattleBasic.GetChancePath(_level) ) ) {
				_basic = RandomBoxData.GetRandomBoxBasic(_campaignBattleBasic.GetResultWinRandomBoxCode(_level));
				if ( _basic != null ) {
					_objectChanceRewardIcon.SetActive(true);
					_objectChanceRewardIcon.SendMessage("SetRandomBoxBasic", _basic);
				}				
			}
			
			_basic = RandomBoxData.GetRandomBoxBasic(_campaignBattleBasic.GetFirstWinRandomBoxCode(_level));
			if ( _basic != null ) {
				_objectFirstRewardIcon.SetActive(true);
				_objectFirstRewardIcon.SendMessage("SetRandomBoxBasic", _basic);
				// A stage counts as cleared when its index is below the saved stage number. With a
				// saved number of 7, stages 1 to 6 show the clear mark.
				if ( _campaignBattleBasic._index
					< UserCampaignManager.GetStageNumber(_campaignBattleBasic._seasonType, (int)_level) ) {

					_objectClear.SetActive(true);
				}
			}
		}
	}

	/// <summary>
	/// Reloads the chapter from the stored number and asks the season data for a battle-able stage
	/// at the current level. If none is returned, the previous selection stays.
	/// </summary>
	private void StageAutoSelect () {
		int _selectIndex = UserCampaignManager.GetSelectChapterNumber(_season);
		_chapterBasic = CampaignModeData.Data(_season).GetChapterBasicbyIndex(_selectIndex);
		CampaignModeBattleBasic _battleBasic = CampaignModeData.Data(_season).SelectBattleAbleStage(_chapterBasic, _level);
		if ( _battleBasic != null ) {
			SetTargetStageByBasic(_battleBasic);
		}
	}
	
	/// <summary>
	/// The normal badge is taken from the LEVEL1 flag and the hard badge from the LEVEL2 flag.
	/// Whenever a badge is shown, the current season and _level are marked old.
	/// </summary>
	private void CheckNewChapter () {
		bool _new = IssueManager.IsCampaignStageNew(_season, _chapterBasic._index, StageLevelValue.SLV_LEVEL1);
		_objectNewChapter.SetActive(_new);
		if ( _new ) {
			IssueManager.SetCampaignStageOld( _season, _level);
		}
			
		_new = IssueManager.IsCampaignStageNew(_season, _chapterBasic._index, StageLevelValue.SLV_LEVEL2);
		_obejctHardNewChpater.SetActive( _new );
		if ( _new ) {			
			IssueManager.SetCampaignStageOld( _season, _level);
		}
	}
	
	private void SetBattleButton () {
		int _lastSelectIndex = UserCampaignManager.GetStageNumber(_season, (int)_level);

		_objectCoutionText.SetActive(false);
		_objectBattleButton.SetActive(false);
		
		int _lockLevel = UserCampaignManager.LockLevel(_chapterBasic);
		
		// A stage is playable when the chapter's lock level reaches the current difficulty and its
		// index is no higher than the saved stage number. With a saved number of 7, stage 7 is
		// playable and stage 8 is not.
		if ( _lockLevel >= (int)_level  && _campaignBattleBasic._index <= _lastSelectIndex  ) {
			_objectBattleButton.SetActive(true);
			
			string _levelString = string.Empty;
			
			if ( (int)_level == 0 ) {
				_levelString = LocalTextData.GetLocalText(1191);
			}
			else {
				_levelString = LocalTextData.GetLocalText(1192);
			}
			
			// Builds the difficulty label followed by chapter and stage, for example "<label> 3-4"
			// for the fourth stage of chapter 3.
			string _text = string.Format("{0} {1}-{2}", 
							_levelString,
							_campaignBattleBasic._chapterIndex,  
							CampaignModeData.Data(_season).GetChapterStageNumberByNumber(_campaignBattleBasic._index));
			
			_objectBattleButton.SendMessage( "SetText", _text);
		}			
		else {
			_objectCoutionText.SetActive(true);
			int limitLevel = _chapterBasic.GetLevelLimit(_level);
			// The player-level requirement takes priority over the per-difficulty messages. The
			// text is the limit followed by a localized suffix.
			if (UserDataManager.UserData.GetLevel() < limitLevel) {
				_objectCoutionText.SendMessage("SetText", string.Format("{0} {1}", limitLevel, LocalTextData.GetLocalText(1277)));
			}
			else if ( (int)_level == 0 ) {
				_objectCoutionText.SendMessage( "SetText", LocalTextData.GetLocalText(1194) );
			}						
			else if ( _level == StageLevelValue.SLV_LEVEL2 ) {
				if ( _campaignBattleBasic._index > _lastSelectIndex ) {
					_objectCoutionText.SendMessage( "SetText", LocalTextData.GetLocalText(1194) );
				}
				else {
					_objectCoutionText.SendMessage( "SetText", LocalTextData.GetLocalText(1198) );
				}
			}
			else if ( _level == StageLevelValue.SLV_LEVEL3 ) {
				_objectCoutionText.SendMessage( "SetText", string.Empty );
			}
		}
	}
	
	private void OnSelectTrigger (uint _type) {
		if ( FindObjectManager.instance == null ) {
			return;		
		}
		
		// The level is read back from UserCampaignManager rather than from _level to pick which
		// reward box to preview.
		StageLevelValue stage_level = UserCampaignManager.GetSelectChapterLevel( _season );
		
		// The CTI_CHARICON case does nothing. The other two cases open a card viewer for the
		// chance box or the first-win box of the selected stage.
		switch ( (CampaginRandomIconType) _type ) {
		case CampaginRandomIconType.CTI_CHARICON:
			break;
		case CampaginRandomIconType.CTI_DEFAULT:
			FindObjectManager.instance.SetViewer(new ViewerCardInfo(5, _campaignBattleBasic.GetResultWinRandomBoxCode(stage_level), 1, 0, 0,null, null, "OnCompleteClose" ));		
			break;
		case CampaginRandomIconType.CTI_FIRST_WIN:
			FindObjectManager.instance.SetViewer(new ViewerCardInfo(5, _campaignBattleBasic.GetFirstWinRandomBoxCode(stage_level), 1, 0, 0,null, null, "OnCompleteClose" ));		
			break;			
		}
	}
	
	public void OnStageBattleClick () {
		// The battle is blocked only when an inventory check manager exists and reports that a
		// battle cannot start.
		if ( InventoryMaxCheckManager.instance && !InventoryMaxCheckManager.instance.IsOpenAbleByBattleStartInven() ) 
			return;
		// Any active repeat-battle state is reset before the stage is handed to the starter.
		if (BattleRepeatManager.IsBattleRepeat()) {			
			BattleRepeatManager.Initialize();
		}
		
		_objectStageStarter.SendMessage( "StageBattleReady", _campaignBattleBasic);
	}
	
	public void OnClickPrevChapter () {
		if ( _chapterBasic._index <= 1 ) {
			return;
		}

		
		// The new chapter number must be stored before SetChapterContain and StageAutoSelect run,
		// because both read it back from UserCampaignManager.
		_animGrid.Play(_animGridLeftIn);
		UserCampaignManager.SetSelectChapterNumber(_season, _chapterBasic._index-1);
		SetChapterContain();
		StageAutoSelect();
		
	}
	
	public void OnClickNextChapter () {
		// On the last chapter a message box is shown and the chapter stays unchanged.
		if ( _chapterBasic._index >= CampaignModeData.Data(_season).GetChapterBasicCount() ) {
			_objectMessageBox.SetActive(true);
			_objectMessageBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(1214), null, 
				MsgBoxType.MSG_BASE, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			
			return;
		}
		
		_animGrid.Play(_animGridRigntIn);
		
		UserCampaignManager.SetSelectChapterNumber(_season, _chapterBasic._index+1);
		SetChapterContain();
		StageAutoSelect();
	}
	
	/// <summary>
	/// The parameter hides the _level field. The chosen index fades in, and other effects get
	/// InActiveProcess only if they are currently active in the hierarchy.
	/// </summary>
	private void ChangeLevel ( int _level ) {
		for ( int i = 0; i < 3; i++ ) {
			if ( i == _level ) {
				_objectWindowffect[i].SetActive(true);
				_objectWindowffect[i].SendMessage( "ActiveProcess", _fadeSec);
				
				_objectWindowLineffect[i].SetActive(true);
				_objectWindowLineffect[i].SendMessage( "ActiveProcess", _fadeSec );
			}
			else {
				if ( _objectWindowffect[i].activeInHierarchy ) {
					_objectWindowffect[i].SendMessage("InActiveProcess");
				}
				if ( _objectWindowLineffect[i].activeInHierarchy ) {
					_objectWindowLineffect[i].SendMessage("InActiveProcess");
				}
			}
		}
	}
	
	private void SendMessageBox ( MessageBoxData _data ) {
		if ( _objectMessageBox ) { 
			_objectMessageBox.SetActive(true);
			_objectMessageBox.SendMessage("SetMessageBox", _data );
		}
	}
	
	private void CreateIcon () {
		// Both icons are created together, so checking one of them is enough to run this block
		// only once.
		if ( _objectChanceRewardIcon == null ) {			
			_objectChanceRewardIcon = Instantiate(Resources.Load("Prefabs/Icon/ItemIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
			Transform _transform = _objectChanceRewardIcon.transform;
			_transform.parent = transform;
			_transform.localScale = new Vector3(0.65f, 0.65f, 1 );
			_transform.localPosition = _rewardIconSecondPos;
			
			// The reward labels are reparented under their icons so they keep _labelRewardPos
			// relative to each icon.
			Transform _labelTransform = _objectChanceRewardLabel.transform;
			_labelTransform.parent = _transform;
			_labelTransform.localPosition = _labelRewardPos;
			
			_objectFirstRewardIcon = Instantiate(Resources.Load("Prefabs/Icon/ItemIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
			_transform = _objectFirstRewardIcon.transform;
			_transform.parent = transform;			
			_transform.localScale = new Vector3(0.65f, 0.65f, 1 );
			_transform.localPosition = _rewardIconFirstPos;
			
			_labelTransform = _objectFirstRewardLabel.transform;
			_labelTransform.parent = _transform;
			_labelTransform.localPosition = _labelRewardPos;
			
			_objectChanceRewardIcon.SetActive(true);
			_objectFirstRewardIcon.SetActive(true);
			
			// This object is registered as the icons' event trigger target. The chance icon gets
			// unique index 0 and the first-win icon gets 2.
			_objectChanceRewardIcon.SendMessage( "SetEventTrigger", gameObject );
			_objectFirstRewardIcon.SendMessage( "SetEventTrigger", gameObject );
			
			_objectChanceRewardIcon.SendMessage("SetUniqueIndex", GameUtil.ParseUInt(0) );
			_objectFirstRewardIcon.SendMessage("SetUniqueIndex", GameUtil.ParseUInt(2) );

			_objectChanceRewardLabel.SetActive(true);
			_objectFirstRewardLabel.SetActive(true);
		}
	}
}
