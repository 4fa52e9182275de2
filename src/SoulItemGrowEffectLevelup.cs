/*
 * Plays the soul item growth result sequence one upgraded item at a time, then lists all of them
 * together. SetEffect, called by message, keeps only requests that have a target index, item info
 * and effect data. It collects at most as many target indices as there are result icons built in
 * Awake, then starts the chain. Each SetLevelUpResultEffect step animates one item: the EXP gauge
 * fills over time by simulating level-ups, and on a level gain the stat values count up and the
 * increase is shown. WaitNextEffect then moves on to the next item. Skip jumps to the last item,
 * and LevelUpEffectEnd clears _isLevelUpEvent so the close and result buttons work again.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SoulItemGrowEffectLevelup : MonoBehaviour
{
    /// <summary>
    /// These arrays hold two entries each, one per main stat row of the item.
    /// </summary>
    public UISprite[]		_spriteTypeIcon = new UISprite[2];
    public UILabel[]		_labelTypeTitle = new UILabel[2];
    public GameObject[]		_objectTypeValue = new GameObject[2];
    public GameObject[]		_objectTypeAddValue = new GameObject[2];
    public GameObject[]		_objectTypeValueSort = new GameObject[2];
    public GameObject[]		_objectMainSupportPer = new GameObject[2];
    public GameObject[]		_objectAddSupportPer = new GameObject[2];
    public GameObject		_objectLevelup;
    public GameObject		_objectButtonClose;
    public GameObject		_objectSkipButton;
    public GameObject		_objectButtonResult;
    public Animation        _animParent;

    public GameObject       _objectSoulItem;
    public GameObject       _objectSoulItemBackground;
    public GameObject       _objectSoulItemIconParent;
    public GameObject       _objectLevel;
    public Transform        _transformGauge;
    public UILabel          _objectExpRate;
    public GameObject       _objectSoulItemLevelupSuccessEffect;
    /// <summary>
    /// Sprite names indexed directly by stat type value, so every type in use needs an entry within
    /// the array's length.
    /// </summary>
    public string[]			_statTypeIconName = new string[10];

    /// <summary>
    /// Awake builds one result icon per transform; that count caps how many upgraded items are
    /// listed.
    /// </summary>
    public Transform[]      _transformSoulItemIconArray;                    // 강화 성공한 리스트 Parent

    private List<GameObject> _soulItemIconList = new List<GameObject>();
    /// <summary>
    /// Target indices of upgraded items in display order; _listArray is the position of the next
    /// one to play.
    /// </summary>
    private List<uint> _levelupSuccesList = new List<uint>();
    private List<SoulItemGrowthUpRequestData> _growthUpRequestDataList = new List<SoulItemGrowthUpRequestData>();

    /// <summary>
    /// _secNormalExpertUpSec is copied into _progressSec as the gauge fill duration;
    /// _levelUpWaitTime is the delay before the next item plays.
    /// </summary>
    public float _defaultExpertUpSec = 2f;
    public float _bonusExpertUpSec = 1f;
    public float _bonusEffectSec = 1.5f;

    public float _secNormalExpertUpSec = 2f;
    public float _secBonusExpertUpSec = 1f;
    private float _progressSec = 5f;
    private float _levelUpWaitTime = 3.5f;
    /// <summary>
    /// True while a sequence runs; OnClose and OnResultPopupClose do nothing while it is set.
    /// </summary>
    private bool  _isLevelUpEvent = false;

    private GameObject _eventTrigger;
    private SoulItemBasic _itemBasic;
    private SoulItemGrowthBasic _growthBasic;
    private int _listArray = 0;
    private int _maxLevel = 0;
    private int _currentLevel = 0;
    /// <summary>
    /// EXP before growth, EXP added by growth, and EXP the current level requires.
    /// </summary>
    private float _beforeExpert = 0;
    private float _addExpert = 0;
    private float _nextMaxExperience = 0;
    private int _mainType1 = 0;
    private int _mainType2 = 0;
    private float _beforeMain1Value = 0;
    private float _beforeMain2Value = 0;

    private void    Awake()
    {
        InitSoulItemIcon();
    }

    // 강화 성공한 아이템 리스트 초기화
    private void    InitSoulItemIcon()
    {
        // With no transforms assigned, no result icons are built and SetEffect collects no
        // indices.
        if (null == _transformSoulItemIconArray)
        {
            return;
        }

        for (int i = 0, count = _transformSoulItemIconArray.Length; i < count; ++i)
        {
            GameObject tempObject = Instantiate(Resources.Load("Prefabs/SoulItemWindow/GrowEffectLevelupSoulItemItem", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
            Transform tempTransform = tempObject.transform;
            tempTransform.parent = _transformSoulItemIconArray[i];
            tempTransform.localScale = Vector3.one;
            tempTransform.localPosition = Vector3.zero;
            _soulItemIconList.Add(tempObject);
        }
    }

    private void    OnEnable()
    {
        // Every enable starts with buttons, the level-up banner and all stat rows hidden; the
        // sequence shows them as needed.
        _objectLevelup.SetActive(false);
        _objectSkipButton.SetActive(false);
        _objectButtonClose.SetActive(false);
        _objectButtonResult.SetActive(false);
        _objectSoulItemIconParent.SetActive(true);
        _objectSoulItemLevelupSuccessEffect.SetActive(false);

        for (int i = 0, count = 2; i < count; ++i)
        {
            _spriteTypeIcon[i].gameObject.SetActive(false);
            _labelTypeTitle[i].gameObject.SetActive(false);
            _objectTypeValue[i].SetActive(false);
            _objectTypeAddValue[i].SetActive(false);
            _objectTypeValueSort[i].SetActive(false);
            _objectMainSupportPer[i].SetActive(false);
            _objectAddSupportPer[i].SetActive(false);
        }
    }

    // 콜백 함수 할당
    private void    SetEventTrigger(GameObject _object)
    {
        _eventTrigger = _object;
    }

    // 닫기
    public void     OnClose()
    {
        // Ignored during the sequence. Otherwise it notifies the trigger object with
        // OnCloseGrowEffect and hides this window.
        if (false == _isLevelUpEvent)
        {
            if (null != _eventTrigger)
            {
                _eventTrigger.SendMessage("OnCloseGrowEffect");
            }
            gameObject.SetActive(false);
        }
    }

    public void     OnResultPopupClose()
    {
        if (false == _isLevelUpEvent)
        {
            _objectSoulItemIconParent.SetActive(false);
        }
    }

    // 건너뛰기
    public void     OnClickSkip()
    {
        // Stops every running coroutine (gauge, count-up and wait) and points at the last upgraded
        // item. It ends the sequence first, so the close and result buttons appear at once while
        // that last item replays.
        StopAllCoroutines();
        _listArray = _levelupSuccesList.Count - 1;
        LevelUpEffectEnd();
        SoulItemGrowthUpRequestData _requestData = _growthUpRequestDataList.Find(r => r.TargetIndex == _levelupSuccesList[_listArray]);
        if (null != _requestData && null != _requestData.SoulItemInfo && null != _requestData.GetGrowEffectWindowData())
        {
            SetLevelUpProcessData(_requestData);
        }
        _objectSkipButton.SetActive(false);
    }

    // 강화 성공 효과
    private void    SetEffect(List<SoulItemGrowthUpRequestData> _dataList)
    {

        // 연출 진행 체크
        _isLevelUpEvent = true;

        // 패킷이 들어온 연출값 변환
        _growthUpRequestDataList.Clear();

        for (int i = 0, count = _dataList.Count; i < count; ++i)
        {
            // Requests with target index 0, no item info or no effect data are dropped before
            // anything plays.
            if (0 == _dataList[i].TargetIndex)
            {
                continue;
            }

            // recv 데이터 값과 다르다면 ( 방어 코드 )
            if (null == _dataList[i].SoulItemInfo)
            {
                continue;
            }

            // 연출 데이터가 없다면
            if (null == _dataList[i].GetGrowEffectWindowData())
            {
                continue;
            }

            // 연출용 리스트만들기
            _growthUpRequestDataList.Add(_dataList[i]);
        }

        // 강화된 인덱스 리스트 만들기
        _levelupSuccesList.Clear();
        for (int i = 0, count = _growthUpRequestDataList.Count; i < count; ++i)
        {
            // The list is capped at the icon count; for example, 5 valid requests with 3 icons
            // give 3 indices.
            if (i >= _soulItemIconList.Count)
            {
                break;
            }

            // 강화 실패한 인덱스 pass
            if (_growthUpRequestDataList[i].TargetIndex == 0)
            {
                continue;
            }

            _levelupSuccesList.Add(_growthUpRequestDataList[i].TargetIndex);
        }

        _objectSoulItemIconParent.SetActive(false);
        _listArray = 0;

        SetLevelUpResultEffect();
        StartCoroutine("PlayEffectSound");
    }

    private void    SetLevelUpResultEffect()
    {
        // Plays one item per call and advances _listArray. Running past the end, or reaching an
        // entry that is not found or lacks data, ends the sequence.
        if (_listArray < _levelupSuccesList.Count)
        {
            SoulItemGrowthUpRequestData _requestData = _growthUpRequestDataList.Find(r => r.TargetIndex == _levelupSuccesList[_listArray]);
            _listArray += 1;

            if (null != _requestData)
            {
                if (null != _requestData.GetGrowEffectWindowData() && null != _requestData.SoulItemInfo)
                {
                    SetLevelUpProcessData(_requestData);
                    StopCoroutine("WaitNextEffect");
                    // Restarting the wait keeps a single pending advance; after _levelUpWaitTime
                    // the next item plays.
                    StartCoroutine("WaitNextEffect", _levelUpWaitTime);
                    // Skip is offered only when more than one item was upgraded.
                    if (1 < _levelupSuccesList.Count)
                    {
                        _objectSkipButton.SetActive(true);
                    }
                }
                else
                {
                    LevelUpEffectEnd();
                }
            }
            else
            {
                LevelUpEffectEnd();
            }
        }
        else
        {
            LevelUpEffectEnd();
        }
    }

    // 강화 처리 정보 설정
    private void    SetLevelUpProcessData(SoulItemGrowthUpRequestData _requestData)
    {
        // Resets the wait for every item, then restarts the parent animation from its beginning.
        _levelUpWaitTime = 3.5f;
        _animParent.Stop();
        _animParent.Play();

        // 강화전 정보
        _itemBasic = _requestData.SoulItemInfo.GetBasic();
        _maxLevel = _itemBasic.GetMaxLevel();
        // The effect data holds the level before growth in value1, EXP before growth in value2,
        // and EXP added in value3.
        _currentLevel = (int)_requestData.GetGrowEffectWindowData().GetValue1();
        _beforeExpert = _requestData.GetGrowEffectWindowData().GetValue2();
        _addExpert = _requestData.GetGrowEffectWindowData().GetValue3();
        // Caps the added EXP at what remains up to max level. For example, at level 8 of 10 with
        // requirements 100 and 150 and 30 EXP already held, the remainder is 250-30=220, so an add
        // of 300 becomes 220.
        _addExpert = Mathf.Min(GetRemainMaxLevelExperience() - _beforeExpert, _addExpert);
        _nextMaxExperience = _itemBasic.GetStuffNextExpValue(_currentLevel);
        float _expertRate = (float)_beforeExpert / _nextMaxExperience;

        // 강화 전 설정
        _objectSoulItem.SetActive(true);
        _objectSoulItem.SendMessage("ChangeSpriteByPath", _itemBasic._iconImagePath);

        string _backgroundPath = string.Empty;
        // The max-level background variant is used when the starting level is already the maximum.
        if (_itemBasic.IsMaxLevel(_currentLevel))
        {
            _backgroundPath = SoulItemInfoData.GetBackgroundMaxPathByType(_itemBasic._slot);
        }
        else
        {
            _backgroundPath = SoulItemInfoData.GetBackgroundPathByType(_itemBasic._slot);
        }
        _objectSoulItemBackground.SendMessage("ChangeSpriteByPath", _backgroundPath);

        _objectLevel.SendMessage("SetText", _currentLevel.ToString());
        SetExpertValue(_expertRate);
        // Growth stats at the starting level become the "before" values for the count-up and for
        // the increase text.
        _growthBasic = _itemBasic.GetGrowthBasicByLevel(_currentLevel);
        _mainType1 = _growthBasic._type1;
        _mainType2 = _growthBasic._type2;
        _beforeMain1Value = _growthBasic._value1;
        _beforeMain2Value = _growthBasic._value2;

        // 타입값이 있다면 스프라이트 변경
        if (0 != _mainType1 && 0 != _beforeMain1Value)
        {
            // Icons are swapped only for stats whose type and value are both non-zero.
            _spriteTypeIcon[0].spriteName = _statTypeIconName[_mainType1];
        }

        if (0 != _mainType2 && 0 != _beforeMain2Value)
        {
            _spriteTypeIcon[1].spriteName = _statTypeIconName[_mainType2];
        }

        // 퇸값 초기화
        for (int i = 0, count = 2; i < count; ++i)
        {
            // Hides every stat row, then SetCharStatData(false) shows the before values for
            // non-zero stats.
            _spriteTypeIcon[i].gameObject.SetActive(false);
            _labelTypeTitle[i].gameObject.SetActive(false);
            _objectTypeValue[i].SetActive(false);
            _objectTypeAddValue[i].SetActive(false);
            _objectTypeValueSort[i].SetActive(false);
            _objectMainSupportPer[i].SetActive(false);
            _objectAddSupportPer[i].SetActive(false);
        }
        SetCharStatData(false);

        // Runs the gauge animation as its own coroutine, which OnClickSkip can stop.
        StartCoroutine("StartLevelUpProcess", _requestData.GetGrowEffectWindowData());
    }

    // 레벨업 연출 끝
    private void    LevelUpEffectEnd()
    {
        // Re-enables the close and result buttons; the icon list appears only when more than one
        // item was upgraded.
        _isLevelUpEvent = false;
        _objectSkipButton.SetActive(false);
        _objectButtonClose.SetActive(true);
        _objectButtonResult.SetActive(true);

        if (_levelupSuccesList.Count > 1)
        {
            OnSoulItemIconList();
        }
    }

    public void     OnSoulItemIconList()
    {
        // Fills the result icons in request order, skipping entries without effect data, up to the
        // icon count. Any leftover icons receive SetEmpty with false.
        _objectSoulItemIconParent.SetActive(true);
        int _i = 0;
        for (int i = 0, count = _growthUpRequestDataList.Count; i < count; ++i)
        {
            // 데이터 없음
            if (null == _growthUpRequestDataList[i].GetGrowEffectWindowData())
            {
                continue;
            }

            if (_i >= _soulItemIconList.Count)
            {
                break;
            }

            _soulItemIconList[_i].SendMessage("SetIcon", _growthUpRequestDataList[i].TargetIndex);
            _soulItemIconList[_i].SendMessage("SetGrowEffectWindowData", _growthUpRequestDataList[i].GetGrowEffectWindowData());
            ++_i;
        }
        for (int i = _i; i < _soulItemIconList.Count; ++i)
        {
            _soulItemIconList[i].SendMessage("SetEmpty", false);
        }
    }

    // 캐릭터 스텟
    private void    SetCharStatData(bool isEffect)
    {
        // When true, animates the count-up from the before values to the current level's values;
        // when false, shows the before values directly.
        if (true == isEffect)
        {
            StopCoroutine("UpdateText");
            StartCoroutine("UpdateText");
        }
        else
        {
            SetSoulItemStatData(0, _mainType1, _beforeMain1Value);
            SetSoulItemStatData(1, _mainType2, _beforeMain2Value);
        }
    }

    // 레벨업 핵심 연출
    private IEnumerator     StartLevelUpProcess(SoulItemGrowEffectWindowData _growEffectData)
    {
        // Keeps the starting level so a level gain during the gauge animation can be detected.
        int _startLevel = _currentLevel;
        _progressSec = _secNormalExpertUpSec;
        yield return StartCoroutine("StartExpertAddProcess");

        if (_startLevel < _currentLevel)
        {
            _growthBasic = _itemBasic.GetGrowthBasicByLevel(_currentLevel);
            SetCharStatData(true);
        }

        // The increase text appears when the final level is above the level recorded in the effect
        // data. It compares the new values with the before values from the starting level.
        if ((int)_growEffectData.GetValue1() < _currentLevel)
        {
            yield return new WaitForSeconds(0.5f);
            SetAddStatText(0, _mainType1, _growthBasic._value1, _beforeMain1Value);
            SetAddStatText(1, _mainType2, _growthBasic._value2, _beforeMain2Value);
        }
    }

    // 경험치 게이지 +될때 사용하는 패킷의 에디터용  연출값 계산
    private IEnumerator     StartExpertAddProcess()
    {
        float _progressValue = 0;

        // An item already at max level gets a full gauge and no animation.
        if (_currentLevel == _maxLevel)
        {
            _progressValue = 1f;
            SetExpertValue(_progressValue);
            yield break;
        }

        float _currentTime = 0;         // 소비시간.
        double _simulationAddExp = 0;    // 시뮬레이션으로 올린 경험치
        double _simulationExpert = _beforeExpert;
        int _simulationLevel = _currentLevel;

        _objectLevelup.SetActive(false);
        while (true)
        {
            // Each frame, the target added EXP grows linearly with time, and only the difference
            // from the last frame enters the simulation, which carries level and leftover EXP
            // forward. For example, with _addExpert 200 and _progressSec 2, the target after 1 s
            // is 100; if 60 was added before, this frame adds 40.
            _currentTime += Time.deltaTime;

            // 올려야 할 경험치
            double _rateExpert = _addExpert * Mathf.Min(1f, _currentTime / _progressSec);

            // 시뮬 레이션 만큼 경험치 올리고 나머지 만큼 레벨 올리기 및 바 값 갱신
            _simulationLevel = GetLevelSimulation(_simulationLevel, _simulationExpert + (_rateExpert - _simulationAddExp), ref _progressValue, ref _simulationExpert);
            _simulationAddExp = _rateExpert;

            // A level change updates the level text and the requirement. Reaching max fills the
            // gauge and ends the loop early.
            if (_simulationLevel != _currentLevel)
            {
                _currentLevel = _simulationLevel;
                _objectLevel.SendMessage("SetText", _currentLevel.ToString());
                _nextMaxExperience = _itemBasic.GetStuffNextExpValue(_currentLevel);
                if (_currentLevel == _maxLevel)
                {
                    _progressValue = 1f;
                    SetExpertValue(_progressValue);
                    _beforeExpert = (float)_simulationExpert;
                    break;
                }
            }

            SetExpertValue(_progressValue);

            // 경과 시간이 연출시간보다 크거나 같으면 
            if (_currentTime >= _progressSec)
            {
                // At the end of the duration, the leftover EXP is stored as _beforeExpert.
                _beforeExpert = (float)_simulationExpert;
                break;
            }
            yield return null;
        }
    }

    // 경험치 시뮬레이션 계산
    private int     GetLevelSimulation(int _level, double _simulationExp, ref float _progressValue, ref double _currentExpert)
    {
        // 현재 경험치 기본값
        _currentExpert = _simulationExp;

        // Carries EXP across levels by subtracting each requirement and shows the level-up banner
        // on any gain. For example, level 3 (needs 100) with 250 EXP and level 4 (needs 120) ends
        // at level 5 with 30 left, giving progress 30 over level 5's requirement.
        while (_level < _maxLevel)
        {
            // 현재 레벨에서 요구하는 경험치
            double _levelMaxExpert = _itemBasic.GetStuffNextExpValue(_level);

            // 요구치보다 현재 경험치가 크거나 같다면. 경험치가 최대치가 아님
            if (_simulationExp >= _levelMaxExpert)
            {
                // 레벨업 시키고, 강화창 상단 레벨업 표시
                if (_level < _maxLevel)
                {
                    _objectLevelup.SetActive(true);

                    // 경험치 설정
                    _level += 1;
                    _simulationExp -= _levelMaxExpert;
                    _currentExpert = _simulationExp;
                    if (_level >= _maxLevel)
                    {
                        _progressValue = 1f;
                        break;
                    }
                }
                else
                {
                    _progressValue = 1f;
                    break;
                }
            }
            // 요구치보다 작다면 레벨업하지 않고 현재 경험치 값 % 을 반환
            else
            {
                // Below the requirement, progress is the fraction of this level filled, and the
                // level stays the same.
                _progressValue = (float)_simulationExp / (float)_levelMaxExpert;
                break;
            }
        }

        return _level;
    }

    private IEnumerator     WaitNextEffect(float _sec)
    {
        // Waits the given seconds, then plays the next item.
        yield return new WaitForSeconds(_sec);
        SetLevelUpResultEffect();
    }

    // 효과음 호출
    private IEnumerator		PlayEffectSound()
    {
        GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._soulItemLevelupSuccess);

        yield return new WaitForSeconds(_defaultExpertUpSec);
    }

    // EXP 게이지 설정
    private void    SetExpertValue(float _rate)
    {
        // Truncates the rate to 0.1% steps: 0.12345 becomes 0.123, giving the gauge scale and
        // "12.3%". At max level, localized text replaces the percentage.
        _rate = Mathf.Floor(_rate * 1000) * 0.001f;
        _transformGauge.localScale = new Vector3(_rate, 1f, 1f);

        if (_maxLevel == _currentLevel)
        {
            _objectExpRate.text = LocalTextData.GetLocalText(10125);
        }
        else
        {
            _objectExpRate.text = (_rate * 100).ToString("0.#") + "%";
        }
    }

    // 텍스트 숫자 증가
    private IEnumerator     UpdateText()
    {
        // Counts up linearly over 0.5 s while the value objects pulse. The loop breaks before
        // reaching rate 1, so the final values are read again at the current level and set
        // exactly.
        float			_targetValue1 = _growthBasic._value1;
        float			_targetValue2 = _growthBasic._value2;
        float			_timeSec = 0.5f;
        float			_currentTime = 0;
        float			_currentValue1 = _beforeMain1Value;
        float			_currentValue2 = _beforeMain2Value;

        for (int i = 0, count = 2; i < count; ++i)
        {
            if (true == _objectTypeValue[i].activeInHierarchy)
            {
                _objectTypeValue[i].SendMessage("StartRepeatScale");
            }
        }

        while (true)
        {
            _currentTime += Time.deltaTime;
            if (_currentTime >= _timeSec)
            {
                break;
            }

            float _rate = _currentTime / _timeSec;

            _currentValue1 = _beforeMain1Value + (_targetValue1 - _beforeMain1Value) * _rate;
            _currentValue2 = _beforeMain2Value + (_targetValue2 - _beforeMain2Value) * _rate;

            SetSoulItemStatData(0, _mainType1, _currentValue1);
            SetSoulItemStatData(1, _mainType2, _currentValue2);

            yield return null;
        }

        for (int i = 0, count = 2; i < count; ++i)
        {
            if (true == _objectTypeValue[i].activeInHierarchy)
            {
                _objectTypeValue[i].SendMessage("StopRepeatScale");
            }
        }
        _growthBasic = _itemBasic.GetGrowthBasicByLevel(_currentLevel);

        _currentValue1 = _growthBasic._value1;
        _currentValue2 = _growthBasic._value2;

        SetSoulItemStatData(0, _mainType1, _currentValue1);
        SetSoulItemStatData(1, _mainType2, _currentValue2);
    }

    // 소울아이템 능력치 등록
    private void    SetSoulItemStatData(int _array, int _type, float _value)
    {
        // A stat with type 0 or value 0 is skipped, and its row stays hidden.
        if (0 == _type || _value == 0f)
        {
            return;
        }

        _spriteTypeIcon[_array].gameObject.SetActive(true);
        _labelTypeTitle[_array].gameObject.SetActive(true);
        _objectTypeValueSort[_array].SetActive(true);
        _labelTypeTitle[_array].text = EquipmentInfoData.GetEquipOptinLocalText(_type);
        _objectTypeValue[_array].SetActive(true);
        _objectTypeValue[_array].SendMessage("SetText", EquipmentInfoData.GetEquipOptinValueText(_type, _value, false));

        // Types 2 and 3 show no percent sign; every other type gets "%".
        if (_type != 2 && _type != 3)
        {
            _objectMainSupportPer[_array].SetActive(true);
            _objectMainSupportPer[_array].SendMessage("SetText", "%");
        }

        _objectTypeValueSort[_array].SendMessage("Sort");
    }

    // 소울아이템 증가 텍스트 등록
    private void    SetAddStatText(int _array, int _type, float _afterValue, float _beforeValue)
    {
        if (0 == _type || _afterValue == 0f)
        {
            return;
        }

        _objectTypeValue[_array].SetActive(true);
        _objectTypeValueSort[_array].SetActive(true);
        _objectTypeAddValue[_array].SetActive(true);
        // The increase is the after value minus the before value, prefixed with ▲.
        _objectTypeAddValue[_array].SendMessage("SetText", string.Format("▲{0}", EquipmentInfoData.GetEquipOptinValueText(_type, (_afterValue - _beforeValue), false)));

        if (_type != 2 && _type != 3)
        {
            _objectAddSupportPer[_array].SetActive(true);
            _objectAddSupportPer[_array].SendMessage("SetText", "%");
        }

        _objectTypeValueSort[_array].SendMessage("Sort");
    }

    public int      GetRemainMaxLevelExperience()
    {
        int _remainCount = 0;
        // Adds the requirement of each level from the current one up to max minus one; the result
        // is 0 at or above max level.
        for (int i = _currentLevel; i < _maxLevel; ++i)
        {
            _remainCount += _itemBasic.GetStuffNextExpValue(i);
        }
        return Mathf.Max(0, _remainCount);
    }
}
