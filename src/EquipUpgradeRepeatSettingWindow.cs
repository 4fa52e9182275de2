/*
 * Lets the player choose a target upgrade tier and a repeat count before repeated equipment
 * upgrades, editing the RepeatCountData received through OnEnableEquipUpgradeRepeatSetting. Tier
 * buttons write _targetGrade, and SelectOption then repaints all three tier buttons. The minus and
 * plus buttons change the count once per step. While a button is held, two coroutines share _delay
 * and _count so the steps come faster the longer the press lasts. A number keypad can also set the
 * count directly, and OnClickUpGrade turns repeat mode on and hands control back to the upgrade
 * window.
 */
using System;
using UnityEngine;
using System.Collections;

/// <summary>
/// 반복 설정 윈도우.
/// </summary>
public class EquipUpgradeRepeatSettingWindow : MonoBehaviour
{
    public GameObject _objectEquipUpgradeWindow;            // 강화 윈도우 오브젝트
    public GameObject _objectMinusButton;                   // 반복 -버튼 오브젝트
    public GameObject _objectPlusButton;                    // 반복 +버튼 오브젝트
    public UILabel _labelCurrentOptionCount;                // 현재 반복할 카운트 라벨

    public GameObject _objectOption1;                       // 지정 단계 오브젝트
    public GameObject _objectOption2;                       // 지정 단계 오브젝트
    public GameObject _objectOption3;                       // 지정 단계 오브젝트

    public GameObject _objectUpgradeActionButton;           // 업그레이드 버튼 오브젝트

    GameObject _objectKeyPad;                               // 키패드

    /// <summary>
    /// Set by OnEnableEquipUpgradeRepeatSetting. Apart from OnClose and OnClickUpGrade, the
    /// handlers use it without a null check, so it must be set before the buttons are used.
    /// </summary>
    RepeatCountData _repeatCountData;                       // 반복 데이터
    public float _firstDelay = 0.15f;                       // 초기 꾸욱 반복 키를 누르는 초기 딜레이타임
    public int _count = 1;                                  // 반복후에 증가할 카운트
    public float _uTime = 1f;                               // 감소 주기 타임
    /// <summary>
    /// Current repeat interval in seconds. DelayTimeProcess writes it, and the press coroutines
    /// read it on every step.
    /// </summary>
    float _delay;                                           // 초기 감소 딜레이 시간
    public int _addCount = 5;                               // 증가 카운트

    public void OnClose()
    {
        if (_repeatCountData == null)
            return;

        // Turns repeat mode off before hiding, reversing what OnClickUpGrade sets.
        _repeatCountData._isUseRepeat = false;
        gameObject.SetActive(false);
    }

    void OnEnableEquipUpgradeRepeatSetting(RepeatCountData _data)
    {
        _repeatCountData = _data;

        // When the power grade already reaches the incoming target, the target moves up one tier.
        // EUTGOT_GRADE_3 becomes 6 and EUTGOT_GRADE_6 becomes 9. EUTGOT_GRADE_9 is only logged,
        // and the target stays as it was.
        if (_repeatCountData._targetGrade <= _repeatCountData._powerGrade)
        {
            switch ((EquipUpgradeTargetGradeType)_repeatCountData._targetGrade)
            {
                case EquipUpgradeTargetGradeType.EUTGOT_GRADE_3:
                    _repeatCountData._targetGrade = 6;
                    break;
                case EquipUpgradeTargetGradeType.EUTGOT_GRADE_6:
                    _repeatCountData._targetGrade = 9;
                    break;
                case EquipUpgradeTargetGradeType.EUTGOT_GRADE_9:
                    GameUtil.Log("Exception NextGrade");
                    break;
                default:
                    break;
            }
        }

        UpdateRepeatCount();
        SelectOption();
    }

