/*
 * Plays a boss-stage camera sequence: the main orthographic camera zooms in and back out, pans to
 * a given world point and back with a slow-motion hold in between, and a temporary effect prefab
 * is spawned at that point. SetBossDirect starts ProcessScale and ProcessMove side by side, each
 * waiting out its own start delay. Both coroutines ease from and return to the rest size and
 * position that Awake captures. Each phase turns elapsed time into a 0..1 rate using _scaleUpType
 * or _cameraMoveType. Any other enum value leaves the rate at 0 until the phase's final snap.
 */
using UnityEngine;
using System.Collections;

public class GameBossStageDirect : MonoBehaviour
{
	public Camera			_mainCamera;
	public float			_orthographicScaleSeconds = 5;
	/// <summary>
	/// Awake multiplies this and _scaleUpOrthographic by the resolution ratio and truncates to int,
	/// e.g. a ratio of 1.5 turns 500 into 750 and 180 into 270.
	/// </summary>
	public int				_defaultOrthographic = 500;
	/// <summary>
	/// Amount subtracted from the rest size at full zoom, so with the defaults the size goes from
	/// 500 down to 320 and back.
	/// </summary>
	public int				_scaleUpOrthographic = 180;
	public string			_directPrefab;
	public float			_orthographicStartSeconds;
	public float			_orthographicEndSeconds;
	public EffectTimeType	_scaleUpType;
	public Vector3			_cameraOffset = Vector3.zero;
	public float			_cameraMoveSeconds = 5;
	public float 			_cameraMoveStartSeconds;
	public float 			_cameraMoveEndSeconds;
	/// <summary>
	/// Time.timeScale during the hold at the target; WaitForSeconds counts scaled time, so with 0.5
	/// a 2-second hold lasts 4 real seconds.
	/// </summary>
	public float			_slowTime = 0.5f;
	public EffectTimeType	_cameraMoveType;

	private Vector3			_defaultPosition;

	private void Awake()
	{
		// Captured before any pan, so the return trip lands back on the camera's starting spot.
		_defaultPosition 		= _mainCamera.transform.position;

		_defaultOrthographic 	= (int)(_defaultOrthographic * GameUtil.GetTk2dResolutionRatio());
		_scaleUpOrthographic 	= (int)(_scaleUpOrthographic * GameUtil.GetTk2dResolutionRatio());
	}

	private void SetBossDirect(Vector3 _position)
	{
		StartCoroutine("ProcessScale");
		_position		+= _cameraOffset;
		// Keeping the camera's own depth makes the pan change only x and y.
		_position.z		= _defaultPosition.z;

		StartCoroutine("ProcessMove", _position);

		GameObject _objectClone 		= ResourceManager.LoadBundleToGameObject(BundleType.Prefab, _directPrefab);
		Transform _tfChild 				= _objectClone.transform;
		_tfChild.localScale 			= Vector3.one;
		_tfChild.localPosition		 	= new Vector3(_position.x, _position.y, -1);
		_objectClone.SetActive(true);
		// Lifetime is the pan start delay plus the hold plus both pan legs, e.g. start 1, hold 2
		// and move 5 give 13 seconds.
		Destroy(_objectClone, _cameraMoveStartSeconds + _cameraMoveEndSeconds + _cameraMoveSeconds + _cameraMoveSeconds);
	}

