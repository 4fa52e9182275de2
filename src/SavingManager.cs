/*
 * Runs the persistent power-saving screen and restores the game's sound and vibration settings
 * afterwards. OnEnable captures those settings and mutes them. OnSavinClose writes them back on
 * close, and on disable unless the application is quitting. ShowSavingMode builds the view: either
 * super saving mode with a blind overlay and colour entry 0, or the saved NPC illustration with a
 * chosen theme. It then places the state list according to whether an NPC is showing. The loaded
 * NPC object is kept and reused while its prefab name stays the same.
 */
using UnityEngine;
using System.Collections.Generic;

public class SavingManager : MonoBehaviour
{
    public List<UISprite> _sprColorChangeObject;            // 컬러가 바뀌는 스프라이트 모음
    public List<UILabel>  _labelColorChangeObject;          // 폰트 컬러가 바뀌는 문자 모음
    public List<GameObject> _objectPanelList;               // 휴면모드에 의해 사라지는 popup판넬 제어

    public UISprite    _sprBackground;                     // 평상시 백그라운드
    public GameObject  _objectNpc;                         // NPC 프리팹 안그리기 용
    public GameObject  _objectBlind;                       // 실명오늘
    public GameObject  _objectSavingMode;                  // 절전모드 오브젝트
    public Transform   _tranStateLIst;                     // 절전모드 List Transform 위치
    public Vector3     _onNpcPos;                          // NPC가 표시되고 있을때 List Transform 위치

    private List<SavingIllustSelectBasic> _savingIllustBasicList = new List<SavingIllustSelectBasic>();
    private GameObject _objectNpcprefab;
    private bool _isAppQuit = false;

    /// <summary>
    /// Saved volumes are indexed 0 for effects, 1 for BGM and 2 for voice; the same indices are
    /// used when restoring.
    /// </summary>
    private float[]    _soundVolume = new float[3];
    private bool       _isVibation;

    private void Awake()
    {
        // Kept across scene loads and also registered in the game's own don't-destroy list.
        DontDestroyOnLoad(gameObject);
        GameUtil.AddDontDestroyObject(gameObject);
    }

    private void OnEnable()
    {
        // Registers with the back button handler; OnDisable unregisters it.
        BackButtonManager.OpenWindow(gameObject);

        // The current values are read before being set to zero so that OnSavinClose can put them
        // back.
        _soundVolume[1] = GameSettingManager.GameSettingData.GetGameSoundSettingVolumeByType(GameSettingSliderType.GSST_SOUND_BGM);
        _soundVolume[0] = GameSettingManager.GameSettingData.GetGameSoundSettingVolumeByType(GameSettingSliderType.GSST_SOUND_EFFECTS);
        _soundVolume[2] = GameSettingManager.GameSettingData.GetGameSoundSettingVolumeByType(GameSettingSliderType.GSST_SOUND_VOICE);

        GameSettingManager.GameSettingData.SetGameSettingInfoByType(GameSettingType.GST_SOUND_BGM, 0f);
        GameSettingManager.GameSettingData.SetGameSettingInfoByType(GameSettingType.GST_SOUND_EFFECTS, 0f);
        GameSettingManager.GameSettingData.SetGameSettingInfoByType(GameSettingType.GST_SOUND_VOICE, 0f);

        _isVibation = GameSettingManager.GameSettingData.IsGameSettingStateByType(GameSettingType.GST_VIBRATION);
        GameSettingManager.GameSettingData.SetGameSettingInfoByType(GameSettingType.GST_VIBRATION, 0);
    }

    private void OnDisable()
    {
        // Unity calls OnApplicationQuit before objects are disabled on quit, so the restore and
        // view toggling are skipped while the app shuts down.
        if (_isAppQuit) return;

        BackButtonManager.CloseWindow(gameObject);

        OnSavinClose();
        SetAutoSavingMode(false);
    }

    void OnApplicationQuit()
    {
        _isAppQuit = true;
    }

    public void OnClose() // 팝업창닫기
    {
        // Restores the settings, then deactivates this object. The resulting OnDisable runs the
        // restore once more with the same saved values.
        OnSavinClose();
        OnClickSavingModeRelease();
    }

    void OnSavinClose()
    {
        if (SavingModeControll.instance != null)
        {
            // The controller is notified only if an instance exists; settings are restored either
            // way.
            SavingModeControll.instance.SetFirstAutoSavingMode();
        }

        GameSettingvlueReturn();
    }

    void GameSettingvlueReturn()
    {
        GameSettingManager.GameSettingData.SetGameSettingInfoByType(GameSettingType.GST_SOUND_BGM, _soundVolume[1]);
        GameSettingManager.GameSettingData.SetGameSettingInfoByType(GameSettingType.GST_SOUND_EFFECTS, _soundVolume[0]);
        GameSettingManager.GameSettingData.SetGameSettingInfoByType(GameSettingType.GST_SOUND_VOICE, _soundVolume[2]);
        // Convert.ToInt16 turns the saved vibration flag into 1 or 0.
        GameSettingManager.GameSettingData.SetGameSettingInfoByType(GameSettingType.GST_VIBRATION, System.Convert.ToInt16(_isVibation));
    }

