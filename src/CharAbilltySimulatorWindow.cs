/*
 * Stat preview window that lets the user step a character's level and grade and see the resulting
 * base stats. On enable it builds a CharAbilltySimulatorData for character code 824 at level 10.
 * Every change goes through that object; the window asks it what is allowed and redraws. Each
 * button acts on both click and hold: a press applies one step at once, then a coroutine waits
 * half a second and repeats every 0.02 seconds. The repeat ends at the limit or when the release
 * handler stops it. After each step, buttons are enabled or disabled from the data object's IsAble
 * checks.
 */
using UnityEngine;
using System.Collections;

public class CharAbilltySimulatorWindow : MonoBehaviour {
	private CharAbilltySimulatorData _simulatorData;
	public GameObject _objectLevelAddButton;
	public GameObject _objectLevelMinusButton;
	public GameObject _objectGradeAddButton;
	public GameObject _objectGradeMinusButton;
	public UILabel _labelCurrentLevel;
	public UILabel _labelMaxLevel;
	public UILabel _labelMagicValueTitle;
	public GameObject _objectCurrentStar;
	public UISprite _spriteMagicValueIcon;
	public UILabel _labelMagicValueTotal;
	public UILabel _labelHealthTotal;
	public UILabel _labelDodgeRateTotal;
	public UILabel _labelCriticalRateTotal;
	public UILabel _labelCriticalEffectRateTotal;
	public UILabel _labelDamageReduceTotal;
	public string _stringSilverStar = "icon_star_silver";
	public string _stringGoldStar = "icon_star_gold";
	public string _stringVioletStar = "icon_star_violet";
	public string _attackIconName;
	public string _supportIconName;

	/// <summary>
	/// Repeat interval while a button is held; it gives at most about 50 steps per second, further
	/// limited by frame rate.
	/// </summary>
	private float _delayTime = 0.02f;
	/// <summary>
	/// Delay before repeating starts, so a short tap yields exactly one step.
	/// </summary>
	private float _firstDelay = 0.5f;
	void OnEnable() {
		CharBasic charBasic = CharInfoData.GetCharBasicByCode(824);
		// A fresh data object is built on each enable, so earlier changes are lost when the window
		// reopens.
		SetSimulator( new CharAbilltySimulatorData( charBasic , 10 ) );
	}
	/// <summary>
	/// All four buttons are refreshed because a new data object can change every limit.
	/// </summary>
	void SetSimulator( CharAbilltySimulatorData _data ) {
		_simulatorData = _data;
		SetState( _simulatorData.GetCurrentBasic() , _simulatorData.GetCurrentLevel() );
		_objectGradeMinusButton.SendMessage( "SetButtonEnable" , _simulatorData.IsAblePrevGrade() );
		_objectGradeAddButton.SendMessage( "SetButtonEnable" , _simulatorData.IsAbleNextGrade() );
		_objectLevelAddButton.SendMessage( "SetButtonEnable" , _simulatorData.IsAbleAddLevel() );
		_objectLevelMinusButton.SendMessage( "SetButtonEnable" , _simulatorData.IsAbleMinusLevel() );
	}
	public void OnPressAddLevel() {
		
		// Returns before starting a coroutine when already at the limit, so pressing an exhausted
		// button does nothing.
		if (!_simulatorData.IsAbleAddLevel())
			return;

		OnClickAddLevel();
		// StopAllCoroutines ends a hold on any other button, so only one repeat loop runs at a
		// time.
		StopAllCoroutines();
		StartCoroutine( "PressAddLevelProcess" );
	}
	public void OnReleaseAddLevel() {
		// Stopping by name only matches a coroutine started through the string overload, as the
		// press handlers do.
		StopCoroutine( "PressAddLevelProcess" );
	}
	public void OnPressMinusLevel() {
		
		if (!_simulatorData.IsAbleMinusLevel())
			return;

		OnClickMinusLevel();
		StopAllCoroutines();
		StartCoroutine( "PressMinusLevelProcess" );
	}
	public void OnReleaseMinusLevel() {
		StopCoroutine( "PressMinusLevelProcess" );
	}
	public void OnPressNextGrade() {
		
		if (!_simulatorData.IsAbleNextGrade())
			return;

		OnClickNextGrade();
		StopAllCoroutines();
		StartCoroutine( "PressNextGradeProcess" );
	}
	public void OnReleaseNextGrade() {
		StopCoroutine( "PressNextGradeProcess" );
	}
	public void OnPressPrevGrade() {
		
		if (!_simulatorData.IsAblePrevGrade())
			return;

		OnClickPrevGrade();
		StopAllCoroutines();
		StartCoroutine( "PressPrevGradeProcess" );
	}
	public void OnReleasePrevGrade() {
		StopCoroutine( "PressPrevGradeProcess" );
	}

