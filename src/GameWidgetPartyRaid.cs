/*
 * Drives the party raid battle HUD. On Awake it reads the party inventory record and that
 * dungeon's battle basics, shows the dungeon info and wave selector panels, and fills the wave
 * label, arrows, progress bar and dungeon name, icon and level. If there is no party record, the
 * widget deactivates itself. Wave arrow clicks go through SetWave, which stores the displayed wave
 * in PartyRaidManager, rebuilds that wave's enemy deck, restores saved enemy health when the
 * displayed wave is the current one, and refreshes the ready window. EnableWidget and
 * DisableWidget hide panels by moving them off screen rather than deactivating them.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 게임이 진행될 때 HUD 에 출력되는 위젯 스크립트 - 파티 레이드
/// </summary>
public class GameWidgetPartyRaid : MonoBehaviour
{
	// UI Widget Parameter
	#region UI WIDGET PARAMETER

	public GameObject _objectBattleReadyWindow;
    public GameObject _objectBattleReadyExtendStartButton;
    public GameObject _objectDungeonInfo;			// 던전 정보
	public GameObject _objectWaveSelector;			// 웨이브 선택
	public GameObject _objectDungeonName;			// 던전 이름
	public GameObject _objectDungeonIcon;			// 던전 아이콘
	public GameObject _objectDungeonLevel;			// 던전 레벨
	public UIProgressBar _uiProgressBar;			// 던전 클리어 진행율
	public GameObject _objectProgressRate;			// 던전 클리어 진행율 텍스트
	public GameObject _objectWaveText;				// 웨이브             
	public GameObject _objectPrevWaveArrow;			// 이전 웨이브 화살표
	public GameObject _objectNextWaveArrow;			// 다음 웨이브 화살표

	public Vector3 _posOriginDungeonInfo = new Vector3(0.0f, 280.0f, 0.0f);
	public Vector3 _posOriginWaveSelector = new Vector3(250.0f, 155.0f, 0.0f);
	/// <summary>
	/// Off-screen parking position used by MoveScreenOut; MoveScreenIn puts a panel back at one of
	/// the two origin fields above.
	/// </summary>
	private Vector3 _posMove = new Vector3(10000.0f, 0.0f, 0.0f);

	#endregion
	// Logic Parameter
	#region LOGIC PARAMETER

	private PartyInvenBasic _partyInvenBasic;
	private PartyRaidBattleBasic _partyRaidBattleBasic;

	#endregion


	/// <summary>
	/// SetUI disables the next arrow once the maximum wave is shown. This method itself only adds
	/// one to the displayed wave.
	/// </summary>
	public void OnClickNextWave() {
		// Wave browsing is ignored unless battle play is in the normal state.
		if(BattlePlayManager.GetBattlePlayStateType() != BattlePlayStateType.BPST_NORMAL)
			return;
		
		SetWave(PartyRaidManager.CurrentUIDisplayWave+1);
	}
	
	public void OnClickPrevWave() {
		// Same state gate as the next arrow; SetUI stops the previous arrow at the party's current
		// wave.
		if(BattlePlayManager.GetBattlePlayStateType() != BattlePlayStateType.BPST_NORMAL)
			return;
		
		SetWave(PartyRaidManager.CurrentUIDisplayWave-1);
    }
	
	/// <summary>
	/// _partyRaidBattleBasic is assigned only when a party record exists. The other methods use
	/// both fields, so without a record the widget turns itself off instead.
	/// </summary>
	private void Awake() {  
		_partyInvenBasic = BattlePlayManager.GetPartyInvenBasic();
		if(_partyInvenBasic != null) {
			_partyRaidBattleBasic = PartyRaidData.GetPartyRaidBattleBasicByIndex(_partyInvenBasic.DungeonIndex);

			_objectDungeonInfo.SetActive(true);
			_objectWaveSelector.SetActive(true);
			SetWidget();
			SetDungeonInfo();

			StartCoroutine("CheckPlayBossBGM");
		}
		else
		{
			gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Polls once per frame while LoadingManager.IsNotChangeLevel() returns true, then asks the
	/// party record to check boss music.
	/// </summary>
	IEnumerator CheckPlayBossBGM()
	{
		while(LoadingManager.IsNotChangeLevel()){ yield return null; }

		_partyInvenBasic.CheckPlayBossBGM();
	}
		
	// 전투 시작
	private void StartBattle() {
		// Hides both panels with SetActive, unlike DisableWidget, which only moves them off
		// screen.
		_objectDungeonInfo.SetActive(false);
		_objectWaveSelector.SetActive(false);
	}

	private void ShowDungeonInfo() {
		_objectDungeonInfo.SendMessage("SetShow", 0.0f);
	}
	
	/// <summary>
	/// Snaps the display back to the party's current wave and rebuilds its enemy deck. SetWidget,
	/// called from Awake, only refreshes labels, arrows and the progress bar, without touching the
	/// deck.
	/// </summary>
	private void RefreshWidget() {
		SetWave(_partyInvenBasic.CurrentWave);
		SetProgressBar();
	}
	
	private void SetWidget() {
		SetUI(_partyInvenBasic.CurrentWave);
		SetProgressBar();
	}
	
	private void SetDungeonInfo() {
		// The level label is looked up through a text code derived from the party's dungeon level.
		string dungeonLevelText = LocalTextData.GetLocalText(PartyRaidData.GetDungeonLevelTextCode(_partyInvenBasic.DungeonLevel));
		
		_objectDungeonName.SendMessage("SetText", _partyRaidBattleBasic._dungeonNameText);
		_objectDungeonIcon.SendMessage("ChangeSpriteByPath", _partyRaidBattleBasic._dungeonIconPath);
		_objectDungeonLevel.SendMessage("SetText", dungeonLevelText);
		_objectDungeonLevel.SendMessage("SetLevelColor", _partyInvenBasic.DungeonLevel);

		ShowDungeonInfo();
	}
	
	private void SetWave(int _wave) {
		// The wave must be stored before the deck is built, because SetDeckHp compares
		// CurrentUIDisplayWave with the party's current wave to decide whether saved health
		// applies.
		PartyRaidManager.CurrentUIDisplayWave = _wave;

		SetEnemyWaveDeck(_wave);
		SetUI(_wave);
	}

	private void SetEnemyWaveDeck(int _wave)
	{
		// Without enemy play data, neither the deck nor the ready window is updated for the new
		// wave.
		BattlePlayData enemyPlayData = BattlePlayManager.GetEnemyPlayData();
		if(enemyPlayData == null) {
			return;
		}

		// 적 보스 덱 적용
		enemyPlayData.SetWaveDeck(_partyInvenBasic.GetBattleDeckCharList(_wave));

		// Health is restored after the wave deck is set, so it lands on that wave's characters.
		SetDeckHp();

		// 보스는 시퀀스 보정을 해준다.
		enemyPlayData.SetDeckSequenceException();

		// 베틀 리드 창
		_objectBattleReadyWindow.SendMessage("OnEnemyCharDeckInByWave", enemyPlayData.GetBattleCharDataList());
		_objectBattleReadyWindow.SendMessage("UpdateSetEffectList", BattlePlayManager.GetEnemyTeam());
	}

	private void SetUI(int _wave)
	{
		// Text 6515 gets "@" replaced by the wave number, e.g. 3 for wave 3.
		_objectWaveText.SendMessage("SetText", LocalTextData.GetLocalText(6515).Replace("@", _wave.ToString()));
		SetStartButton();
		
		// Going back is allowed only down to the party's current wave. With CurrentWave 2, viewing
		// wave 3 enables it (2 >= 2); viewing wave 2 disables it (1 >= 2 fails).
		bool prevEnable = (_wave-1) >= _partyInvenBasic.CurrentWave;
		// Enabled while wave+1 stays within the maximum wave count for the dungeon level; with a
		// maximum of 5, viewing wave 5 disables it.
		bool nextEnable = (_wave+1) <= _partyRaidBattleBasic.GetMaxWaveCount(_partyInvenBasic.DungeonLevel);

		_objectPrevWaveArrow.SendMessage("SetButtonEnable", prevEnable);
		_objectNextWaveArrow.SendMessage("SetButtonEnable", nextEnable);
	}

	private void SetStartButton()
	{
		// The extended start button is told to refresh only while it is active in the hierarchy.
		if(_objectBattleReadyExtendStartButton.activeInHierarchy)
		{
			_objectBattleReadyExtendStartButton.SendMessage("SetButton");
		}
	}
	
	private void SetDeckHp() {
		// Saved enemy health applies only when the displayed wave is the wave being fought;
		// previewed waves keep the deck's own values.
		if(_partyInvenBasic.CurrentWave == PartyRaidManager.CurrentUIDisplayWave) {
			var enemyHpList = _partyInvenBasic.EnemyHpList;
			var battleCharList = BattlePlayManager.GetEnemyBattleCharList();
			// For each enemy slot i, every saved entry whose _position equals i sets that
			// character's current health. Null slots and slots without a character are skipped.
			for(int i = 0, _count = battleCharList.Count; i < _count; ++i) {
				for(int j = 0; j < enemyHpList.Count; ++j) {
					var battleCharData = battleCharList[i];
					if(enemyHpList[j]._position == i) {
						if(battleCharData == null) continue;
						if(battleCharData.GetChar() == null) continue;

						var totalStat = battleCharData.GetTotalStat();
						totalStat.SetCurrentHealth(enemyHpList[j]._health);
						
						// A character that is dead after its health is restored gets a sequence
						// equal to the enemy list count, e.g. 5 when there are five enemies.
						if(battleCharData.IsDie()) {
							battleCharData.SetSequence((byte)battleCharList.Count);
						}
					}
				}
			}
		}
	}
	
	private void SetProgressBar() {
		// ProgressRate is a percentage: 45 becomes 0.45 on the bar and "45%" in the label.
		_uiProgressBar.value = _partyInvenBasic.ProgressRate / 100.0f;
		_objectProgressRate.SendMessage("SetText", string.Format("{0}%", _partyInvenBasic.ProgressRate));
	}

	
	// Widget Control
	#region WIDGET CONTROL

	private void EnableWidget(int _containType)
	{
		// The int comes from the message sender. Any value other than the two named types brings
		// both panels in.
		switch((GameWidgetPartyRaidContainType)_containType)
		{
			case GameWidgetPartyRaidContainType.PRCT_DUNGEON_INFO:
				MoveScreenIn(_objectDungeonInfo, _posOriginDungeonInfo);
				break;
			case GameWidgetPartyRaidContainType.PRCT_WAVE_SELECT:
				MoveScreenIn(_objectWaveSelector, _posOriginWaveSelector);
				break;
			default:
				MoveScreenIn(_objectDungeonInfo, _posOriginDungeonInfo);
				MoveScreenIn(_objectWaveSelector, _posOriginWaveSelector);
				break;
		}
	}

	private void DisableWidget(int _containType)
	{
		// Mirrors EnableWidget: any unnamed type moves both panels out.
		switch((GameWidgetPartyRaidContainType)_containType)
		{
			case GameWidgetPartyRaidContainType.PRCT_DUNGEON_INFO:
				MoveScreenOut(_objectDungeonInfo);
				break;
			case GameWidgetPartyRaidContainType.PRCT_WAVE_SELECT:
				MoveScreenOut(_objectWaveSelector);
				break;
			default:
				MoveScreenOut(_objectDungeonInfo);
				MoveScreenOut(_objectWaveSelector);
				break;
		}
	}

	#endregion


	#region MOVE

	private void MoveScreenOut(GameObject _obj)
	{
		Transform cacheTransform = _obj.transform;
		// Skips the assignment when the panel is already parked.
		if(cacheTransform.localPosition == _posMove)
			return;

		cacheTransform.localPosition = _posMove;
	}
	
	private void MoveScreenIn(GameObject _obj, Vector3 _origin)
	{
		Transform cacheTransform = _obj.transform;
		cacheTransform.localPosition = _origin;
	}

	#endregion
}
