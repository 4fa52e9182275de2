/*
 * Shows the escort target's name, icon and health bar, plus the current stage's button label. Its
 * buttons drive three flows: resetting the escort run for energy, reviving a dead target for
 * currency, and starting the stage battle. _messageType records which question an open message box
 * is asking, so OnMsgOk and OnMsgX can act on the answer, and it returns to NONE when a flow ends.
 * _battleCharData and _charBasic are built once per target and cleared after a successful reset,
 * so the next refresh rebuilds them. Starting a battle goes through a BlackScene fade, configures
 * BattlePlayManager and loads level 7 asynchronously.
 */
using UnityEngine;

public class EscortInformationWindow : MonoBehaviour
{
    #region 멤버 변수
    
    // msgBox UIPanel(GameObject)
    public GameObject _objectMsgBox;
    
    // chashMsgBox UIPanel(GameObject)
    public GameObject _objectChashMessageBox;

    // mapPanel UIPanel(GameObject)
    public GameObject _objectMapPanel;

    // EscortInfoMapManager (GameObject)
    public GameObject _objectMapManager;

    // EscortIcon Object (GameObject)
    public GameObject _objectEscortIcon;

    // 체력바 UISprite
    public UISprite _spriteEscortCurrentHelthBar;

    // EscortName UILabel
    public UILabel _labelEscortName;

    // 현재체력 / 전체체력
    public UILabel _labelEscortHlethText;

    // 버튼 정비 / 단계명
    public UILabel _labelBattleStartButton;
    
    // 전투 시작 버튼 GameObject
    public GameObject _objectBattleStartButton;
    
    // 호령 배치 데이터
    private BattleCharData _battleCharData;

    // 캐릭터 기본데이터
    private CharBasic _charBasic;

    #endregion

    /// <summary>
    /// Holds NONE, EIM_INIT, EIM_TARGET_DIE or EIM_TARGET_HP_RECOVER_ALRAM, telling OnMsgOk and
    /// OnMsgX which prompt the player answered.
    /// </summary>
    private EscortInfomationWindowMessageType _messageType;

    /// <summary>
    /// The map panel and manager are switched on here and off again in OnDisable. InitMapManager is
    /// sent after the window data is filled.
    /// </summary>
    private void OnEnable()
    {
        _objectMapPanel.SetActive(true);
        SetEscortInfoMaionWindow();
        _objectMapManager.SetActive(true);
        _objectMapManager.SendMessage("InitMapManager");
        GameUtil.PlayAudio(SoundType.ST_BGM, SoundExtendData.Data._modeEscort);
    }

    private void OnDisable()
    {
        // When IsNotChangeLevel is true, the method returns at once and leaves coroutines, the map
        // objects and the escort music untouched. Otherwise it stops coroutines, hides the map and
        // switches to the lobby music.
        if (LoadingManager.IsNotChangeLevel() == true)
        {
            return;
        }
        StopAllCoroutines();

        _objectMapManager.SetActive(false);
        _objectMapPanel.SetActive(false);
        if (LoadingManager.IsNotChangeLevel() == false)
        {
            GameUtil.PlayAudio(SoundType.ST_BGM, SoundExtendData.Data._mainLobby);
        }
    }

    private void SetEscortInfoMaionWindow()
    {
        // Refreshing clears any pending prompt, so an answer arriving afterwards matches no case
        // in OnMsgOk.
        _messageType = EscortInfomationWindowMessageType.NONE;

        // Built once from the target's code and level, with 0 as the third argument, and reused
        // until OnCompleteEscortBattleDataInit clears it. Here only its max health and design icon
        // are read.
        if (_battleCharData == null)
        {
            _battleCharData = new BattleCharData(GameUtil.ConvertSimpleByCharCode(
                    EscortBattleManager.GetTargetCharCode(),
                    (short)EscortBattleManager.GetTargetLevel(), 0));
        }

        float _currentHealth = EscortBattleManager.GetTargetCurrentHealth();
        float _maxHealth = _battleCharData.GetMaxHealth();

        // Fill ratio for the bar, so 750 of 1000 gives 0.75. This is float division, so a max of 0
        // yields infinity or NaN instead of an exception.
        float _currentTargetHelthToPercent = _currentHealth / _maxHealth;

        // This name-plus-health text is replaced by the character name below whenever a CharBasic
        // is found, so it stays only when the lookup fails.
        _labelEscortName.text = string.Format("{0} {1}/{2}", LocalTextData.GetLocalText(1338), _currentHealth.ToString(), _maxHealth.ToString());

        _spriteEscortCurrentHelthBar.fillAmount = _currentTargetHelthToPercent;
        // Casting truncates, so 750.9 shows as 750.
        _labelEscortHlethText.text = string.Format("{0}/{1}", ((int)_currentHealth).ToString(), ((int)_maxHealth).ToString());

        if(_charBasic == null)
        {
            _charBasic = CharInfoData.GetCharBasicByCode(EscortBattleManager.GetTargetCharCode());
        }
        if(_charBasic != null)
        {
            _labelEscortName.text = _charBasic._name;
            _objectEscortIcon.SendMessage("ChangeSpriteByPath", _battleCharData.GetCharDesignBasic()._uiIconImageName);
            _objectEscortIcon.SendMessage("MakePixelPerfect");
           
        }

        // The button label always follows the current progress stage.
        SetBattleStartButton();
    }

