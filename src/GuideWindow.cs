/*
 * Drives a tabbed guide book. Awake titles the tab buttons from GuideData and loads the guide
 * lists grouped by tab key. Choosing a tab refills the grid for that key. A selection reported
 * through SelectTarget updates the labels, the prev/next buttons, the shortcut and the preview. An
 * index chosen in advance, for example when arriving from a quest, is held until
 * ReplaceGridEnableComplete passes it to the grid, and is then reset to 0. Disabling the window
 * hides the preview and forgets its name, so reopening shows it again.
 */
using System.Collections.Generic;
using UnityEngine;

public class GuideWindow : MonoBehaviour
{
	public GameObject[] _tabButtonList;
	public GameObject _objectGrid;
	public GameObject _objectUiMoveController;
	public GameObject _objectShortCutButton;
	public GameObject _objectNextGuideButton;
	public GameObject _objectPrevGuideButton;
	public Transform _prefabsParent;
	public UILabel _labelTitle;
	public UILabel _labelInfo;
	public Vector3 _prefabsPos = Vector3.zero;

	GameObject _objectPrefabs; // 퀘스트 보상 등을 보여줄 연출물
	GuideItemBasic _selectGuideBasic = null;

	private Dictionary<string, GameObject> _prefabsContainDic = new Dictionary<string, GameObject>();
	private string _prefabsName = string.Empty;
	/// <summary>
	/// Tab key mapped to that tab's ordered guide items; the list order decides whether prev/next
	/// are enabled.
	/// </summary>
	private Dictionary<int, List<GuideItemBasic>> _dictionaryList;
	/// <summary>
	/// Used until CurrentSelectIndex picks another tab.
	/// </summary>
	private int _currentKey = (int)GuideData.GuideTab.ADVENTURE;
	private int _repleaceSelectItemBasicIndex = 0;   // 특정 가이드에서 선택하고자 하는 GuideButton 인덱스값을 변수에 저장. (선택 완료 후 다시 초기화)

	void Awake() {
		List<string> tabTextList = GuideData.GetGuideTabTitleList();
		int tabCount = tabTextList.Count;

		int listCount = _tabButtonList.Length;
		// Extra buttons are hidden and extra titles are ignored: with 5 buttons and 3 titles, the
		// first three get titles and the last two are hidden.
		for(int i = 0; i < listCount; i++)
		{
			if(i < tabCount)
			{
				_tabButtonList[i].SetActive(true);
				_tabButtonList[i].SendMessage("SetTitle", tabTextList[i]);
			}
			else
			{
				_tabButtonList[i].SetActive(false);
			}
		}

		_dictionaryList = GuideData.GetGroupDictionary();
	}

	void OnEnable() {
		// Counts one guide-book mission step each time the window is enabled.
		MissionManager.CompleteMission( (int)mission.MISSION_TYPE.MT_GUIDE_BOOK, 0, 1 );
	}

	void OnDisable() {
		if(_objectPrefabs != null)
		{
			_objectPrefabs.SetActive(false);
		}
		// Clearing the name stops the next SetPrefabs with the same name from returning early, so
		// the cached preview hidden above is shown again.
		_prefabsName = string.Empty;
		_objectShortCutButton.SetActive(false);
	}

	void CurrentSelectIndex(int _index) {
		_currentKey = _index;
		_objectGrid.SetActive(true);
		// _currentKey is set before the grid refills, because SetButtonList looks up the tab's
		// list with this key.
		_objectGrid.SendMessage("InitializeInventory", _currentKey);
	}

	// 퀘스트에서 바로 넘어왔을 경우 표시해줄 GuideCotent 화면을 보여줘야함.
	void SetGuideByDefeatGuideType(int _type) {
		// The index is only stored here; it takes effect when the grid reports that it is ready.
		int arrayIndex = GuideData.GetDefeatGuideItemArrayByType(_type);
		SetRepleaceSelectItemBasicIndex(arrayIndex);
	}

	// 특정 가이드 버튼을 누를때 넘어오는 인덱스값
	void SetRepleaceSelectItemBasicIndex(int _arrayIndex) {
		_repleaceSelectItemBasicIndex = _arrayIndex;
	}

	void ReplaceGridEnableComplete() {
		_objectGrid.SendMessage("OnSelectGuide", _repleaceSelectItemBasicIndex);
		// The pending index is used once. Later grid refreshes send 0 unless a new index is set.
		if(_repleaceSelectItemBasicIndex != 0)
			_repleaceSelectItemBasicIndex = 0;
	}

	void SelectTarget(GuideItemBasic _basic)
	{
		_selectGuideBasic = _basic;

		_labelTitle.text = _selectGuideBasic._nameText;
		_labelInfo.text = _selectGuideBasic._infoText;

		SetButtonList();
		SetPrefabs(_selectGuideBasic._prefabsName);
	}

