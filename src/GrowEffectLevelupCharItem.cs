/*
 * Drives one slot of the result grid, showing a character icon with its final level, bar and
 * success label after growth, computed in one step without animation. GrowEffectLevelup drives it
 * by message: SetEmpty, then SetIcon with an inventory index, then SetGrowEffectWindowData, which
 * runs SetLevelInfo, ProcessAddExpert and GetLevelSimulation to jump to the final state. SetIcon
 * must come first, because SetLevelInfo reads the _charBasic it stores.
 */
using UnityEngine;

public class GrowEffectLevelupCharItem : MonoBehaviour
{
	public GameObject	_objectLevelup; //Level 레이블
	public Transform	_transformCharIcon; //Char Icon
	public GameObject	_objectLevel; // 레벨
	public GameObject 	_objectGauge;
	public GameObject	_objectExpRate; //경험치 Rate
	public GameObject	_objectGaugeBack;

    public GameObject	_objectSuccessType;
    public GameObject   _objectCharLevelupSuccessType;

    /// <summary>
    /// Set by SetIcon and needed before SetGrowEffectWindowData is received.
    /// </summary>
    private CharBasic	_charBasic;
	private GameObject	_objectCharIcon;

    private GrowEffectWindowData _growEffectData;
    private int _maxLevel;
    private int _currentLevel;
    private float _addExpert;
    private float _beforeExpert;
    private float _nextMaxExpert;

	/// <summary>
	/// Scale and position applied to the instantiated icon in Awake.
	/// </summary>
	public Vector3 _iconScale = Vector3.one;
	public Vector3 _iconPos = Vector3.zero;

