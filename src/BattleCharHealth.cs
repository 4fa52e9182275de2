/*
 * Draws a character's bar and number as either health or, whenever the data reports energy above
 * zero, energy. Health uses the green strip for the owner's side and the red strip otherwise, each
 * clipped to current over max. A damage strip marks the share just lost and shrinks away. Changes
 * arrive through SetCurrentHealth, which re-checks energy on each call, and the number either
 * jumps or scrolls toward the new value. SetBattleCharData must come first, as every path reads
 * the stored data.
 */
using UnityEngine;
using System.Collections;

public class BattleCharHealth : MonoBehaviour {
	
	public GameObject _objectHealth;
	public tk2dTextMesh _healthText;
	public tk2dClippedSprite _clippedGreen;
	public tk2dClippedSprite _clippedRed;
	public tk2dClippedSprite _clippedDamage;
	public tk2dClippedSprite _clippedEnergy;
	
	// 체력바에 비례하여 데미지 글자 스크롤
	public bool _damageTextScroll;
	
	private float _maxHealth;
	private float _currentHealth;
	
	private float _maxEnergy;
	private float _currentEnergy;
	private BattleCharData _battleCharData;
	
	/// <summary>
	/// Chooses the green strip when true and red when false; SetCurrentHealth re-applies it when
	/// leaving energy mode.
	/// </summary>
	private bool _ownerChar = false;
	
	private Color _healthTextColor = Color.white;
	public Color _energyTextColor = Color.blue;
	
	void OnDestory(){
		StopAllCoroutines();
	}
	
	void OnDisable(){
		StopAllCoroutines();
	}
	
	void SetHealthShow(){
		_objectHealth.SetActive(true);
	}
	
	void SetHealthHide(){
		_objectHealth.SetActive(false);
	}
	
	void SetOwner(bool _owner){
		
		_ownerChar = _owner;
		
		_clippedGreen.gameObject.SetActive(_ownerChar);
		_clippedRed.gameObject.SetActive(!_ownerChar);
	}

	// BattleChar에서 날아오는 메시지 처리
	// Type 처리에 대한 함수가 불린다. 
	
	void SetBattleCharData(BattleCharData _charData){
		_battleCharData = _charData;
		SetMaxHealth();
	}
	
	void SetMaxHealth(){
		
		if( IsShowEnergy() == true )
		{
			SetMaxEnergy();
		}
		else
		{
			_maxHealth = _battleCharData.GetMaxHealth();
			_currentHealth = _battleCharData.GetCurrentHealth();
			
			// Example: 300 of 1200 health clips the strip to 0.25 of its width.
			_clippedGreen.ClipRect = new Rect(0f, 0f, _currentHealth/ _maxHealth, 1f);
			_clippedRed.ClipRect = new Rect(0f, 0f, _currentHealth/ _maxHealth, 1f);
			_clippedDamage.ClipRect = new Rect(0f, 0f, 0f, 1f);
			
			_objectHealth.SetActive(true);
			// 내리자 
			if( _clippedEnergy.gameObject.activeSelf == true )
			{
				_clippedEnergy.gameObject.SetActive(false);
			}
			
			_healthText.color = _healthTextColor;
			_healthText.text = ((int)_currentHealth).ToString();
		}

	}
	
	void SetCurrentHealth (float _current)
	{
		// In energy mode the passed health value is ignored and the energy is read from the data.
		if( IsShowEnergy() == true )
		{
			_clippedGreen.gameObject.SetActive(false);
			_clippedRed.gameObject.SetActive(false);
	
			_clippedEnergy.gameObject.SetActive(true);
			SetCurrentEnergy( _battleCharData.GetCurrentEnergy() );
			
		}
		else
		{
			// Max health is fetched lazily if SetMaxHealth never stored it; with a max still zero
			// nothing is drawn.
			if (_maxHealth == 0f)
			{
				_maxHealth = _battleCharData.GetMaxHealth();
				_currentHealth = _current;
				if (_maxHealth == 0f)
				{
					return;
				}
			}
			
			// A value between 0 and 1 shows as 1, so a character with 0.4 health is not drawn or
			// printed as 0.
			if (_current < 1f && _current > 0f)
			{
				_current = 1f;
			}
			
			if( _clippedEnergy.gameObject.activeSelf == true )
			{
				SetOwner (_ownerChar);				
				_clippedEnergy.gameObject.SetActive(false);				
			}
			
			float _beforeValue = _currentHealth / _maxHealth;
			float _afterValue = _current / _maxHealth;
			
			if (_clippedGreen.gameObject.activeSelf)
			{
				_clippedGreen.ClipRect = new Rect(0f, 0f, _afterValue, 1f);
			}
			else
			{
				_clippedRed.ClipRect = new Rect(0f, 0f, _afterValue, 1f);
			}
			
			if (_current != _currentHealth)
			{
				// 체력바에 비례하여 데미지 글자 스크롤
				if(_damageTextScroll)
				{
					StopCoroutine("DamageText");
					// The scroll starts from _currentHealth, which still holds the old value
					// because it is updated below.
					StartCoroutine("DamageText", _current);
				}
				else if (_objectHealth.activeSelf)
				{ 
					_healthText.color = _healthTextColor;
					_healthText.text = ((int)_current).ToString();
				}
			}
			else
			{
				// With no change, the text is redrawn only if its color differs from the health
				// color, as after energy mode.
				if (_healthText.color != _healthTextColor)
				{
					_healthText.color = _healthTextColor;
					_healthText.text = ((int)_current).ToString();
				}
			}
		
			_currentHealth = _current;
			
			if (_beforeValue > _afterValue)
			{
				// Example: going from 0.5 to 0.3 of the bar places the damage strip at x 0.3 with
				// width 0.2, which DamageClipped shrinks in 0.4 seconds.
				_clippedDamage.ClipRect = new Rect(_afterValue, 0f, _beforeValue - _afterValue, 1f);
				StopCoroutine("DamageClipped");
				StartCoroutine("DamageClipped");
			}
		}

	}
	IEnumerator DamageClipped () 
	{
		
		Rect _rectClipped = _clippedDamage.ClipRect;
		while (_rectClipped.width != 0f){
			float _delta = Time.deltaTime * 0.5f;
			// Shrinks by half the bar width per second, whatever the starting width.
			_rectClipped.width = Mathf.MoveTowards(_rectClipped.width, 0f, _delta);
			_clippedDamage.ClipRect = _rectClipped;
			yield return null;
		}
	}
	
