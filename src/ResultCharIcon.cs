/*
 * Drives one character icon on the result screen through SendMessage calls from the result list.
 * SetResultCharData or SetResultCharDataByObserver sets the portrait. For campaign wins,
 * SetTotalAddExpert and SetBonusAddExpert fill the experience labels, and SetLevelAndExpert then
 * shows the level and starts StartExpertAddProcess. That coroutine feeds the gained experience
 * into GetLevelSimulation over _progressSec seconds. GetLevelSimulation carries overflow into new
 * levels, and the coroutine updates the level label and gauge and shows the level-up and max-level
 * markers.
 */
#region

using System.Collections;
using UnityEngine;

#endregion

public class ResultCharIcon : MonoBehaviour
{
    public GameObject _objectCharIcon;
    public GameObject _objectLevelUp;
    public GameObject _objectLevelMax;
    public GameObject _objectExpDivice;
    public GameObject _objectLevelExpert;
    public GameObject _objectBonusImage;
    public UILabel _labelLevel;
    public UILabel _labelDefaultAddExp;
    public UILabel _labelBonusAddExp;
    public UISprite _expertGauge;

    private CharInvenBasic _charInvenBasic;
    private int _currentLevel;
    private int _maxLevel;
    private float _beforeExpert;
    private float _totalExp;
    private float _progressSec = 1.0f;
    private GameObject _ojbectBonusTooltip;

    //---------------------------------
    //캐릭터 데이터 셋업
    private void SetResultCharData(ResultCharData _charData)
    {
        // Level and experience are stored before the null checks, so they are set even when the
        // portrait is not.
        _charInvenBasic = _charData.GetCharInvenBasic();
        _currentLevel = _charData.GetLevel();
        _beforeExpert = _charData.GetExpert();

        if (_charInvenBasic == null)
        {
            GameUtil.Log("SetResultCharData : _charInvenBasic Is null  : ");
            return;
        }
        
        var _createCharBasic = _charInvenBasic.GetCharBasic();
        if(_createCharBasic == null)
        {
            GameUtil.Log("ResultCharIcon CharBasic is null by SetCharByInvenBasic charCode : " + _charInvenBasic.GetCode());
            return;
        }

        _objectCharIcon.SendMessage("ChangeSpriteByPath", _charInvenBasic.GetCharDesignBasic()._uiIconImageName);
    }

    //아레나 관전 캐릭터 셋업
    private void SetResultCharDataByObserver(ResultCharData _charData)
    {
        if(_charData.GetCharDesignBasic() == null)
        {
            GameUtil.LogWarning("ResultCharIcon CharDesignBasic is null");
            return;
        }

        _objectCharIcon.SendMessage("ChangeSpriteByPath", _charData.GetCharDesignBasic()._uiIconImageName);
    }
    //-------------------------------------------------------------------
    //캠페인 전투 결과
    private void ClearData()
    {
        _totalExp = 0.0f;
        _objectLevelUp.SetActive(false);
        _objectLevelMax.SetActive(false);
        _labelDefaultAddExp.gameObject.SetActive(false);
    }

    private void SetTotalAddExpert(int _totalExpValue)
    {
        _labelDefaultAddExp.gameObject.SetActive(true);
        // Adds rather than assigns, so repeated calls add up until ClearData resets the total to
        // 0.
        _totalExp += _totalExpValue;
        _labelDefaultAddExp.text = string.Format("{0} {1}", LocalTextData.GetLocalText(2237), _totalExp);
    }

    private void SetBonusAddExpert(int _bonusExpValue)
    {
        if (_bonusExpValue > 0)
        {
            _objectBonusImage.SetActive(true);
            _labelBonusAddExp.gameObject.SetActive(true);
            _labelBonusAddExp.text = string.Format("(+{0})", _bonusExpValue);
        }
        else
        {
            _objectBonusImage.SetActive(false);
            _labelBonusAddExp.gameObject.SetActive(false);
        }
    }
    public void OnClickBonusExpButton()
    {
        if (_objectBonusImage.activeInHierarchy)
        {
            // The tooltip object is looked up by name once and kept for later clicks.
            if ((_ojbectBonusTooltip == null) && (FindObjectManager.instance != null))
            {
                _ojbectBonusTooltip = FindObjectManager.instance.GetObject("BonusExpToolTip");
            }

            if(_ojbectBonusTooltip != null)
                _ojbectBonusTooltip.SetActive(true);
        }
    }

