/*
 * Drives the battle camera. A coroutine that runs for the component's lifetime eases the camera
 * toward a followed transform plus offset, or toward a default position when no target is set. In
 * custom mode, Update turns one-finger drags into clamped pans and two-finger pinches into clamped
 * orthographic zoom. Mode, result, target and offset come in through small private setters.
 * OrthographicProcess, ShakeProcess and CameraMoveProcess are started by name so they can be
 * stopped and restarted by name. Size changes made here are passed to _objectBlackResources
 * through "SetOrthographicToScale".
 */
using UnityEngine;
using System.Collections;

public class GameCameraManager : MonoBehaviour
{
	public Camera		_mainCamera;
	public GameObject	_objectBlackResources;

	/// <summary>
	/// This and the two touch limits are multiplied by the resolution ratio in Awake, without
	/// truncation.
	/// </summary>
	public float		_defaultOrthographic	= 320;
	public float		_touchOrthographicMin	= 320;
	public float		_touchOrthographicMax	= 500;
	/// <summary>
	/// Point the camera eases back to when no target transform is set; it is not scaled.
	/// </summary>
	public Vector3		_defaultPosition;

	public GameObject	_objectMsgBox;

	public Transform	_transformBlueReady;
	public Transform	_transformBlueBottom;
	public Transform	_transformRedReady;
	public Transform	_transformRedBottom;

	/// <summary>
	/// Per-axis pan bounds that SliceMove clamps the camera position into.
	/// </summary>
	public Vector2		_sliceMoveLimitMin;
	public Vector2		_sliceMoveLimitMax;

	private float		_cameraSmoothTime		= 0.05f;

	private Transform   _cameraTransform;
	private Transform	_targetTransform;
	
	/// <summary>
	/// Touch count seen on the previous frame; a change marks a new gesture, so reference values
	/// are reset.
	/// </summary>
	private int			_touchCount = 0;
	private float		_touchScaleDistance = 0;
	private ResultType	_resultType;
	private CameraMode	_cameraMode;
	
	private float		_touchStartTime = 0.0f;
	private Vector3		_touchLastPosition = Vector3.zero;
	private float		_touchDistance = 0;
	/// <summary>
	/// Pinch target size, accumulated across frames and clamped to the touch limits.
	/// </summary>
	private float		_touchOrthographic = 0;

	private Vector3		_offsetPos = Vector3.zero;

	private void Awake()
	{
		_defaultOrthographic 	*= GameUtil.GetTk2dResolutionRatio();
		_touchOrthographicMin 	*= GameUtil.GetTk2dResolutionRatio();
		_touchOrthographicMax 	*= GameUtil.GetTk2dResolutionRatio();

		_cameraTransform = _mainCamera.transform;
		
		// Start Camera Move Processes
		StartCoroutine("CameraMoveProcess");

		// Starts zoomed out at _touchOrthographicMax.
		SetDirectZoomCamera(true);
	}

	private void OnDisable()
	{
		StopAllCoroutines();
	}
	
	private void OnDestory()
	{
		StopAllCoroutines();
	}

	private void SetMode(CameraMode _mode)
	{
		_cameraMode = _mode;
		// Also notifies other components on this object that receive SetCameraMode.
		gameObject.SendMessage("SetCameraMode", _cameraMode);
	}
	
	private void SetResultType(ResultType _result)
	{
		_resultType = _result;
	}
	private void SetGameEnd()
	{
		// Stops only the shake, leaving the camera wherever the last shake frame put it.
		StopCoroutine("ShakeProcess");
	}

	private void SetBattleReadyView()
	{
		SetMode(CameraMode.CM_EXTEND_MOVE);
		SetDirectZoomCamera(true);

		// Snaps the camera to the world origin at max zoom; CameraMoveProcess then eases it from
		// there.
		SetDirectCamPos(Vector3.zero);
	}