	IEnumerator DamageText (float _targetHealth) 
	{
		float _current = _currentHealth;
		int _currentNumber = (int)_current;
		
		
		// Bigger changes scroll faster: a change of 1000 gives 0.0019, about 526 points a second,
		// and from a change of 1900 up the value is held at 0.001, 1000 points a second.
		float _timeGap =  Mathf.Max(0.001f, (0.003f - 0.0001f * ((Mathf.Abs(_current - _targetHealth) / 100 ) + 1)));
		
		while (_current != _targetHealth){
			
			float _delta = Time.deltaTime * (1f / _timeGap);
			_current = Mathf.MoveTowards(_current, _targetHealth, _delta);
			
			// The text is rewritten only when the whole-number part changes, and only while the
			// bar is shown; its color is left as it is.
			if (_currentNumber != (int)_current){
				_currentNumber = (int)_current;
				if (_objectHealth.activeSelf){
					_healthText.text = _currentNumber.ToString();
				}
			}
			yield return null;
		}
	}
	
	private bool IsShowEnergy()
	{
		// Any energy above zero switches the whole display to energy mode.
		return _battleCharData.GetCurrentEnergy() > 0f ? true : false;
	}
	
	private void SetMaxEnergy (){
		
		_maxEnergy = _battleCharData.GetMaxEnergy() ;
		_currentEnergy = _battleCharData.GetCurrentEnergy();
		
		_clippedEnergy.ClipRect = new Rect(0f, 0f, _currentEnergy/ _maxEnergy, 1f);
		_clippedDamage.ClipRect = new Rect(0f, 0f, 0f, 1f);
		
		_objectHealth.SetActive(true);
		
		_clippedEnergy.gameObject.SetActive(true);
		_clippedGreen.gameObject.SetActive(false);
		_clippedRed.gameObject.SetActive(false);
		
		_healthText.color = _energyTextColor;
		_healthText.text = ((int)_currentEnergy).ToString();
		
	}
	
	private void SetCurrentEnergy (float _current)
	{
		// Same lazy max lookup and 0-to-1 rounding as the health path.
		if (_maxEnergy == 0f)
		{
			_maxEnergy = _battleCharData.GetMaxEnergy();
			if (_maxEnergy == 0f)
			{
				return;
			}
		}
		
		if (_current < 1f && _current > 0f)
		{
			_current = 1f;
		}
		
		float _beforeValue = _currentEnergy / _maxEnergy;
		float _afterValue = _current / _maxEnergy;

		_clippedEnergy.ClipRect = new Rect(0f, 0f, _afterValue, 1f);
		
		if (_current != _currentEnergy)
		{
			if(_damageTextScroll){
				StopCoroutine("DamageTextEnergy");
				StartCoroutine("DamageTextEnergy", _current);
			}
			else if (_objectHealth.activeSelf)
			{ 
				_healthText.color = _energyTextColor;
				_healthText.text = ((int)_current).ToString();
			}
		}

		_currentEnergy = _current;
		
		if (_beforeValue > _afterValue)
		{
			_clippedDamage.ClipRect = new Rect(_afterValue, 0f, _beforeValue - _afterValue, 1f);
			StopCoroutine("DamageClipped");
			StartCoroutine("DamageClipped");
		}
	}
	
	IEnumerator DamageTextEnergy (float _targetEnergy) 
	{
		float _current = _currentEnergy;
		int _currentNumber = (int)_current;
		
		
		// Same speed rule as DamageText, applied to the energy change.
		float _timeGap =  Mathf.Max(0.001f, (0.003f - 0.0001f * ((Mathf.Abs(_current - _targetEnergy) / 100 ) + 1)));
		
		while (_current != _targetEnergy){
			
			float _delta = Time.deltaTime * (1f / _timeGap);
			_current = Mathf.MoveTowards(_current, _targetEnergy, _delta);
			
			if (_currentNumber != (int)_current){
				_currentNumber = (int)_current;
				if (_objectHealth.activeSelf){
					_healthText.text = _currentNumber.ToString();
				}
			}
			yield return null;
		}
	}
	
}
