/*
 * Renders the ability panel: level with an experience percentage, the main damage or support stat,
 * and five more stats, each with a total and a bonus. It expects SetViewerType and then
 * SetAbilltyByBattleCharData; the viewer type decides between the level-up button and the preview
 * button. Level and experience come from the inventory entry when the battle data has a nonzero
 * inventory index, and from the battle data otherwise. After the labels are filled, every active
 * sort object is asked to re-sort, as OnEnable also does.
 */
using UnityEngine;

public class CharAbilltyInfo : MonoBehaviour {
	public GameObject _objectButton;
	public GameObject _objectPreviewButtonBig;

	public GameObject _objectCharExpRate;
	public UILabel _labelCharCurrentLevel;
	public UILabel _labelCharMaxLevel;
	
	public UISprite _spriteMagicValueIcon;
	public UILabel _labelMagicValueAdd;
	public UILabel _labelMagicValueTotal;

	public UILabel _labelHealthAdd;
	public UILabel _labelHealthTotal;

	public UILabel _labelDodgeRateAdd;
	public UILabel _labelDodgeRateTotal;

	public UILabel _labelCriticalRateAdd;
	public UILabel _labelCriticalRateTotal;

	public UILabel _labelCriticalEffectRateAdd;
	public UILabel _labelCriticalEffectRateTotal;

	public UILabel _labelDamageReduceAdd;
	public UILabel _labelDamageReduceTotal;

	public GameObject[] _objectSort;

	public string _attackIconName;
	public string _supportIconName;

	BattleCharData _charBattleData;

	int _charViewerType;

	void OnEnable() {
		for (int i = 0; i < _objectSort.Length; i++) {
			if (_objectSort[i].activeInHierarchy)
				_objectSort[i].SendMessage( "Sort" );
		}
	}