    /// <summary>
    /// 선택 지정 단계에 따른 연출.
    /// </summary>
    void SelectOption()
    {
        // All three tier buttons follow one rule: locked once _powerGrade reaches that tier,
        // selected when _targetGrade equals it, otherwise unselected. The lock is checked first,
        // so a reached tier shows as locked even when it is the target.
        if (_repeatCountData._powerGrade >= (int)EquipUpgradeTargetGradeType.EUTGOT_GRADE_3)
            _objectOption1.SendMessage("SetButtonByType", ButtonEnableStateType.BEST_LOCK);
        else if (_repeatCountData._targetGrade == (int)EquipUpgradeTargetGradeType.EUTGOT_GRADE_3)
            _objectOption1.SendMessage("SetButtonByType", ButtonEnableStateType.BEST_SELECT);
        else
            _objectOption1.SendMessage("SetButtonByType", ButtonEnableStateType.BEST_UNSELECT);

        if (_repeatCountData._powerGrade >= (int)EquipUpgradeTargetGradeType.EUTGOT_GRADE_6)
            _objectOption2.SendMessage("SetButtonByType", ButtonEnableStateType.BEST_LOCK);
        else if (_repeatCountData._targetGrade == (int)EquipUpgradeTargetGradeType.EUTGOT_GRADE_6)
            _objectOption2.SendMessage("SetButtonByType", ButtonEnableStateType.BEST_SELECT);
        else
            _objectOption2.SendMessage("SetButtonByType", ButtonEnableStateType.BEST_UNSELECT);

        if (_repeatCountData._powerGrade >= (int)EquipUpgradeTargetGradeType.EUTGOT_GRADE_9)
            _objectOption3.SendMessage("SetButtonByType", ButtonEnableStateType.BEST_LOCK);
        else if (_repeatCountData._targetGrade == (int)EquipUpgradeTargetGradeType.EUTGOT_GRADE_9)
            _objectOption3.SendMessage("SetButtonByType", ButtonEnableStateType.BEST_SELECT);
        else
            _objectOption3.SendMessage("SetButtonByType", ButtonEnableStateType.BEST_UNSELECT);
    }
    /// <summary>
    /// 선택 지정 단계 1 등록.
    /// </summary>
    public void OnClickOption1()
    {
        _repeatCountData._targetGrade = (int)EquipUpgradeTargetGradeType.EUTGOT_GRADE_3;

        SelectOption();
    }
    /// <summary>
    /// 선택 지정 단계 2 등록.
    /// </summary>
    public void OnClickOption2()
    {
        _repeatCountData._targetGrade = (int)EquipUpgradeTargetGradeType.EUTGOT_GRADE_6;

        SelectOption();
    }
    /// <summary>
    /// 선택 지정 단계 3 등록.
    /// </summary>
    public void OnClickOption3()
    {
        _repeatCountData._targetGrade = (int)EquipUpgradeTargetGradeType.EUTGOT_GRADE_9;

        SelectOption();
    }

