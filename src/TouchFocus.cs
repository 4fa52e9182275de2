/*
 * Animates a touch-guide marker. A circle repeatedly grows and fades, and an up or down arrow
 * slides out and jumps back, both timed with real time so Time.timeScale does not affect them.
 * SetFocus parents the marker to a target, while SetDirectFocus uses the marker's own place. Both
 * choose the arrow by screen height, then restart the two coroutines. ReleaseFocus stops the
 * coroutines and hides everything, and OnEnable restarts the animation only if the circle was left
 * active.
 */
using UnityEngine;
using System.Collections;

public class TouchFocus : MonoBehaviour
{
	#region [Property]
	public GameObject											_touchCircle;
	public GameObject											_touchTop;
	public GameObject											_touchBottom;
	#endregion
	
	#region [Variable]
	public float												_playSec						= 0.0f;
	public float												_delaySec						= 0.0f;
	
	public Vector3												_scaleStart						= Vector3.zero;
	public Vector3												_scaleEnd						= Vector3.zero;
	
	public Vector3												_positionStart					= Vector3.zero;
	public Vector3												_positionEnd					= Vector3.zero;
	
	private Transform											_focusTransform					= null;
	#endregion
	
	#region [MonoBehaviour Method]
	private void Awake()
	{
		_focusTransform												= transform;
	}
	
	private void OnDestroy()
	{
		StopAllCoroutines();	
	}
	
	private void OnEnable()
	{
		SetEnableFocus();
	}
	#endregion
	
	#region [Method]
	private void SetEnableFocus()
	{
		if(_touchCircle.activeSelf == true)
		{
			StopAllCoroutines();
			
			if((_touchTop != null) && (_touchBottom != null))
				StartCoroutine("ArrowAnimation");
			
			
			StartCoroutine("CircleAnimation");
		}
	}
	
	private void SetDirectFocus()
	{
		Transform _transform											= transform;
		
		// A marker within 80 of GameUtil.GetHeight() shows the top arrow; any lower position shows
		// the bottom one.
		if(_transform.position.y > (GameUtil.GetHeight() - 80.0f))
		{
			if(_touchTop != null)
				_touchTop.SetActive(true);    //top
			
			if(_touchBottom != null)
				_touchBottom.SetActive(false);
		}
		else
		{
			if(_touchTop != null)
				_touchTop.SetActive(false);    //top
			
			if(_touchBottom != null)
				_touchBottom.SetActive(true);
		}
		
		_touchCircle.SetActive(true);
		
		StopAllCoroutines();
		
		if((_touchTop != null) && (_touchBottom != null))
			StartCoroutine("ArrowAnimation");
		
		StartCoroutine("CircleAnimation");
	}
	
	private void SetFocus(Transform _transform)
	{
		// Resetting local position and scale after reparenting centres the marker on the target.
		_focusTransform.parent											= _transform;
		_focusTransform.localPosition									= Vector3.zero;
		_focusTransform.localScale										= Vector3.one;

		if(_transform.position.y > (GameUtil.GetHeight() - 80.0f))
		{
			if(_touchTop != null)
				_touchTop.SetActive(true);    //top
			
			if(_touchBottom != null)
				_touchBottom.SetActive(false);
		}
		else
		{
			if(_touchTop != null)
				_touchTop.SetActive(false);    //top
			
			if(_touchBottom != null)
				_touchBottom.SetActive(true);
		}
		
		_touchCircle.SetActive(true);
		
		// Stopping first keeps a second pair of coroutines from running alongside the old ones
		// when the focus moves.
		StopAllCoroutines();
		
		if((_touchTop != null) && (_touchBottom != null))
			StartCoroutine("ArrowAnimation");
		
		
		StartCoroutine("CircleAnimation");
	}
	
	private void ReleaseFocus()
	{
		StopAllCoroutines();
		
		if(_touchTop != null)
			_touchTop.SetActive(false);
		
		if(_touchBottom != null)
			_touchBottom.SetActive(false);

		_touchCircle.SetActive(false);
	}
	#endregion
	