	void SetViewerType( int _type ) {
		_charViewerType = _type;
	}
	void SetAbilltyByBattleCharData( BattleCharData _data ) {
		_charBattleData = _data;
		// 경험치
		float _expRate = 0f;
		
		int _level = 1;
		CharInvenBasic _invenBasic = null;
		// Index 0 means there is no inventory entry. The level then comes from the battle data,
		// and the experience label is hidden.
		if (_charBattleData.GetBattleInvenIndex() != 0u ) {
			_invenBasic = CharInvenManager.GetCharInvenByIndex( _charBattleData.GetBattleInvenIndex() );

			// If the index is nonzero but the lookup fails, the level stays 1 and the experience
			// label keeps its earlier state.
			if (_invenBasic != null) {
				_level = _invenBasic.GetLevel();
				float _currentExp = _invenBasic.GetExpert();
				float _maxExp = _invenBasic.GetGrowthInfo().GetNextMaxExperience( _level );
				// The ratio is floored to three decimals, so at most one decimal percent is shown.
				// For example, 250/300 = 0.8333 becomes 0.833, which displays as "83.3".
				_expRate = _currentExp / _maxExp;
				_expRate = Mathf.Floor( _expRate * 1000f ) * 0.001f;
				// At max level the bar shows 100% whatever experience is stored.
				if (_invenBasic.IsMaxLevel()) {
					_expRate = 1f;
				}
				_objectCharExpRate.SetActive( true );
				_objectCharExpRate.SendMessage( "SetText" , string.Format("({0}%)", (_expRate * 100f).ToString( "0.#")) );
			}
		}
		else {
			_level = _charBattleData.GetLevel();
			_objectCharExpRate.SetActive( false );
		}

		// Prefix text 1410 is used at or above the cap, 1121 below it.
		if (_level >= _charBattleData.GetChar()._growthInfo._maxLevel) {
			_labelCharCurrentLevel.text = string.Format( "{0}{1}" , LocalTextData.GetLocalText( 1410 ) , _level );
		}
		else {
			_labelCharCurrentLevel.text = string.Format( "{0}{1}" , LocalTextData.GetLocalText( 1121 ) , _level );
		}
		_labelCharMaxLevel.text = string.Format( "{0}{1}" , LocalTextData.GetLocalText( 1713 ) , _charBattleData.GetChar()._growthInfo._maxLevel.ToString() );

		// 스탯

		string _stringAddOn = "%";
		BattleCharStat _statTotal = _charBattleData.GetTotalStat();
		BattleCharStat _charStat = _charBattleData.GetCharStat();
		BattleCharStat _statAdded = _charBattleData.GetSlotStatPlus();
		CharBasic _charBasic = _charBattleData.GetChar();

		CharType _charType = (CharType)_charBasic._type;
		// Attack, defense and magic show damage, with the bonus as total minus base stat truncated
		// to an int. Recovery shows support as a percent, with the bonus from slot stats. Any
		// other type leaves the icon and labels unchanged.
		switch (_charType) {
		case CharType.CT_ATTACK:
		case CharType.CT_DEFENSE:
		case CharType.CT_MAGIC:
			_spriteMagicValueIcon.spriteName = _attackIconName;
			_labelMagicValueAdd.text = GetAddText( (int)(_statTotal.GetDamageValue() - _charStat.GetDamageValue()) , "0" );
			_labelMagicValueTotal.text = ((int)_statTotal.GetDamageValue()).ToString( "0" );
			break;
		case CharType.CT_RECOVERY:
			_spriteMagicValueIcon.spriteName = _supportIconName;
			_labelMagicValueAdd.text = GetAddText( _statAdded.GetSupportValue() * 100f , "0.##" );
			_labelMagicValueTotal.text = ( _statTotal.GetSupportValue() * 100f ).ToString( "0.##" ) + _stringAddOn;
			break;
		}
		
		_labelHealthAdd.text = GetAddText( (int)(_statTotal.GetMaxHealth() - _charStat.GetMaxHealth()) , "0" );
		_labelHealthTotal.text = ( (int)_statTotal.GetMaxHealth() ).ToString( "0" );
		
		// Percent stats take their bonus from the slot stat, not from total minus base, and scale
		// it by 100.
		_labelDodgeRateAdd.text = GetAddText( _statAdded.GetDodgeRate() * 100f , "0.##" );
		_labelDodgeRateTotal.text = ( _statTotal.GetDodgeRate() * 100f ).ToString( "0.##" ) + _stringAddOn;

		_labelCriticalRateAdd.text = GetAddText( _statAdded.GetCriticalRate() * 100f , "0.##" );
		_labelCriticalRateTotal.text = ( _statTotal.GetCriticalRate() * 100f ).ToString( "0.##" ) + _stringAddOn;

		_labelCriticalEffectRateAdd.text = GetAddText( _statAdded.GetCriticalEffectRate() * 100f , "0.##" );
		_labelCriticalEffectRateTotal.text = ( _statTotal.GetCriticalEffectRate() * 100f ).ToString( "0.##" ) + _stringAddOn;

		_labelDamageReduceAdd.text = GetAddText( _statAdded.GetDamageReduce() * 100f , "0.##" );
		_labelDamageReduceTotal.text = ( _statTotal.GetDamageReduce() * 100f ).ToString( "0.##" ) + _stringAddOn;

		// 버튼
		_objectButton.SetActive( false );
		_objectPreviewButtonBig.SetActive( false );
		CharViewerType _viewerType = (CharViewerType)_charViewerType;
		
		// In inventory selection the level-up button appears only for an owned character below max
		// level. Every other case shows the big preview button.
		switch (_viewerType) {
		case CharViewerType.CVT_INVEN_SELECT:
			
			if (_invenBasic != null && !_invenBasic.IsMaxLevel()) {
				_objectButton.SetActive( true );
			}
			else {
				_objectPreviewButtonBig.SetActive( true );
			}
			break;
		case CharViewerType.CVT_NORMAL:
		case CharViewerType.CVT_NEW:
		case CharViewerType.CVT_OTHER_PLAYER_CHAR:
		case CharViewerType.CVT_JUST_DISPLAY_CHAR:
			_objectPreviewButtonBig.SetActive( true );
			
			break;
		}
		for (int i = 0; i < _objectSort.Length; i++) {
			if (_objectSort[i].activeInHierarchy)
				_objectSort[i].SendMessage( "Sort" );
		}
	}
	/// <summary>
	/// A non-positive bonus returns an empty string, so the label shows nothing. For example, 12
	/// gives "(▲12)".
	/// </summary>
	string GetAddText( int _value , string _form ) {
		if (_value <= 0)
			return string.Empty;

		return string.Format( "(▲{0})" , _value.ToString( _form ) );
	}
	/// <summary>
	/// The float version adds a percent sign, so 2.5 gives "(▲2.5%)".
	/// </summary>
	string GetAddText( float _value , string _form ) {
		if (_value <= 0f)
			return string.Empty;
		
		return string.Format( "(▲{0})" , _value.ToString( _form ) + "%" );
	}
}
