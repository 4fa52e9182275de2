/*
 * Pans and pinch-zooms an orthographic camera from touch input, but only while UICamera's selected
 * object is on the layer named by _touchLayerMask. One finger drags the camera once the gesture
 * passes a dead zone. Two fingers change the orthographic size within a minimum and maximum. Every
 * move is clamped to a region derived from _sliceMoveSize, the screen size and the maximum zoom.
 * OnMoveObject eases the camera to a given position unless a drag takes over.
 */
using UnityEngine;
using System.Collections;

public class GameObjectTouchMove : MonoBehaviour 
{
	public Camera _camera;
	public float _touchOrthographicMin = 1.0f;
	public float _touchOrthographicMax = 2.0f;
	public Vector2 _sliceMoveSize;
	public bool _isVertical = true;
	public string _touchLayerMask;

	private int _touchCount;
	private float _touchScaleDistance;
	private bool _touchDown;
	private bool _touchSlice;
	private bool _touchUp;
	private float _touchStartTime;
	private Vector3 _touchLastPosition;
	private float _touchDistance;
	private Transform _transform;
	private float _touchOrthographic;
	private int _screenWidth;
	private int _screenHeight;

	private void Awake()
	{
		_transform = _camera.transform;
		// The starting size and both zoom limits are divided by the NGUI resolution ratio.
		_touchOrthographic = _camera.orthographicSize / GameUtil.GetNguiResolutionRatio();
		_touchOrthographicMin /= GameUtil.GetNguiResolutionRatio();
		_touchOrthographicMax /= GameUtil.GetNguiResolutionRatio();

		if( GameSettingManager.GameSettingData.IsSwitchOption( GameSettingSwitchType.GGST_FULLSCREEN_RESOLUTION ) )
		{
			_screenWidth = ( int )GameUtil.GetWidth();
			_screenHeight = ( int )GameUtil.GetHeight();
		}
		else
		{
			_screenWidth = Screen.width;
			// Without the fullscreen option the view is fitted to 5:3 using integer division. A
			// 1920 by 1080 screen gives a height of 1152, which is too tall, so the height becomes
			// 1080 and the width 1080 / 3 * 5 = 1800.
			_screenHeight = Screen.width / 5 * 3;

			if( _screenHeight > Screen.height )
			{
				_screenHeight = Screen.height;
				_screenWidth = Screen.height / 3 * 5;
			}
		}
	}

	private void OnEnable()
	{
		StopAllCoroutines();
	}

	private void OnDisable()
	{
		StopAllCoroutines();
	}

	private bool IsRayCollider()
	{
		// True only when a selected object exists and its layer name equals _touchLayerMask.
		GameObject _colliderObj = UICamera.selectedObject;
		if( _colliderObj == null )
		{
			return false;
		}

		return LayerMask.LayerToName( _colliderObj.layer ) == _touchLayerMask;
	}

	private void Update()
	{
		// The phase flags describe this frame only.
		_touchDown = false;
		_touchSlice = false;
		_touchUp = false;

		Vector3 _currentPosition = Vector3.zero;
		if ( Input.touchCount == 1 )
		{
			_touchDown = Input.GetTouch( 0 ).phase == TouchPhase.Began;
			_touchSlice = Input.GetTouch( 0 ).phase == TouchPhase.Moved;
			_touchUp = Input.GetTouch( 0 ).phase == TouchPhase.Ended;

			_currentPosition = Input.GetTouch( 0 ).position;

			// When the finger count has just changed, such as after a pinch ends, the last
			// position is reset so the first drag frame does not jump.
			if ( _touchCount != Input.touchCount )
			{
				_touchLastPosition = _currentPosition;
			}
		}
		else if ( Input.touchCount >= 2 )
		{
			Touch _touch = Input.GetTouch( 0 );
			float _currentScaleDistance = Vector2.Distance( _touch.position , Input.GetTouch( 1 ).position );

			// When a pinch begins, the baseline distance is taken fresh and the target size starts
			// from the camera's current size.
			if ( _touchCount != Input.touchCount )
			{
				_touchScaleDistance = _currentScaleDistance;
				_touchOrthographic = _camera.orthographicSize;
			}

			if ( IsRayCollider() )
			{
				// Fingers moving apart give a negative amount and zoom in: a gap growing from 200
				// to 300 pixels subtracts 0.5 from the target size.
				SliceScale( ( _touchScaleDistance - _currentScaleDistance ) * 0.005f );
			}

			_touchScaleDistance = _currentScaleDistance;
		}

		_touchCount = Input.touchCount;

		// With two or more fingers the phase flags stay false, so the drag logic below is skipped.
		if ( _touchDown == false && _touchSlice == false && _touchUp == false )
		{
			return;
		}
		else if ( IsRayCollider() == false )
		{
			// A touch outside the layer clears the drag state so that a later drag starts from
			// scratch.
			_touchSlice = false;
			_touchStartTime = 0.0f;
			_touchDistance = 0.0f;
			_touchLastPosition = _currentPosition;
			return;
		}

		if ( _touchDown )
		{
			_touchStartTime = Time.time;
			_touchLastPosition = _currentPosition;
		}

		if ( _touchSlice )
		{
			_touchDistance += Vector3.Distance( _touchLastPosition , _currentPosition );
			// Dead zone: the camera pans only after the finger has traveled more than 49.9 pixels
			// in total or more than one second after the touch began.
			if( _touchDistance > 49.9f || Time.time - _touchStartTime > 1 )
			{
				SliceMove( _currentPosition );
			}

			_touchLastPosition = _currentPosition;
		}
		else if ( _touchUp )
		{
			_touchStartTime = 0.0f;
			_touchDistance = 0.0f;
			_touchLastPosition = Vector3.zero;
		}
	}