	private void Update()
	{
		// Touch input is handled only in CM_CUSTOM, with no message box or back-button window
		// open.
		if (CameraMode.CM_CUSTOM != _cameraMode) 
		{
			return;
		}
		
		if (_objectMsgBox.activeSelf) 
		{
			return;	
		}

		if (null != BackButtonManager.GetLastOpenWindow())
		{
			return;	
		}

		bool _bBegan = false;
		bool _bMoved = false;
		bool _bEnded = false;
		
		Vector3 _touchPosition = Vector3.zero;

		if (Input.touchCount == 1)
		{
			_bBegan = (Input.GetTouch(0).phase == TouchPhase.Began);
			_bMoved = (Input.GetTouch(0).phase == TouchPhase.Moved);
			_bEnded = (Input.GetTouch(0).phase == TouchPhase.Ended);
			
			_touchPosition = Input.GetTouch (0).position;
			
			// Resets the last position on the first one-finger frame, so the first delta does not
			// jump from a stale point.
			if (_touchCount != Input.touchCount)
			{
				_touchLastPosition = _touchPosition;
			}
		}
		else if (Input.touchCount >= 2)
		{
			// Pinch zoom
			float _newTouchScaleDistance = Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
			
			// At the start of a pinch, the finger distance and current size become the baseline.
			if (_touchCount != Input.touchCount)
			{
				_touchScaleDistance = _newTouchScaleDistance;
				_touchOrthographic 	= _mainCamera.orthographicSize;
			}
			
			// Spreading the fingers gives a negative scale and a smaller size, e.g. a 20-pixel
			// spread gives -0.1, lowering the target by 10% of the default size.
			SliceScale((_touchScaleDistance - _newTouchScaleDistance) * 0.005f);
			
			_touchScaleDistance = _newTouchScaleDistance;
		}

		_touchCount = Input.touchCount;
		
		if (_bBegan)
		{
			_touchStartTime 	= Time.time;
			_touchLastPosition 	= _touchPosition;
		}
		else if (_bMoved)
		{
			_touchDistance += Vector3.Distance(_touchLastPosition, _touchPosition);
			
			// A drag pans only after more than 49.9 pixels of total movement or more than one
			// second held, so short taps leave the camera still.
			if (_touchDistance > 49.9f ||
			    ((Time.time - _touchStartTime) > 1.0f))
			{
				SliceMove(_touchPosition);
			}
			
			_touchLastPosition = _touchPosition;
		}
		else if (_bEnded)
		{
			float _diffTime = Time.time - _touchStartTime;

			// A short, small touch that hits the UI returns here, before the gesture values below
			// are reset.
			if (_diffTime < 1.0f &&
			    _touchDistance < 50.0f &&
			    true == UICamera.Raycast(_touchPosition))
			{
				return;
			}

			_touchStartTime 	= 0.0f;
			_touchDistance 		= 0.0f;
			_touchLastPosition 	= Vector3.zero;
		}
	}

	private void SetOffset(Vector3 _pos)
	{
		_offsetPos = _pos;
	}

	private void SetTargetTransform(Transform _tarnsform)
	{
		_targetTransform = _tarnsform;
	}

	private void SetTargetGameEndEffect(Transform _tarnsform)
	{
		_targetTransform = _tarnsform;
		StopCoroutine("CameraMoveProcess");
		StartCoroutine("CameraMoveProcess");
	}

	private void SetTargetNull()
	{
		_targetTransform = null;
	}

	private void MoveOrthographicSize(float _orthoRate)
	{	
		StopCoroutine("OrthographicProcess");
		// Target size is the default reduced by the rate, e.g. rate 0.2 with a default of 320
		// gives 256.
		StartCoroutine("OrthographicProcess", (_defaultOrthographic - (_defaultOrthographic * _orthoRate)));
	}

	private void MoveOrthographicSizeUp()
	{
		StopCoroutine("OrthographicProcess");
		StartCoroutine("OrthographicProcess", _touchOrthographicMax);
	}

	private IEnumerator OrthographicProcess(float _orthoSize)
	{
		float _velocity = 0.0f;

		// Also ends as soon as the mode leaves CM_CUSTOM and CM_EXTEND_MOVE.
		while (_mainCamera.orthographicSize != _orthoSize && 
		       (CameraMode.CM_CUSTOM == _cameraMode ||
		       CameraMode.CM_EXTEND_MOVE == _cameraMode))
		{
			_mainCamera.orthographicSize 	= Mathf.SmoothDamp (_mainCamera.orthographicSize, _orthoSize, ref _velocity, _cameraSmoothTime);
			_objectBlackResources.SendMessage("SetOrthographicToScale", _mainCamera.orthographicSize);
			yield return null;
		}
	}