	/// <summary>
	/// Creates the icon under its slot once and starts with every part hidden.
	/// </summary>
	void Awake()
	{
		_objectCharIcon = Instantiate(Resources.Load("Prefabs/Icon/CharIcon", typeof( GameObject )) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
		Transform TCharIcon = _objectCharIcon.transform;
		TCharIcon.parent = _transformCharIcon;
		TCharIcon.localScale = _iconScale;
		TCharIcon.localPosition = _iconPos;

		SetEmpty(false);
	}

	/// <summary>
	/// Hides everything on disable, so a reopened grid shows only what is sent again.
	/// </summary>
	void OnDisable()
	{
		SetEmpty(false);
	}

	/// <summary>
	/// Does not touch _objectCharLevelupSuccessType; SetIcon hides that part separately.
	/// </summary>
	void SetEmpty(bool _active)
	{
		_objectLevel.SetActive(_active);
		_objectGauge.SetActive(_active);
		_objectLevelup.SetActive(_active);
		_objectExpRate.SetActive(_active);
		_objectCharIcon.SetActive(_active);
		_objectGaugeBack.SetActive(_active);
		_objectSuccessType.SetActive(_active);
	}

	void SetDefaultExpertUpSeconds( float _sec )
	{
	}
	
	void SetBonusExpertUpSeconds( float _sec )
	{
	}
	
	void SetBonusEffectSeconds( float _sec )
	{
	}

	/// <summary>
	/// Returns without changing the slot when the index is unknown or has no basic data, so
	/// _charBasic may still hold an earlier character.
	/// </summary>
	void SetIcon( uint _invenIndex )
	{
		CharInvenBasic charInven = CharInvenManager.GetCharInvenByIndex( _invenIndex );
		if (charInven == null)
			return;

		_charBasic = charInven.GetCharBasic();
		if ( _charBasic == null)
		{
			GameUtil.Log ( "GrowEffectUpgradeCharItem - SetIcon / CharBasic is null" );
			return;
		}

		// Clears the slot before showing the new icon, so parts from a previous fill do not
		// remain.
		SetEmpty(false);
		_objectCharIcon.SetActive(true);
		_objectCharLevelupSuccessType.SetActive(false);
		_objectCharIcon.SendMessage( "SetStar", _charBasic );
		_objectCharIcon.SendMessage("SetCharPath", charInven.GetCharDesignBasic()._uiIconImageName );
		_objectCharIcon.SendMessage( "SetCharType", _charBasic._type );
		_objectCharIcon.SendMessage("DisableLevel");
		_objectCharIcon.SendMessage("SetSkillLevel", charInven.GetTotalSkillLevel());
        _objectCharIcon.SendMessage("SetRune", charInven);
    }

    /// <summary>
    /// With null data the slot keeps only the icon set by SetIcon.
    /// </summary>
    void SetGrowEffectWindowData(GrowEffectWindowData _data)
    {
        _growEffectData = _data;
        if (_growEffectData == null)
        {
            return;
        }
        SetLevelInfo();
    }

    /// <summary>
    /// Big and super success show a local text label; other types show none.
    /// </summary>
    private void CharLevelUpSuccessEffect(CharLevelUpSuccessType _type)
    {
        switch (_type)
        {
            case CharLevelUpSuccessType.CLUST_BIG_SUCCESS:
                _objectSuccessType.SetActive(true);
                _objectCharLevelupSuccessType.SetActive(true);
                _objectCharLevelupSuccessType.SendMessage("SetText", LocalTextData.GetLocalText(402));
                break;
            case CharLevelUpSuccessType.CLUST_SUPER_SUCCESS:
                _objectSuccessType.SetActive(true);
                _objectCharLevelupSuccessType.SetActive(true);
                _objectCharLevelupSuccessType.SendMessage("SetText", LocalTextData.GetLocalText(403));
                break;
        }
    }

    /// <summary>
    /// Takes value 1 as the starting level and value 2 as experience within it, draws the starting
    /// bar, then jumps straight to the result.
    /// </summary>
    private void SetLevelInfo()
    {
        _objectLevel.SetActive(true);
        _objectGauge.SetActive(true);
        _objectExpRate.SetActive(true);
        _objectGaugeBack.SetActive(true);

        _maxLevel = _charBasic._growthInfo._maxLevel;
        _currentLevel = (int)_growEffectData.GetValue1();
        _beforeExpert = _growEffectData.GetValue2();

        _objectLevel.SendMessage("SetText", _currentLevel.ToString());

        _nextMaxExpert = _charBasic._growthInfo.GetNextMaxExperience((int)_growEffectData.GetValue1());
        float rate = _growEffectData.GetValue2() / _nextMaxExpert;

        SetExpertValue(rate);


        int type = (int)_growEffectData.GetValue4();
        if (type != 1)
        {
            // Unlike the main window's bonus pass, the full multiplied amount is the total gain
            // here, so 100 with a multiplier of 1.5 adds 150 in one step, clamped to what remains
            // up to max level.
            _addExpert = Mathf.Max(0f, _growEffectData.GetValue3() * CharBalanceData.GetLevelUpSuccessMultiply((CharLevelUpSuccessType)(int)_growEffectData.GetValue4()));
            _addExpert = Mathf.Min(GetRemainMaxLevelExperience() - _beforeExpert, _addExpert);
            CharLevelUpSuccessEffect((CharLevelUpSuccessType)type);
            ProcessAddExpert();
        }
        else
        {
            // A plain result adds value 3 unclamped; GetLevelSimulation still stops at max level.
            _addExpert = _growEffectData.GetValue3();
            ProcessAddExpert();
        }
    }


    /// <summary>
    /// Same thousandths flooring and max-level text as the main window's bar.
    /// </summary>
    private void SetExpertValue(float _rate)
    {
        _rate = Mathf.Floor(_rate * 1000f) * 0.001f;
        _objectGauge.transform.localScale = new Vector3(_rate, 1f, 1f);
        if (_currentLevel == _maxLevel)
        {
            _objectExpRate.SendMessage("SetText", LocalTextData.GetLocalText(10125));
        }
        else
        {
            _objectExpRate.SendMessage("SetText", string.Format("{0}%",(_rate * 100).ToString("0.#")));
        }
    }


    /// <summary>
    /// The single-step form of the main window's pass: the whole gain is added at once, and the
    /// label and threshold are updated if the level changed.
    /// </summary>
    private void ProcessAddExpert()
    {
        float progressValue = 0f;
        if (_currentLevel == _maxLevel)
        {
            progressValue = 1f;
            SetExpertValue(progressValue);

            return;
        }

        double simulationExpert = _beforeExpert;
        int simulationLevel = _currentLevel;

        simulationLevel = GetLevelSimulation(_charBasic, simulationLevel, simulationExpert + _addExpert, ref progressValue, ref simulationExpert);
        if (simulationLevel != _currentLevel)
        {
            _currentLevel = simulationLevel;
            _objectLevel.SendMessage("SetText", _currentLevel.ToString());

            _nextMaxExpert = _charBasic._growthInfo.GetNextMaxExperience(_currentLevel);
            if (_currentLevel == _maxLevel)
            {
                progressValue = 1f;
                SetExpertValue(progressValue);
                return;
            }
        }

        SetExpertValue(progressValue);
    }


    /// <summary>
    /// Same threshold walk as the main window. For example, level 3 with 250 and a threshold of 200
    /// returns level 4 with 50 left over.
    /// </summary>
    private int GetLevelSimulation(CharBasic _charBasic, int _level, double _simulationExp, ref float _progressValue, ref double _currentExpert)
    {
        _currentExpert = _simulationExp;
        while (_level < _charBasic._growthInfo._maxLevel)
        {
            double nextMaxExperience = _charBasic._growthInfo.GetNextMaxExperience(_level);
            if (_simulationExp >= nextMaxExperience)
            {
                if (_level < _charBasic._growthInfo._maxLevel)
                {
                    _objectLevelup.SetActive(true);

                    _level++;
                    _simulationExp -= nextMaxExperience;
                    _currentExpert = _simulationExp;
                    if (_level >= _charBasic._growthInfo._maxLevel)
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
            else
            {
                _progressValue = (float)_simulationExp / (float)nextMaxExperience;
                break;
            }
        }

        return _level;
    }

    /// <summary>
    /// Sums per-level requirements from the current level up to max; returns 0 before SetIcon has
    /// set a character.
    /// </summary>
    private int GetRemainMaxLevelExperience()
    {
        if (_charBasic == null)
            return 0;

        int sum = 0;
        for (int i = _currentLevel; i < _charBasic._growthInfo._maxLevel; ++i)
        {
            sum += CharInfoData.GetCharLevelupNextExpert(_charBasic._growthInfo._charLevelupXmlIndex, i);
        }
        return Mathf.Max(0, sum);
    }
}
