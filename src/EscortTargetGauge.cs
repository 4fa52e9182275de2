/*
 * Shows the escort target's icon and health in escort mode, and hides itself outside it or when
 * the owner's data or the target is missing. Awake sets the first values once; the battle variant
 * then polls the target's health every 0.2 s, while the result variant shows the character's name
 * instead. Polling stops whenever the object is disabled.
 */
using UnityEngine;
using System.Collections;

public class EscortTargetGauge : MonoBehaviour {
	public GameObject _objectIcon;
	public UILabel _charName;
	public UISprite _spriteGauge;
	public UILabel _labelHealth;

	public EscortTargetGaugeType _gaugeType;

	void Awake() {
		if ( BattlePlayManager.IsEscortMode() ) {
			BattlePlayData _playerData = BattlePlayManager.GetOwnerPlayData();

			if ( _playerData == null ) {
				gameObject.SetActive( false );

				return;
			}

			BattleCharData _battleCharData = _playerData.GetEscortTargetChar();

			if ( _battleCharData == null ) {
				gameObject.SetActive( false );

				return;
			}

			BattleCharStat _charStat = _battleCharData.GetTotalStat();

			float _health = EscortBattleManager.GetTargetCurrentHealth();
			float _maxHealth = _charStat.GetMaxHealth();

			_objectIcon.SendMessage( "ChangeSpriteByPath", _battleCharData.GetCharDesignBasic()._uiIconImageName );

			// Health is truncated to int for the text; 349.8 of 1000 reads 349/1000 while the fill
			// is 0.3498.
			_labelHealth.text = string.Format( "{0}/{1}", (int)_health, (int)_maxHealth );
			_spriteGauge.fillAmount = _health / _maxHealth;

			if ( _gaugeType == EscortTargetGaugeType.ETGT_BATTLE ) {
				StopAllCoroutines();
				StartCoroutine( "ProcessBattle", _battleCharData );
			}else if( _gaugeType == EscortTargetGaugeType.ETGT_RESULT ){
				if(_charName != null){
					_charName.text = _battleCharData.GetChar()._name;	
				}
			}
		}
		else {
			gameObject.SetActive( false );
		}
	}

	void OnDisable() {
		StopAllCoroutines();
	}

	IEnumerator ProcessBattle( BattleCharData _battleCharData ) {
		BattleCharStat _charStat = _battleCharData.GetTotalStat();

		float _maxHealth = _charStat.GetMaxHealth();
		
		float _currentHealth = _battleCharData.GetCurrentHealth();
		
		while ( true ) {
			// Only a change since the last poll rewrites the gauge and label.
			if ( _currentHealth != _battleCharData.GetCurrentHealth() ) {
				_currentHealth = _battleCharData.GetCurrentHealth();

				_spriteGauge.fillAmount = _battleCharData.GetCurrentHealth() / _maxHealth;

				_labelHealth.text = string.Format( "{0}/{1}", (int)_battleCharData.GetCurrentHealth(), (int)_maxHealth );
			}
			
			yield return new WaitForSeconds( 0.2f );
		}
	}
}
