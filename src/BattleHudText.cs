/*
 * Shows a running damage total on the battle HUD. The first ShowDamageText after a reset activates
 * the total object, collects its widgets and starts a slide-in; later calls only add to the total
 * and refresh the label. After the slide-in, FadeOut waits, fades the widgets and calls Reset,
 * which stops coroutines, zeroes the total and hides the object, so the next hit starts a new
 * total.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BattleHudText : MonoBehaviour {

	static BattleHudText _instance = null;
	/// <summary>
	/// Looked up by object name on first access and cached; stays null while no such object exists.
	/// </summary>
	public static BattleHudText Instance {
		get {
			if (_instance == null) {
				GameObject _object = GameObject.Find( "GameWidgetBattleHudText" );
				if (_object != null) {
					_instance = GameUtil.GetSafeComponent<BattleHudText>( _object );
				}
			}
			
			return _instance;
		}
	}

	public GameObject _objectTotalDamageLabel;
	public GameObject _objectTotalDamage;

	Transform _totalDamageTrans;

	int _totalDamage = 0;

	List<UIWidget> _fadeOutWidgetList = new List<UIWidget>();

	bool _hasAlreadyRunFadeOut = false;

	void Awake() {
		_totalDamageTrans = _objectTotalDamage.transform;
	}

	void OnEnable() {
		Reset();
	}

	void Reset() {
		StopAllCoroutines();

		_totalDamage = 0;

		_hasAlreadyRunFadeOut = false;

		_fadeOutWidgetList.Clear();

		if ( _objectTotalDamage.activeInHierarchy ) {
			_objectTotalDamage.SetActive( false );
		}
	}

	void SetAlpha( float _alpha ) {
		for ( int i=0; i<_fadeOutWidgetList.Count; i++ ) {
			_fadeOutWidgetList[ i ].alpha = _alpha;
		}
	}

	/// <summary>
	/// Eases y from -5 to 0 over 0.15 s on a sine curve; at 0.075 s, sin(π/4)≈0.71 gives y≈-1.46.
	/// The last frame can pass 0.15 s, so the target is set exactly afterward.
	/// </summary>
	IEnumerator RunTotalDamageEffect() {
		Vector3 _startPos = new Vector3( 0.0f, -5.0f, 0.0f );
		Vector3 _targetPos = new Vector3( 0.0f, 0.0f, 0.0f );

		float _time = 0.0f;
		while ( _time < 0.15f ) {
			_time += Time.deltaTime;

			_totalDamageTrans.localPosition = _startPos - ( _startPos - _targetPos ) * Mathf.Sin( ( _time / 0.15f) * ( Mathf.PI / 2.0f ) );

			yield return null;
		}

		_totalDamageTrans.localPosition = _targetPos;

		if ( !_hasAlreadyRunFadeOut ) {
			StartCoroutine( "FadeOut" );
		}
	}

	IEnumerator FadeOut() {
		_hasAlreadyRunFadeOut = true;

		yield return new WaitForSeconds( 0.35f );

		float _time = 0.0f;
		while ( _time < 0.1f ) {
			_time += Time.deltaTime;

			SetAlpha( Mathf.Cos( ( _time / 0.1f ) * ( Mathf.PI / 2.0f ) ) );

			yield return null;
		}

		// Alpha returns to 1 before Reset hides the object, so the next show starts opaque.
		SetAlpha( 1.0f );

		Reset();
	}

	public void ShowDamageText( int _damage ) {
		_totalDamage += _damage;

		if ( !_objectTotalDamage.activeInHierarchy ) {
			_objectTotalDamage.SetActive( true );

			UIWidget[] _widgets = _objectTotalDamage.GetComponentsInChildren<UIWidget>();
			for (int i = 0; i < _widgets.Length; i++) {
				_fadeOutWidgetList.Add( _widgets[i] );
			}

			StopCoroutine("RunTotalDamageEffect");
			StartCoroutine( "RunTotalDamageEffect" );
		}

		_objectTotalDamageLabel.SendMessage( "SetText", _totalDamage.ToString() );
		_objectTotalDamage.SendMessage( "Sort" );
	}
}