	/// <summary>
	/// Re-checks the limit because the hold coroutine calls this too. Only the level buttons need
	/// refreshing after a level step.
	/// </summary>
	void OnClickAddLevel() {
		if (_simulatorData.IsAbleAddLevel()) {
			_simulatorData.AddLevel();
			SetState( _simulatorData.GetCurrentBasic() , _simulatorData.GetCurrentLevel() );
		}
		_objectLevelAddButton.SendMessage( "SetButtonEnable" , _simulatorData.IsAbleAddLevel() );
		_objectLevelMinusButton.SendMessage( "SetButtonEnable" , _simulatorData.IsAbleMinusLevel() );
	}
	void OnClickMinusLevel() {
		if (_simulatorData.IsAbleMinusLevel()) {
			_simulatorData.MinusLevel();
			SetState( _simulatorData.GetCurrentBasic() , _simulatorData.GetCurrentLevel() );
		}
		_objectLevelAddButton.SendMessage( "SetButtonEnable" , _simulatorData.IsAbleAddLevel() );
		_objectLevelMinusButton.SendMessage( "SetButtonEnable" , _simulatorData.IsAbleMinusLevel() );
	}
	/// <summary>
	/// Level buttons are refreshed too, because a grade step swaps the CharBasic whose level cap
	/// SetState shows.
	/// </summary>
	public void OnClickNextGrade() {
		if (_simulatorData.IsAbleNextGrade()) {
			_simulatorData.NextGrade();
			SetState( _simulatorData.GetCurrentBasic() , _simulatorData.GetCurrentLevel() );
		}
		_objectGradeAddButton.SendMessage( "SetButtonEnable" , _simulatorData.IsAbleNextGrade() );
		_objectGradeMinusButton.SendMessage( "SetButtonEnable" , _simulatorData.IsAblePrevGrade() );
		_objectLevelAddButton.SendMessage( "SetButtonEnable" , _simulatorData.IsAbleAddLevel() );
		_objectLevelMinusButton.SendMessage( "SetButtonEnable" , _simulatorData.IsAbleMinusLevel() );
	}
	public void OnClickPrevGrade() {
		if (_simulatorData.IsAblePrevGrade()) {
			_simulatorData.PrevGrade();
			SetState( _simulatorData.GetCurrentBasic() , _simulatorData.GetCurrentLevel() );
		}
		_objectGradeMinusButton.SendMessage( "SetButtonEnable" , _simulatorData.IsAblePrevGrade() );
		_objectGradeAddButton.SendMessage( "SetButtonEnable" , _simulatorData.IsAbleNextGrade() );
		_objectLevelAddButton.SendMessage( "SetButtonEnable" , _simulatorData.IsAbleAddLevel() );
		_objectLevelMinusButton.SendMessage( "SetButtonEnable" , _simulatorData.IsAbleMinusLevel() );
	}

	/// <summary>
	/// The condition is checked before each step, so the loop ends by itself at the limit. The
	/// final step also disables the button.
	/// </summary>
	IEnumerator PressAddLevelProcess() {
		yield return new WaitForSeconds(_firstDelay);
		while (_simulatorData.IsAbleAddLevel()) {
			OnClickAddLevel();
			yield return new WaitForSeconds(_delayTime);
		}
	}
	IEnumerator PressMinusLevelProcess() {
		yield return new WaitForSeconds(_firstDelay);
		while (_simulatorData.IsAbleMinusLevel()) {
			OnClickMinusLevel();
			yield return new WaitForSeconds(_delayTime);
		}
	}
	IEnumerator PressNextGradeProcess() {
		yield return new WaitForSeconds(_firstDelay);
		while (_simulatorData.IsAbleNextGrade()) {
			OnClickNextGrade();
			yield return new WaitForSeconds(_delayTime);
		}
	}
	IEnumerator PressPrevGradeProcess() {
		yield return new WaitForSeconds(_firstDelay);
		while (_simulatorData.IsAblePrevGrade()) {
			OnClickPrevGrade();
			yield return new WaitForSeconds(_delayTime);
		}
	}