    void ShowSavingMode() // NPC 생성 및 테마
    {
        // IsSuperSavingMode both checks the setting and, when it is on, applies the super saving
        // look itself. In that case the NPC and theme steps are skipped.
        if (!IsSuperSavingMode())
        {
            SetNPCPrefab(); // NPC 생성
            SetThemeMode(); // 배경색 테마 바꾸기
            SetAutoSavingMode(false);
        }        

        // Runs after the NPC step because the list position depends on whether the NPC object
        // ended up active.
        SetPostion(); // 오브젝트 리스트 위치 변경
    }

    

    void SetAutoSavingMode(bool _isBlind)
    {
        _objectBlind.SetActive(_isBlind);
        // With false the blind is inactive, so no message is sent.
        if (_objectBlind.activeInHierarchy)
        {
            _objectBlind.SendMessage("SetColliderEnable", _isBlind);
        }
        
        // Here the saving-mode object is shown exactly when the blind is not.
        _objectSavingMode.SetActive(!_isBlind);        
    }

    public void OnClickSavingModeRelease() // 절전모드 선택 저장 하고 Off (실명모드에서)
    {		
        SetAutoSavingMode(false);
        gameObject.SetActive(false);
    }

    void SetPostion()
    {
        if (_objectNpcprefab != null && _objectNpcprefab.activeInHierarchy)
        {
            _tranStateLIst.localPosition = _onNpcPos;
        }
        else
        {
            _tranStateLIst.localPosition = Vector3.zero;
        }
    }

    void SetNPCPrefab() // NPC 셰팅
    {
        // Prefab resolution order: the saved prefab, else the default group's prefab. If that is
        // also empty or "none", the saved icon decides between a random NPC and no NPC.
        string _strNPCPrefeb = UserDataManager.UserData.GetIdleModeIllustPrefab();

        if (string.IsNullOrEmpty(_strNPCPrefeb)) _strNPCPrefeb = CharGroupData.GetCharGroupByDefaultChar()._npcPrefeb;

        if (string.IsNullOrEmpty(_strNPCPrefeb) || _strNPCPrefeb == "none")
        {
            if (UserDataManager.UserData.GetIdleModeIllustIcon() == IdleModeBasic.GetIdleModeDataBasicList()._idleModeRandomMark)
            {
                SetRandNpcPrefab();
                // Random picks start at the first entry whose sprite name is "none", so entries in
                // front of it are never chosen.
                int _minIndex = _savingIllustBasicList.FindIndex(r => r._strSpriteName == "none"); // _minIndex < _maxIndex
                int _randIndex = Random.Range(_minIndex, _savingIllustBasicList.Count - 1);

                // The picked prefab name then goes through the same load path as a saved prefab.
                if (_savingIllustBasicList[_randIndex] != null) _strNPCPrefeb = _savingIllustBasicList[_randIndex].GetSerchNpcPrefab();
            }
            else // 입그림 뺴기
            {
                // With no prefab and no random mark, the illustration is turned off. The existing
                // NPC is hidden, not destroyed.
                if (_objectNpcprefab != null)
                {
                    _objectNpcprefab.SetActive(false);
                }
                return;
            }
        }

        // The NPC object is reused while its name matches. It is renamed to the prefab name below
        // so this check works on the next call.
        if (_objectNpcprefab == null)
        {
			_objectNpcprefab = ResourceManager.LoadBundleToGameObject( BundleType.Prefab , _strNPCPrefeb );
        }
        else if (_objectNpcprefab.name != _strNPCPrefeb)
        {
			DestroyObject(_objectNpcprefab);
            GameUtil.RemoveDontDestroyObject(_objectNpcprefab);

            _objectNpcprefab = ResourceManager.LoadBundleToGameObject( BundleType.Prefab , _strNPCPrefeb );
        }

        // Loading can return null, in which case nothing is placed.
        if (_objectNpcprefab != null)
        {
            Transform tf = _objectNpcprefab.transform;
            _objectNpcprefab.name = _strNPCPrefeb;
            tf.parent = _objectNpc.transform;
            tf.localScale = Vector3.one;
            tf.localPosition = Vector3.zero;
		
			_objectNpcprefab.SetActive(true);
            
            // Descendants take the layer of _objectNpc.
            StopAnimation(tf, _objectNpc.layer);
        }
    }