	#region [Coroutine]
	/// <summary>
	/// Moves the active arrow from zero towards _positionUp with a sine ease-out over _playSec,
	/// then jumps back and repeats until stopped. It is started only when both arrows exist; if the
	/// top one is inactive, the bottom one is animated.
	/// </summary>
	private IEnumerator ArrowAnimation()
	{
		Transform _transform										= null;
		Vector3 _positionUp											= Vector3.zero;
		
		//현재 활성화되어 있는 트렌스폼을 구한다.
		if(_touchTop.activeSelf == true)
		{
			_transform												= _touchTop.transform;
			// The top arrow moves along the negated end offset, mirroring the bottom arrow's path.
			_positionUp												= -_positionEnd;
		}
		else
		{
			_transform												= _touchBottom.transform;
			_positionUp												= _positionEnd;
		}
		
		_transform.localPosition									= _positionStart;
		
		float _firstPrevTime 										= Time.realtimeSinceStartup;
		float _firstCurrentTime										= 0.0f;
		
		while(true)
		{
			_firstPrevTime += Time.realtimeSinceStartup - _firstPrevTime;
			_firstCurrentTime										= Time.realtimeSinceStartup;
			
			float _prevTime											= Time.realtimeSinceStartup;
			float _currentTime										= 0.0f;
			
			// This compares Time.realtimeSinceStartup itself with _delaySec.
			if(_firstCurrentTime >= _delaySec)
			{
				while(true)
				{
					_currentTime									+= Time.realtimeSinceStartup - _prevTime;
					_prevTime										= Time.realtimeSinceStartup;
					
					//종료의 수
					if(_currentTime >= _playSec)
					{
						_transform.localPosition					= _positionUp;
						yield return null;
						break;
					}
					
					// With _playSec 1.0, at 0.5 seconds the factor is sin(π/4), about 0.71, and it
					// reaches 1 at the end.
					float _val										= Mathf.Sin(_currentTime / _playSec * (Mathf.PI / 2.0f));
					
					_transform.localPosition						= _positionUp * _val;
					
					yield return null;
				}
			}
			else
				yield return null;
		}
	}
	
	/// <summary>
	/// Scales the circle from _scaleStart towards _scaleEnd with the same easing while fading the
	/// widget alpha from 1 to 0, then starts over.
	/// </summary>
	private IEnumerator CircleAnimation()
	{
		Transform _transform										= _touchCircle.transform;
		Vector3 _scaleGap											= _scaleEnd - _scaleStart;
		
		UIWidget _widget											= GameUtil.GetSafeComponent<UIWidget>(_touchCircle);
		
		float _firstPrevTime 										= Time.realtimeSinceStartup;
		float _firstCurrentTime										= 0.0f;
		
		while(true)
		{
			_firstPrevTime += Time.realtimeSinceStartup - _firstPrevTime;
			_firstCurrentTime										= Time.realtimeSinceStartup;
			
			float _prevTime											= Time.realtimeSinceStartup;
			float _currentTime										= 0.0f;
			
			if(_firstCurrentTime >= _delaySec)
			{
				while(true)
				{
					_currentTime									+= Time.realtimeSinceStartup - _prevTime;
					_prevTime										= Time.realtimeSinceStartup;
					
					//종료의 수
					if(_currentTime >= _playSec)
					{
						_transform.localScale						= _scaleEnd;
						// Each cycle holds one frame fully transparent at the end scale before the
						// next cycle begins.
						_widget.alpha								= 0.0f;
						yield return null;
						break;
					}
					
					float _val										= Mathf.Sin(_currentTime / _playSec * (Mathf.PI / 2.0f));
					
					_transform.localScale							= _scaleStart + _scaleGap * _val;
					_widget.alpha									= 1.0f - _val;
					
					yield return null;
				}
			}
			else
				yield return null;
		}
	}
	#endregion
}