	/// <summary>
	/// Builds stats from scratch: each value is the CharBasic base plus CharBalanceData's growth
	/// for that type and level. Equipment and slot bonuses are not included.
	/// </summary>
	void SetState( CharBasic _charBasic , int _charLevel ) {
		_labelMaxLevel.text = string.Format( "/{0}" , _charBasic._growthInfo._maxLevel );
		_labelCurrentLevel.text = _charLevel.ToString();
		string _starString = string.Empty;
		// Same star color rule as the evolution panel: violet for SPECIAL, gold for LIMIT or
		// AWAKEN, silver otherwise.
		if (_charBasic._growType == (short)CharClassType.CHAR_CLASS_TYPE_SPECIAL) {
			_starString = _stringVioletStar;
		}
		else if (_charBasic._growType == (short)CharClassType.CHAR_CLASS_TYPE_LIMIT || _charBasic._growType == (short)CharClassType.CHAR_CLASS_TYPE_AWAKEN) {
			_starString = _stringGoldStar;
		}
		else {
			_starString = _stringSilverStar;
		}
		// For example, a gold grade with 5 stars sends "icon_star_gold5".
		_objectCurrentStar.SendMessage( "ChangeSpriteByName" , _starString + (int)_charBasic._star );
		BattleCharStat _charStat = new BattleCharStat( 
			(float)_charBasic._damageValue + CharBalanceData.GetDamageValue( _charBasic._damageValue , _charBasic._type , _charLevel ) ,
			_charBasic._supportValue + CharBalanceData.GetSupportValue( _charBasic._supportValue , _charBasic._type , _charLevel ) ,
			(float)_charBasic._health + CharBalanceData.GetHealth( _charBasic._health , _charBasic._type , _charLevel ) ,
			_charBasic._dodgeRate + CharBalanceData.GetDodgeRate( _charBasic._dodgeRate , _charBasic._type , _charLevel ) ,
			_charBasic._criticalRate + CharBalanceData.GetCriticalRate( _charBasic._criticalRate , _charBasic._type , _charLevel ) ,
			_charBasic._criticalEffectRate + CharBalanceData.GetCriticalEffectRate( _charBasic._criticalEffectRate , _charBasic._type , _charLevel ) ,
			_charBasic._damageReduce + CharBalanceData.GetDamageReduce( _charBasic._damageReduce , _charBasic._type , _charLevel )
			);
		string _stringAddOn = "%";
		// Attack, defense and magic show integer damage under title 73, and recovery shows a
		// support percent under title 74. Any other type leaves these labels as they were.
		switch ((CharType)(byte)_charBasic._type) {
			case CharType.CT_ATTACK:
			case CharType.CT_DEFENSE:
			case CharType.CT_MAGIC:
				_spriteMagicValueIcon.spriteName = _attackIconName;
				_labelMagicValueTitle.text = LocalTextData.GetLocalText( 73 );
				_labelMagicValueTotal.text = ( (int)_charStat.GetDamageValue() ).ToString( "0" );
			break;
			case CharType.CT_RECOVERY:
				_spriteMagicValueIcon.spriteName = _supportIconName;
				_labelMagicValueTitle.text = LocalTextData.GetLocalText( 74 );
				_labelMagicValueTotal.text = ( _charStat.GetSupportValue() * 100f ).ToString( "0.##" ) + _stringAddOn;
			break;
		}
		_labelHealthTotal.text = ( (int)_charStat.GetMaxHealth() ).ToString( "0" );
		// Rates are stored as fractions and shown as percents with up to two decimals; for
		// example, 0.1234 becomes "12.34%".
		_labelDodgeRateTotal.text = ( _charStat.GetDodgeRate() * 100f ).ToString( "0.##" ) + _stringAddOn;
		_labelCriticalRateTotal.text = ( _charStat.GetCriticalRate() * 100f ).ToString( "0.##" ) + _stringAddOn;
		_labelCriticalEffectRateTotal.text = ( _charStat.GetCriticalEffectRate() * 100f ).ToString( "0.##" ) + _stringAddOn;
		_labelDamageReduceTotal.text = ( _charStat.GetDamageReduce() * 100f ).ToString( "0.##" ) + _stringAddOn;
	}

}