    // 업그레이드 실행
    public void OnClickUpGrade()
    {
        if (_repeatCountData == null)
            return;

        // Refuses to start when the target tier is not above the current power grade, and shows a
        // message box instead.
        if (_repeatCountData._targetGrade <= _repeatCountData._powerGrade)
        {
            // 더이상 강화할 등급이 없음.
            if (FindObjectManager.instance != null)
                FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2537), this.gameObject, MsgBoxType.MSG_SHADOW_OK, 0));

            return;
        }

        // The flag is set before the upgrade window's OnClickUpGrade runs, so that handler already
        // sees repeat mode on.
        _repeatCountData._isUseRepeat = true;
        _objectEquipUpgradeWindow.SendMessage("OnClickUpGrade");
    }

    /// <summary>
    /// 마이너스 반복 설정
    /// </summary>
    void OnClickMinusRepeat()
    {
        // Steps by _count. DelayTimeProcess resets it to 1 at each press and raises it during a
        // long hold.
        if (_repeatCountData.IsAbleMinusRepeatCount())
            _repeatCountData.MinusRepeatOptionCount(_count);

        UpdateRepeatCount();
    }

    /// <summary>
    /// 마이너스 버튼 눌리면.
    /// </summary>
    public void OnPressMinusRepeat()
    {
        if (_repeatCountData.IsAbleMinusRepeatCount() == false)
            return;

        // Stopping first ends any hold still running from either button. Restarting
        // DelayTimeProcess then resets the interval and step size for this press.
        StopAllCoroutines();
        StartCoroutine("DelayTimeProcess");
        StartCoroutine("PressMinusRepeatProcess");
    }

    public void OnReleaseMinusRepeat()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// 플러스 반복 설정.
    /// </summary>
    void OnClickPlusRepeat()
    {
        if (_repeatCountData.IsAblePlusRepeatCount())
            _repeatCountData.PlusRepeatOptionCount(_count);

        UpdateRepeatCount();
    }

    /// <summary>
    ///  플러스 버튼 눌리면
    /// </summary>
    public void OnPressPlusRepeat()
    {
        if (_repeatCountData.IsAblePlusRepeatCount() == false)
            return;

        StopAllCoroutines();
        StartCoroutine("DelayTimeProcess");
        StartCoroutine("PressPlusRepeatProcess");
    }

    public void OnReleasePlusRepeat()
    {
        StopAllCoroutines();
    }

    IEnumerator DelayTimeProcess()
    {
        _delay = _firstDelay;
        _count = 1;

        float _time = 0;
        // With the defaults, the interval starts at 0.15 s and halves each time _uTime (1 s) of
        // frame time passes: 0.075, 0.0375, 0.01875, 0.009375. The next halving finds it under
        // 0.01 and raises _count from 1 to 6. Each later halving adds _addCount (5) again.
        while (_delay > 0)
        {
            if (_time < _uTime)
                _time += Time.deltaTime;
            else
            {
                if (_delay < 0.01f)
                    _count += _addCount;

                _time = 0;
                _delay /= 2;
            }

            yield return null;
        }
    }

    IEnumerator PressMinusRepeatProcess()
    {
        while (_repeatCountData.IsAbleMinusRepeatCount())
        {
            OnClickMinusRepeat();
            // The wait reads _delay anew on each pass, so the step rate follows DelayTimeProcess.
            // The loop ends by itself once the count can no longer go down.
            yield return new WaitForSeconds(_delay);
        }
    }

    IEnumerator PressPlusRepeatProcess()
    {
        while (_repeatCountData.IsAblePlusRepeatCount())
        {
            OnClickPlusRepeat();
            yield return new WaitForSeconds(_delay);
        }
    }

    void UpdateRepeatCount()
    {
        // The label shows _maxCount, the same field SetInputLabelCount writes. Each step button is
        // enabled only while a further step in its direction is allowed.
        _labelCurrentOptionCount.text = _repeatCountData._maxCount.ToString();
        _objectMinusButton.SendMessage("SetButtonEnable", _repeatCountData.IsAbleMinusRepeatCount());
        _objectPlusButton.SendMessage("SetButtonEnable", _repeatCountData.IsAblePlusRepeatCount());
    }

    void UpdateGoldState(int _needGold)
    {
        _objectUpgradeActionButton.SendMessage("UpdateGoldState", _needGold);
    }

    public void OnClickKeyPadShow()
    {
        // The keypad is created on first use and reused afterwards. Each time it is given
        // _repeatRuneMaxUpgradeCount and the callback name SetInputLabelCount, which it calls on
        // this object.
        if (_objectKeyPad == null)
            _objectKeyPad = NumberKeyBoardManager.GetObjectKeyboard(gameObject, _labelCurrentOptionCount, GameDefaultData.Data._repeatRuneMaxUpgradeCount, "SetInputLabelCount", NumberKeyboardType.NKBT_FULLBUTTON);
        else
            NumberKeyBoardManager.SetNumberKeyBoardData(_objectKeyPad, gameObject, _labelCurrentOptionCount, GameDefaultData.Data._repeatRuneMaxUpgradeCount, "SetInputLabelCount", NumberKeyboardType.NKBT_FULLBUTTON);
    }

    /// <summary>
    /// 강화 지속 횟수 키패드 설정 보정.
    /// </summary>
    /// <param name="_count">カウント</param>
    void SetInputLabelCount(string _count)
    {
        _objectKeyPad.SetActive(false);
        int _tempCount = 0;
        // Text that does not parse leaves _tempCount at 0, so the count becomes 0. The keypad is
        // hidden first in every case.
        Int32.TryParse(_count, out _tempCount);
        _repeatCountData._maxCount = _tempCount;

        UpdateRepeatCount();
    }
}