	private IEnumerator ProcessScale()
	{
		yield return new WaitForSeconds(_orthographicStartSeconds);

		float _currentTime = 0;

		while (true)
		{
			_currentTime += Time.deltaTime;

			// The loop exits before the rate reaches 1, which is why the full zoom is set
			// explicitly after it.
			if (_currentTime >= _orthographicScaleSeconds)
				break;

			float _rate = 0;

			switch (_scaleUpType)
			{
				case EffectTimeType.ETT_NORMAL:
					_rate = _currentTime / _orthographicScaleSeconds;
					break;
					
				case EffectTimeType.ETT_SIN:
					// Sine eases out and cosine eases in; halfway through, linear gives 0.5, sine
					// about 0.707 and cosine about 0.293.
					_rate = Mathf.Sin(_currentTime / _orthographicScaleSeconds * (Mathf.PI/2));
					break;
					
				case EffectTimeType.ETT_COS:
					_rate = 1.0f - Mathf.Cos(_currentTime / _orthographicScaleSeconds * (Mathf.PI/2));
					break;
			}

			// Shrinks the size from the rest value, e.g. 500 - 180 * 0.5 = 410 at a rate of 0.5.
			_mainCamera.orthographicSize = _defaultOrthographic - _scaleUpOrthographic * _rate;

			yield return null;
		}

		_mainCamera.orthographicSize = _defaultOrthographic - _scaleUpOrthographic;

		yield return new WaitForSeconds(_orthographicEndSeconds);

		_currentTime = 0;

		while (true)
		{
			_currentTime += Time.deltaTime;

			if (_currentTime >= _orthographicScaleSeconds)
				break;

			float _rate = 0;
			
			switch (_scaleUpType)
			{
				case EffectTimeType.ETT_NORMAL:
					_rate = _currentTime / _orthographicScaleSeconds;
					break;
					
				case EffectTimeType.ETT_SIN:
					_rate = Mathf.Sin(_currentTime / _orthographicScaleSeconds * (Mathf.PI/2));
					break;
					
				case EffectTimeType.ETT_COS:
					_rate = 1.0f - Mathf.Cos(_currentTime / _orthographicScaleSeconds * (Mathf.PI/2));
					break;
			}

			// Same easing in reverse, growing from the zoomed size back to the rest size, e.g. 320
			// + 180 * 0.5 = 410.
			_mainCamera.orthographicSize = _defaultOrthographic - _scaleUpOrthographic + (_scaleUpOrthographic * _rate);

			yield return null;
		}

		_mainCamera.orthographicSize = _defaultOrthographic;
	}

	private IEnumerator ProcessMove(Vector3 _position)
	{
		yield return new WaitForSeconds(_cameraMoveStartSeconds);
				
		float _currentTime = 0;
		Transform _transform = _mainCamera.transform;

		while (true)
		{
			_currentTime += Time.deltaTime;
			
			if (_currentTime >= _cameraMoveSeconds)
				break;

			float _rate = 0;
			switch (_cameraMoveType)
			{
				case EffectTimeType.ETT_NORMAL:
					_rate = _currentTime / _cameraMoveSeconds;
					break;
					
				case EffectTimeType.ETT_SIN:
					_rate = Mathf.Sin(_currentTime / _cameraMoveSeconds * (Mathf.PI/2));
					break;
					
				case EffectTimeType.ETT_COS:
					_rate = 1.0f - Mathf.Cos(_currentTime / _cameraMoveSeconds * (Mathf.PI/2));
					break;
			}

			// Moves from the rest position toward the target, e.g. rate 0.25 from x 0 to x 100
			// gives x 25.
			_transform.position = _defaultPosition - ((_defaultPosition - _position) * _rate);
			yield return null;
		}

		_transform.position = _defaultPosition - (_defaultPosition - _position);

		// timeScale is global, so Time.deltaTime in ProcessScale and elsewhere slows down during
		// the hold too.
		Time.timeScale 	= _slowTime;
		yield return new WaitForSeconds(_cameraMoveEndSeconds);
		// Resets to 1.0 regardless of the value timeScale had before the hold.
		Time.timeScale	= 1.0f;

		_currentTime = 0;
		while (true)
		{
			_currentTime += Time.deltaTime;
			
			if (_currentTime >= _cameraMoveSeconds)
				break;
			
			float _rate = 0;
			
			switch (_cameraMoveType)
			{
				case EffectTimeType.ETT_NORMAL:
					_rate = _currentTime / _cameraMoveSeconds;
					break;

				case EffectTimeType.ETT_SIN:
					_rate = Mathf.Sin(_currentTime / _cameraMoveSeconds * (Mathf.PI/2));
					break;
					
				case EffectTimeType.ETT_COS:
					_rate = 1.0f - Mathf.Cos(_currentTime / _cameraMoveSeconds * (Mathf.PI/2));
					break;
			}

			// Return leg from the target back to the rest position, with the same easing type.
			_transform.position = _position - ((_position - _defaultPosition) * _rate);
			yield return null;
		}

		_transform.position = _defaultPosition;
	}

}