    private void SetBattleStartButton()
    {
        EscortBattlePointBasic _pointBasic = EscortBattleInfoData.GetPointBasicByIndex(EscortBattleManager.GetProgressStage());
        _labelBattleStartButton.text = _pointBasic._name;
    }

    // 구출 부대  초기화 이벤트
    public void OnClickEscortInit()
    {
        // 에너지 부족시
        if (UserDataManager.DailyData.GetEnergy() < EscortBattleInfoData.Info._initEscortEnergyPoint)
        {
            // When energy is too low for a reset, a plain notice is shown with NONE pending, so no
            // reset follows.
            _messageType = EscortInfomationWindowMessageType.NONE;
            _objectMsgBox.SetActive(true);
            _objectMsgBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(169)
                , null, MsgBoxType.MSG_BASE, 1.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
            return;
        }

        // Set before the yes/no box, so OnMsgOk sends the reset request and OnMsgX only clears the
        // state.
        _messageType = EscortInfomationWindowMessageType.EIM_INIT;
        string _initRetyr = LocalTextData.GetLocalText(1331);
        // The "$" in the text is replaced by the reset cost, so a cost of 10 puts "10" there.
        _initRetyr = _initRetyr.Replace("$", EscortBattleInfoData.Info._initEscortEnergyPoint.ToString());
        _objectMsgBox.SetActive(true);
        _objectMsgBox.SendMessage("SetMessageBox", new MessageBoxData(_initRetyr, gameObject, MsgBoxType.MSG_YESNO, 0.0f, 2178, 1693));
    }

    // 구출 부대, 단계 별 전투 시작 이벤트
    public void OnClickEscortBattleStart()
    {
        EscortBattlePointBasic _pointBasic = EscortBattleInfoData.GetPointBasicByIndex(EscortBattleManager.GetProgressStage());
        // Zone types 0 and 2 make the button do nothing, and type 3 only shows a notice. Any other
        // type goes on to the health check.
        if((_pointBasic._zoneType == 0) || 
            (_pointBasic._zoneType == 2))
        {
            return;
        }
        
        if (_pointBasic._zoneType == 3)
        {
            _objectMsgBox.SetActive(true);
            _objectMsgBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(1339)
                , null, MsgBoxType.MSG_BASE, 1.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
            return;
        }
        // A target at 0 health or less must be revived before battle. EIM_TARGET_DIE routes the
        // currency box answer to the matching case in OnMsgOk or OnMsgX.
        if (EscortBattleManager.GetTargetCurrentHealth() <= 0)
        {
            _messageType = EscortInfomationWindowMessageType.EIM_TARGET_DIE;

            // Cost is the base count plus the truncated product of create value and constant: base
            // 50, value 3 and constant 10.5 give 50 + 31 = 81. OnMsgOk recomputes it the same way.
            int _needGoods = EscortBattleInfoData.Info._escortTargetRevivalGoodsCount + (int) (EscortBattleManager.GetCreateValue() * EscortBattleInfoData.Info._escortTargetRevivalGoodsConstant);

            _objectChashMessageBox.SetActive(true);
            _objectChashMessageBox.SendMessage("SetMessageBox", new CurrencyUseMessageBoxData(LocalTextData.GetLocalText(1330),
                (ElementType)EscortBattleInfoData.Info._escortTargetRevivalGoodsType, 0, _needGoods, gameObject, 1334, 1333));
            return;
        }
        // LoadBattleViewScene is passed as the fade callback, so the battle is set up only after
        // the fade.
        BlackScene.instance.SetFadeIn(LoadBattleViewScene);
    }

    // 전투에 대한 정보를 저장하고 전투 장면으로..
    private void LoadBattleViewScene()
    {
        // The point is read again at callback time, and a missing point aborts without loading.
        EscortBattlePointBasic _pointData = EscortBattleInfoData.GetPointBasicByIndex(EscortBattleManager.GetProgressStage());
        if(_pointData == null)
        {
            return;
        }

        BattlePlayManager.SetBackgroundMapIndex(_pointData._battleMapIndex);
        BattlePlayManager.SetBattleModeType(BattleModeType.BATTLE_MODE_ESCORT, true);
        BattlePlayManager.SetPlayDataByEscort(_pointData);
        // Seeding with the run seed plus the stage (1000 + 3 = 1003) gives each stage its own
        // repeatable random sequence.
        PlayRandomManager.CreateRandom(EscortBattleManager.GetRandomSeed() + EscortBattleManager.GetProgressStage());
        // Map index, mode and play data are all set before StartBattle, and the level load reads
        // the map index just set.
        BattlePlayManager.StartBattle();

        LoadingManager.LoadLevelAsync(
            7,
            BackgroundMapData.GetUiMapPath(BattlePlayManager.GetBackgroundMapIndex()));
    }