    /// <summary>
    /// Walks every descendant depth first. For each one it stops Animation playback, stops the
    /// named coroutines of the rotate and sprite-animation components, and sets the layer to
    /// _layer.
    /// </summary>
    void StopAnimation(Transform _transform, int _layer)
    {
        Animation          animation;
        EffectRotate       _rotate;
        nguiSpriteAnimationEx _nguiSpr;

        for (int i = 0, _max = _transform.childCount; i < _max; i++)
        {
            animation = _transform.GetChild(i).GetComponent<Animation>();
            _rotate = _transform.GetChild(i).GetComponent<EffectRotate>();
            _nguiSpr = _transform.GetChild(i).GetComponent<nguiSpriteAnimationEx>();

            if (animation != null)
            {
                animation.Stop();
                animation = null;
            }

            if (_rotate != null)
            {
                _rotate.StopCoroutine("RotateProcess");
                _rotate = null;
            }

            if (_nguiSpr != null)
            {
                _nguiSpr.StopCoroutine("Process");
                _nguiSpr = null;
            }


            _transform.GetChild(i).gameObject.layer = _layer;

            if (_transform.GetChild(i).childCount != 0) StopAnimation(_transform.GetChild(i), _layer);
        }   
    }

    void SetThemeMode() // 배경색 변경
    {
        IdleModeDataBasic _basic = IdleModeBasic.GetIdleModeDataColorByIndex(UserDataManager.UserData.GetIdleModeTheme());

        // A colour entry whose font is "none" stands for the random theme, and a concrete theme is
        // drawn after its own index. From index 0 with 8 entries, Random.Range(1, 7) gives 1 to 6.
        if (_basic._colorFont == "none") // Rand일 때 0빼고 골를때
        {
            int _random = Random.Range(_basic._index + 1, IdleModeBasic.GetIdleModeDataColorList().Count - 1);
            _basic = IdleModeBasic.GetIdleModeDataColorByIndex(_random);
        }

        for (int i = 0, _max = _sprColorChangeObject.Count; i < _max; i++)
        {
            _sprColorChangeObject[i].color = _basic._fontColor;
        }

        for (int i = 0, _max = _labelColorChangeObject.Count; i < _max; i++)
        {
            _labelColorChangeObject[i].color = _basic._fontColor;
        }

        // Sprites and labels share the font colour; only the background uses the back colour.
        _sprBackground.color = _basic._backColor;
    }

    void SetRandNpcPrefab() // 캐릭터 정보가 없거나 다 못불러올때
    {
        // The list is built once and later random picks reuse it. It holds the same fixed entries
        // as the selection window, but here the group sits at index 2 and the story character at
        // index 3.
        if (_savingIllustBasicList.Count != 0) return;

        _savingIllustBasicList = SavingIllustManager.SetIllustList(_savingIllustBasicList);
        _savingIllustBasicList.Insert(0, new SavingIllustSelectBasic(null, null, null, null, IdleModeBasic.GetIdleModeDataBasicList()._idleModeNoneMark));                                                            // 입그림 안보이게
        _savingIllustBasicList.Insert(1, new SavingIllustSelectBasic(null, null, null, null, IdleModeBasic.GetIdleModeDataBasicList()._idleModeRandomMark));                                                          // 랜덤 일러스트
        _savingIllustBasicList.Insert(2, new SavingIllustSelectBasic(null, null, CharGroupData.GetCharGroupByDefaultChar(), null, "none"));                                                                              // 캐릭터 그룹
        int seasonID = UserCampaignManager.GetLastSelectModeSeason();
        int stageNumber = UserCampaignManager.GetLastPlayStageNumber(seasonID);
        CampaignModeBattleBasic campaignBattleBasic = CampaignModeData.Data(seasonID).GetCampaignBattleBasicByNumber(stageNumber, false);
        _savingIllustBasicList.Insert(3, new SavingIllustSelectBasic(null, null, null, StoryData.GetStoryDataBasicByCode(campaignBattleBasic._storyDataListCode), "none"));    // 캠테이 캐릭터
    }

    // 무조건 튕기기를 방지를 위해 여기서는 예외처리 문은 닫어두기
    #region NEW_SAVING

    bool IsSuperSavingMode()
    {
        // Super saving mode hides the NPC, forces colour entry 0 and shows the blind with its
        // collider disabled. The return value tells ShowSavingMode to skip the normal setup.
        if (GameSettingManager.GameSettingData.IsGameSettingStateByType(GameSettingType.GST_SAVING_MODE))
        {
            if (_objectNpcprefab != null) _objectNpcprefab.SetActive(false);

            // 배경색 변경
            IdleModeDataBasic _basic = IdleModeBasic.GetIdleModeDataColorByIndex(0);

            for (int i = 0, _max = _sprColorChangeObject.Count; i < _max; i++)
                _sprColorChangeObject[i].color = _basic._fontColor;

            for (int i = 0, _max = _labelColorChangeObject.Count; i < _max; i++)
                _labelColorChangeObject[i].color = _basic._fontColor;

            _sprBackground.color = _basic._backColor;

            _objectBlind.SetActive(true);
            _objectBlind.SendMessage("SetColliderEnable", false);
            return true;
        }
        return false;
    }
    #endregion
}
