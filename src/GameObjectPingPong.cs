/*
 * Moves the object back and forth along local x or y around the position it had at start. A
 * coroutine drives a clock that rises to _seconds, then falls to zero, and repeats, and the chosen
 * curve maps that clock to an offset of up to _position. Stopping restores the x and y of the
 * starting position and keeps the current z.
 */
using UnityEngine;
using System.Collections;

public class GameObjectPingPong : MonoBehaviour
{
	public bool _xAxisMove;
	public float _seconds = 0.5f;
	public float _position = 20.0f;
	/// <summary>
	/// When false, enabling the object does not start the motion.
	/// </summary>
	public bool _enableStart = false;
	public EffectTimeType _effectTimeType = EffectTimeType.ETT_SIN;

	private Transform _transform;
	private Vector3 _defaultPosition;

	private void OnEnable()
	{
		if( _enableStart )
		{
			StartPingPong();
		}
	}

	private void OnDisable()
	{
		StopPingPong();
	}

	/// <summary>
	/// StopPingPong runs first so that a previous run puts the object back before the new starting
	/// position is captured.
	/// </summary>
	private void StartPingPong()
	{
		StopPingPong();

		_transform = transform;
		_defaultPosition = _transform.localPosition;

		StartCoroutine( "PingPong" );
	}

	private void StopPingPong()
	{
		// A null _transform means no motion is running, so there is nothing to restore.
		if( _transform == null )
		{
			return;
		}

		_transform.localPosition = new Vector3( _defaultPosition.x , _defaultPosition.y , _transform.localPosition.z );
		StopAllCoroutines();
		_transform = null;
	}

	private IEnumerator PingPong()
	{
		bool _reverse = false;
		float _currentTime = 0.0f;
		while( true )
		{
			float _value = 0.0f;
			if( _reverse )
			{
				_currentTime = Mathf.Max( _currentTime - Time.deltaTime , 0.0f );
			}
			else
			{
				_currentTime = Mathf.Min( _currentTime + Time.deltaTime , _seconds );
			}

			// With _seconds 0.5 and _position 20 at a clock of 0.25: NORMAL gives 10, SIN gives 20
			// times sin(pi/4), about 14.1, and COS gives 20 times (1 minus cos(pi/4)), about 5.9.
			switch( _effectTimeType )
			{
			case EffectTimeType.ETT_NORMAL:
				_value = _position * ( _currentTime / _seconds );
				break;
			case EffectTimeType.ETT_SIN:
				_value = _position * Mathf.Sin( ( _currentTime / _seconds ) * Mathf.PI / 2.0f );
				break;
			case EffectTimeType.ETT_COS:
				_value = _position * ( 1.0f - Mathf.Cos( ( _currentTime / _seconds ) * Mathf.PI / 2.0f ) );
				break;
			}

			if( _xAxisMove )
			{
				_transform.localPosition = new Vector3( _defaultPosition.x + _value , _defaultPosition.y , _transform.localPosition.z );
			}
			else
			{
				_transform.localPosition = new Vector3( _defaultPosition.x , _defaultPosition.y + _value , _transform.localPosition.z );
			}

			// The clock is clamped to 0 and _seconds, so reaching either end flips the direction
			// on the next frame.
			if( _currentTime >= _seconds )
			{
				_reverse = true;
			}
			else if( _currentTime <= 0.0f )
			{
				_reverse = false;
			}

			yield return null;
		}
	}
}