    // 전투 부대 초기화 이벤트 메세지 핸들러
    private void OnMsgOk()
    {
        // Handles the confirm button of whichever prompt _messageType records. NONE does nothing.
        switch (_messageType)
        {
        case EscortInfomationWindowMessageType.EIM_INIT:    
            _messageType = EscortInfomationWindowMessageType.NONE;
            // Energy is checked again on confirm. If it is short, the notice is shown instead of
            // sending the request.
            if (UserDataManager.DailyData.GetEnergy() < EscortBattleInfoData.Info._initEscortEnergyPoint)
            {
                _objectMsgBox.SetActive(true);
                _objectMsgBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(169)
                    , null, MsgBoxType.MSG_BASE, 1.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
            }
            else
            {
                // On success the request calls OnCompleteEscortBattleDataInit.
                WebServerModule.instance.Request(new EscortBattleDataInit(
                    _objectMsgBox, OnCompleteEscortBattleDataInit));
            }
            break;
        case EscortInfomationWindowMessageType.EIM_TARGET_DIE:
            int _needGoods = 0;
            int _maxGoodsCount = 0;
            int _goodsType = 0; 

            _needGoods = EscortBattleInfoData.Info._escortTargetRevivalGoodsCount + (int)(EscortBattleManager.GetCreateValue() * EscortBattleInfoData.Info._escortTargetRevivalGoodsConstant);
            _goodsType = EscortBattleInfoData.Info._escortTargetRevivalGoodsType;

           

            // The owned amount of the revival currency is compared with the recomputed cost. If it
            // is short, a self-closing notice appears and no request is sent.
            _maxGoodsCount = UserDataManager.UserData.GetCurrencyCountByElementType(_goodsType);
            if (_maxGoodsCount < _needGoods)
            {
                _messageType = EscortInfomationWindowMessageType.NONE;
                _objectMsgBox.SetActive(true);
                _objectMsgBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetCurrencyMentLack(_goodsType)
                    , null, MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                return;
            }
            // Set before the request, so an OnMsgOk after the success box from
            // OnCompleteEscortTargetHpRecover lands in the case below.
            _messageType = EscortInfomationWindowMessageType.EIM_TARGET_HP_RECOVER_ALRAM;
            
            WebServerModule.instance.Request(new EscortBattleRetry(
                    _objectMsgBox, OnCompleteEscortTargetHpRecover));
            break;
        case EscortInfomationWindowMessageType.EIM_TARGET_HP_RECOVER_ALRAM:
            // Refreshes first so the labels and bar show the recovered health, then retries the
            // battle start, which checks that health again.
            _messageType = EscortInfomationWindowMessageType.NONE;
            // 맵 명을 갱신해 준다.
            SetEscortInfoMaionWindow();
            OnClickEscortBattleStart();
            break; 
        }   
    }

    private void OnMsgX()
    {
        switch(_messageType)
        {
        case EscortInfomationWindowMessageType.EIM_INIT:
        case EscortInfomationWindowMessageType.EIM_TARGET_HP_RECOVER_ALRAM:
            break;
        // Declining a revival falls back to the reset prompt. OnClickEscortInit sets its own
        // _messageType, so this returns instead of resetting it to NONE.
        case EscortInfomationWindowMessageType.EIM_TARGET_DIE:
            OnClickEscortInit();
            return;
        }
        // Reached for EIM_INIT, EIM_TARGET_HP_RECOVER_ALRAM and NONE.
        _messageType = EscortInfomationWindowMessageType.NONE;
    }

    // 구출 부대 초기화 성공
    private void OnCompleteEscortBattleDataInit()
    {
        // Dropping the cached target data makes the next refresh rebuild it for the new target.
        // That refresh runs in InitFadeProcess after the fade.
        _battleCharData = null;
        _charBasic = null;
        BlackScene.instance.SetFadeIn(InitFadeProcess);
    }

    // 구출 부대 타겟 체력 회복 성공
    private void OnCompleteEscortTargetHpRecover()
    {
        // _messageType is still EIM_TARGET_HP_RECOVER_ALRAM here, so an OnMsgOk after this box
        // refreshes the window and retries the battle start.
        _objectMsgBox.SetActive(true);
        _objectMsgBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(1335), gameObject, MsgBoxType.MSG_SHADOW_OK,
            1.0f, new Color32(182, 235, 0, 255), new Color32(70, 198, 0, 255), string.Empty, string.Empty));
    }
    // 구출 부대 초기화를 위한 연출 핸들링
    private void InitFadeProcess()
    {
        // Refreshes the labels first, then reinitializes the map for the reset run.
        SetEscortInfoMaionWindow();
        _objectMapManager.SendMessage("InitMapManager");
    }
}