	private void SetButtonList() {
		_objectShortCutButton.SetActive(false);
		
		// Matches the selected item by _code. With 4 items, a match at 0 enables Next and disables
		// Prev, and a match at 3 does the reverse. If no item matches, both buttons keep their
		// previous state.
		int totalCount = _dictionaryList[_currentKey].Count;
		for(int i = 0; i < totalCount; i++) {
			if(_dictionaryList[_currentKey][i]._code == _selectGuideBasic._code) {
				if(i + 1 < totalCount)
					_objectNextGuideButton.SendMessage("SetButtonEnable", true);
				else
					_objectNextGuideButton.SendMessage("SetButtonEnable", false);

				if(i - 1 >= 0)
					_objectPrevGuideButton.SendMessage("SetButtonEnable", true);
				else
					_objectPrevGuideButton.SendMessage("SetButtonEnable", false);
			}
		}

		// Only the target window type gates the shortcut here. There is no _windowType > 0 check
		// and no new-star-duel or party-raid check, so those types reach the SetActive(true)
		// below.
		if(_selectGuideBasic.GetTransWindowType() != (int)CustomWindow.WindowType.WT_NONE )
		{
			if( _selectGuideBasic.GetTransWindowType() == (int)CustomWindow.WindowType.WT_WORLD_AREA_INFO )
			{
				if( UserCampaignManager.GetStageNumber() <= EscortBattleInfoData.Info._escortPlayLimitCampaignStage )
					return;
			}
			else if( _selectGuideBasic.GetTransWindowType() == (int)CustomWindow.WindowType.WT_TERRITORIAL_WAR )
			{
				//- 기사단 오픈 or 레이드 캠페인 스테이지 몇 스테이지까지 플레이할 경우 오픈
				int openLimitStage = TerritorialData.GetOpenCampaignStageNum();
				// Uses <=, so a stage equal to the open limit still keeps the shortcut hidden.
				if( UserCampaignManager.GetStageNumber() <= openLimitStage )
					return;
			}
			else if( _selectGuideBasic.GetTransWindowType() == (int)CustomWindow.WindowType.WT_GUILD_CREATE )
			{
				if( UserCampaignManager.GetStageNumber() <= UIBanData.GetUiBanBaicList()._guildCreateLimitCampaignStage )
					return;
			}
			else if( _selectGuideBasic.GetTransWindowType() == (int)CustomWindow.WindowType.WT_CAMPAIGN ||
					_selectGuideBasic.GetTransWindowType() == (int)CustomWindow.WindowType.WT_CAMPAIGN_HARD ||
					_selectGuideBasic.GetTransWindowType() == (int)CustomWindow.WindowType.WT_CAMPAIGN_HELL )
			{
				// Every campaign difficulty is checked against mode data 1's season stage and
				// stage limit.
				int itype = 1; // AD 챕터만 설정
				if( UserCampaignManager.GetStageNumber( CampaignModeData.Data( itype ).GetCheckSeasonType()  ) <= CampaignModeData.Data( itype ).GetStageLimit() )
					return;
			}

			_objectShortCutButton.SetActive(true);
		}
	}

	void SetPrefabs(string _name)
	{
		if(_prefabsName == _name) return;
		_prefabsName = _name;

		if(_objectPrefabs != null)
		{
			_objectPrefabs.SetActive(false);
		}

		// A null name skips the cache lookup and the load below. _objectPrefabs then still refers
		// to the previous preview, which has just been hidden.
		if(_name != null && _prefabsContainDic.ContainsKey(_name))
		{
			_objectPrefabs = _prefabsContainDic[_name];
			_objectPrefabs.SetActive(true);
		}
		else
		{
			if(_prefabsName != null)
			{
				_objectPrefabs = Instantiate(Resources.Load("Prefabs/Guide/" + _prefabsName)) as GameObject;
				Transform trans = _objectPrefabs.transform;
				// The preview is placed under _prefabsParent rather than under this window.
				trans.parent = _prefabsParent;
				trans.localPosition = _prefabsPos;
				trans.localScale = Vector3.one;
				_objectPrefabs.SetActive(true);

				_prefabsContainDic.Add(_prefabsName, _objectPrefabs);
			}
		}

		if(_objectPrefabs != null)
		{
			GameUtil.ReverseZPosByTranform(_objectPrefabs.transform);
		}
	}

	public void OnClickShortCut() {
		// Does nothing until both a move controller and a selected topic exist.
		if(_objectUiMoveController == null ||
			_selectGuideBasic == null) {
			return;
		}

		// Passes this window as the object argument of the move request.
		_objectUiMoveController.SendMessage("SelectTarget", new UIMoveControllerBasic(_selectGuideBasic._windowType, 
																					_selectGuideBasic._windowSubIndex, 
																					0, 
																					this.gameObject,
																					string.Empty));
	}

	public void OnClickNextButton() {
		// Only forwards the step; the grid's own list decides which guide comes next.
		_objectGrid.SendMessage("OnNextGuide");
	}

	public void OnClickPrevButton() {
		_objectGrid.SendMessage("OnPrevGuide");
	}
}