	private IEnumerator CameraMoveProcess()
	{	
		Vector3 velocity 			= Vector3.zero;
		
		while (true)
		{
			// Follows only in CM_EXTEND_MOVE, or in CM_CUSTOM while no finger is down, so it does
			// not fight a user drag.
			if ((CameraMode.CM_CUSTOM == _cameraMode && 0 == Input.touchCount) ||
			    CameraMode.CM_EXTEND_MOVE == _cameraMode)
			{
				if (null == _targetTransform)
				{
					_cameraTransform.position = Vector3.SmoothDamp (_cameraTransform.position, _defaultPosition, ref velocity, _cameraSmoothTime);
				}
				else
				{
					Vector3 _targetPosition = (_targetTransform.position + _offsetPos);
					_targetPosition.z 		= _defaultPosition.z;
					_cameraTransform.position = Vector3.SmoothDamp (_cameraTransform.position, _targetPosition, ref velocity, _cameraSmoothTime);
				}
			}
			yield return null;	
		}
	}

	private void HorizontalShake()
	{
		// Shakes only while no result has been set.
		if (ResultType.RT_NONE != _resultType)
		{
			return;
		}
		StopCoroutine("ShakeProcess");
		StartCoroutine("ShakeProcess");
	}

	private IEnumerator ShakeProcess()
	{
		float _elapsed = 0.0f;
		float _duration = 0.2f;
		float _magnitude = 10.0f;
	
		// Jitter is applied around this starting position, only on x.
		Vector3 originalCamPos = _cameraTransform.position;
		
		while (_elapsed < _duration) {
			
			_elapsed += Time.deltaTime;
			
			float percentComplete = _elapsed / _duration;					
			// Damper stays 1 for the first 75% of the shake, then falls linearly, e.g. 87.5% gives
			// 4 * 0.875 - 3 = 0.5 and damper 0.5. On the last frame the damper is 0, restoring the
			// original x.
			float damper = 1.0f - Mathf.Clamp(4.0f * percentComplete - 3.0f, 0.0f, 1.0f);
		
			// map value to [-1, 1]
			float x = Random.value * 2.0f - 1.0f;
			x *= _magnitude * damper;
		
			// Skipped while paused; deltaTime is also 0 then, so the loop waits until time
			// resumes.
			if (Time.timeScale != 0.0f)
			{
				_cameraTransform.position = new Vector3(originalCamPos.x + x, originalCamPos.y, originalCamPos.z);
			}
			yield return null;
		}
	}

	private void SliceMove(Vector3 _touchPosition)
	{
		// Moves opposite to the finger so the scene follows it; the screen-pixel delta is applied
		// to the world position unconverted.
		Vector3 _newPosition = _cameraTransform.position - (_touchPosition - _touchLastPosition);
		_newPosition.x	= Mathf.Max(_sliceMoveLimitMin.x, _newPosition.x);
		_newPosition.x	= Mathf.Min(_sliceMoveLimitMax.x, _newPosition.x);
		_newPosition.y	= Mathf.Max(_sliceMoveLimitMin.y, _newPosition.y);
		_newPosition.y	= Mathf.Min(_sliceMoveLimitMax.y, _newPosition.y);
		
		_cameraTransform.position = _newPosition;
	}

	private void SliceScale(float _scale)
	{
		float _velocity = 0;

		_touchOrthographic = Mathf.Max (_touchOrthographicMin, Mathf.Min(_touchOrthographicMax, _touchOrthographic + (_defaultOrthographic * _scale)));
		// Velocity starts at zero on every call, so each frame moves the size only part of the way
		// to the pinch target.
		_mainCamera.orthographicSize = Mathf.SmoothDamp (_mainCamera.orthographicSize, _touchOrthographic, ref _velocity, 0.03f, float.PositiveInfinity, Time.deltaTime);
		_objectBlackResources.SendMessage("SetOrthographicToScale", _mainCamera.orthographicSize);
		
		// Passing _touchLastPosition makes the delta zero, so this only re-clamps the current
		// position to the pan bounds.
		SliceMove(_touchLastPosition);
	}

	private void SetDirectCamPos(Vector3 _pos)
	{
		_cameraTransform.position	= _pos;
	}

	private void SetDirectZoomCamera(bool _zomOut)
	{
		StopCoroutine("OrthographicProcess");

		// True picks the maximum size (zoomed out), false the minimum.
		float _orthoSize 			= (true == _zomOut) ? _touchOrthographicMax : _touchOrthographicMin;
		_mainCamera.orthographicSize = _orthoSize;
		_objectBlackResources.SendMessage("SetOrthographicToScale", _mainCamera.orthographicSize);
	}
}