	/// <summary>
	/// Moves the camera opposite to the finger's movement since _touchLastPosition, so this must
	/// run before that field is updated. Each axis is then clamped to plus or minus half of
	/// _sliceMoveSize minus the screen size times the maximum zoom. For example, a width of 4000, a
	/// screen width of 1800 and a maximum of 2 allow x between -200 and 200. When _isVertical is
	/// false, y is held at 0.
	/// </summary>
	private void SliceMove( Vector3 _touchPosition )
	{
		Vector3 _movePosition = _transform.localPosition - ( _touchPosition - _touchLastPosition );
		Vector2 _size = _sliceMoveSize;
		_size.x = ( _sliceMoveSize.x - _screenWidth * _touchOrthographicMax ) * 0.5f;
		if ( _isVertical )
		{
			_size.y = ( _sliceMoveSize.y - _screenHeight * _touchOrthographicMax ) * 0.5f;
		}
		else
		{
			_size.y = 0.0f;
		}
		
		_movePosition.x = Mathf.Max( -_size.x , _movePosition.x );
		_movePosition.x = Mathf.Min(  _size.x , _movePosition.x );

		_movePosition.y = Mathf.Max( -_size.y , _movePosition.y );
		_movePosition.y = Mathf.Min(  _size.y , _movePosition.y );

		_transform.localPosition = _movePosition;
	}

	private void SliceScale( float _scale )
	{
		float _velocity = 0.0f;
		// The target size is clamped to the limits. The velocity starts at zero on every call, so
		// each frame moves the camera part of the way toward the target over a 0.03 second
		// smoothing time.
		_touchOrthographic = Mathf.Max ( _touchOrthographicMin , Mathf.Min( _touchOrthographicMax , _touchOrthographic + _scale ) );
		_camera.orthographicSize = Mathf.SmoothDamp( _camera.orthographicSize , _touchOrthographic , ref _velocity , 0.03f , Mathf.Infinity , Time.deltaTime );

		// Passing the last position gives a zero drag delta, so this only clamps the camera into
		// the bounds for the new size.
		SliceMove( _touchLastPosition );
	}

	private void OnMoveObject( Vector3 _position )
	{
		// Stopping by name ends a previous move, which works because it was started by name.
		StopCoroutine( "MoveObject" );
		StartCoroutine( "MoveObject" , _position );
	}

	private IEnumerator MoveObject(Vector3 _position)
	{
		float _moveSec = 0.4f;
		float _currentTime = 0.0f;
		Vector3 _targetPos = _position;
		Vector3 _currentPos = _transform.localPosition;

		while (true)
		{
			if( _touchSlice )
			{
				// A drag that has passed the dead zone cancels the animated move.
				if( _touchDistance > 49.9f || Time.time - _touchStartTime > 1 )
				{
					yield break;
				}
			}

			_currentTime += Time.deltaTime;

			if( _currentTime >= _moveSec )
			{
				_transform.localPosition = _position;
				
				yield break;
			}

			// The move eases in with 1 minus cosine over 0.4 s; at 0.2 s it has covered about 29
			// percent of the distance. It is clamped like SliceMove on every frame, and once 0.4 s
			// have passed the camera is set to the target position and the move ends.
			Vector3 _movePosition = _currentPos - ( _currentPos - _targetPos ) * ( 1f - Mathf.Cos( ( _currentTime / _moveSec ) * Mathf.PI / 2.0f ) );
			Vector2 _size = _sliceMoveSize;
			_size.x = ( _sliceMoveSize.x - _screenWidth * _touchOrthographicMax ) * 0.5f;
			if ( _isVertical )
			{
				_size.y = ( _sliceMoveSize.y - _screenHeight * _touchOrthographicMax ) * 0.5f;
			}
			else
			{
				_size.y = 0.0f;
			}
			
			_movePosition.x = Mathf.Max( -_size.x , _movePosition.x );
			_movePosition.x = Mathf.Min(  _size.x , _movePosition.x );
			
			_movePosition.y = Mathf.Max( -_size.y , _movePosition.y );
			_movePosition.y = Mathf.Min(  _size.y , _movePosition.y );
			
			_transform.localPosition = _movePosition;

			yield return null;
		}
	}
}