    private void SetLevelAndExpert()
    {
        if(_charInvenBasic == null)
        {
            GameUtil.Log("ResultCharIcon CharInvenBasic NotSetup by SetLevelAndExpet");
            return;
        }

        // The max level is read here so that the coroutine and GetLevelSimulation can stop at the
        // cap.
        _maxLevel = _charInvenBasic.GetCharBasic()._growthInfo._maxLevel;
        _objectLevelExpert.SetActive(true);
        SetLevel(_currentLevel);

        if (_currentLevel < _maxLevel)
        {
            float _nextMaxExp = _charInvenBasic.GetGrowthInfo().GetNextMaxExperience(_currentLevel);
            // The gauge starts at the experience held before the battle, as a fraction of what the
            // current level needs.
            SetProgress(_beforeExpert / _nextMaxExp);

            StartCoroutine("StartExpertAddProcess");

            // The sound plays only when at least one whole experience point was gained.
            if((int)_totalExp > 0)
                GameUtil.PlayAudio(SoundType.ST_EFFECTONEPLAY, SoundExtendData.Data._battleResultExpAdd);
        }
        else
        {
            SetProgress(1.0f);
            _objectLevelMax.SetActive(true);
        }
    }

    private void OnExpDivice()
    {
        _objectExpDivice.SetActive(true);
    }

    private IEnumerator StartExpertAddProcess()
    {
        var _currentTime = 0.0f;

        var _simulationAddExp = 0.0d;
        double _simulationExpert = _beforeExpert;
        var _simulationLevel = _currentLevel;
        var _progressValue = 0.0f;

        while (true)
        {
            _currentTime += Time.deltaTime;

            // Experience is released linearly over _progressSec. Mathf.Min caps the share at 1, so
            // the last frame releases exactly _totalExp.
            var _rateExpert = _totalExp * Mathf.Min(1, (_currentTime / _progressSec));
            // Only the part released since the last frame is added to the leftover experience.
            // Example: 50 before the battle, 100 gained, 120 needed at this level and 130 at the
            // next. At 0.5 s the gauge reads 100/120; at 1 s the total of 150 passes 120, giving
            // one level up with 30/130 left.
            _simulationLevel = GetLevelSimulation(_simulationLevel, _simulationExpert + _rateExpert - _simulationAddExp, ref _progressValue, ref _simulationExpert);
            _simulationAddExp = _rateExpert;

            if (_simulationLevel != _currentLevel)
            {
                _currentLevel = _simulationLevel;
                SetLevel(_currentLevel);

                // Reaching the cap fills the gauge and ends the animation early.
                if (_currentLevel == _maxLevel)
                {
                    _progressValue = 1.0f;
                    SetProgress(_progressValue);
                    _objectLevelMax.SetActive(true);
                    yield break;
                }
            }

            SetProgress(_progressValue);

            // Ends after the frame that reaches _progressSec, by which point all the gained
            // experience has been applied.
            if (_currentTime >= _progressSec)
                yield break;

            yield return null;
        }
    }

    private int GetLevelSimulation(int _level, double _simulationExp, ref float _progressValue, ref double _currentExpert)
    {
        // _currentExpert ends as the experience left over inside the returned level.
        _currentExpert = _simulationExp;

        // Consumes as many levels as the experience covers, subtracting each level's requirement
        // and comparing the whole-number part of the experience. At or above the cap on entry, the
        // loop is skipped and the level and progress come back unchanged.
        while (_level < _maxLevel)
        {
            var _nextMaxExp = _charInvenBasic.GetGrowthInfo().GetNextMaxExperience(_level);
            if ((int)_simulationExp >= _nextMaxExp)
            {
                if (_level < _maxLevel)
                {
                    SetActiveLevelUp(true);
                    ++_level;
                    _simulationExp -= _nextMaxExp;
                    _currentExpert = _simulationExp;

                    if (_level >= _maxLevel)
                    {
                        _progressValue = 1.0f;
                        break;
                    }
                }
                else
                {
                    _progressValue = 1.0f;
                    break;
                }
            }
            else
            {
                // Short of the next level, the gauge shows the leftover as a fraction of that
                // level's requirement.
                _progressValue = (float)(_simulationExp / _nextMaxExp);
                break;
            }
        }

        return _level;
    }

    private void SetLevel(int _lv)
    {
        _labelLevel.text = _lv.ToString();
    }

    private void SetProgress(float _value)
    {
        _expertGauge.fillAmount = _value;
    }

    private void SetActiveLevelUp(bool _isActive)
    {
        // The fade starts only on the first level-up, since later calls find the marker already
        // active.
        if (_isActive && !_objectLevelUp.activeSelf)
        {
            _objectLevelUp.SetActive(true);
            _objectLevelUp.SendMessage("StartFadeEffect", new ColorFadeData(new Color(1.0f, 1.0f, 1.0f, 1.0f), 0.5f, new Color(1.0f, 1.0f, 1.0f, 0.5f), 0.5f));
        }
    }
}
