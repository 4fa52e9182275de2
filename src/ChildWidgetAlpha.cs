/*
 * Fades the alpha of this object's direct child widgets in or out over time, disabling this
 * object's UIButtonColor components while a fade runs. PlayInAlpha and PlayOutAlpha start the
 * fades, each with its own from and to values.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChildWidgetAlpha : MonoBehaviour
{
	public float					_inFrom;
	public float					_inTo;
	public float					_outFrom;
	public float					_outTo;
	public float					_duration;
	public bool						_isButton = true;
	public GameObject[]				_passObject;

	List<UIWidget>					_childList;

	void OnDestroy()						{ StopAllCoroutines(); }

	bool IsPassObject(GameObject _object)
	{
		if( _object.name == "TouchFocus(Clone)" )
			return true;

		if( _passObject == null )
			return false;

		for( int i=0; i<_passObject.Length; ++i )
		{
			if( _passObject[i] == _object )
				return true;
		}

		return false;
	}

	void SetAlpha(float _alpha)
	{
		// The child list is built on the first call and reused, so children added later are never
		// faded; objects named TouchFocus(Clone) or listed in _passObject are skipped.
		if( _childList == null )
		{
			_childList = new List<UIWidget>();
			Transform trans = gameObject.transform;
			for( int i=0; i<trans.childCount; ++i ) 
			{
				Transform childObject = trans.GetChild(i);
				if( IsPassObject(childObject.gameObject) == true )
					continue;

				UIWidget targetWidget = GameUtil.GetSafeComponent<UIWidget>(childObject.gameObject);
				if( targetWidget )
				{
					targetWidget.alpha = _alpha;
					_childList.Add(targetWidget);
				}
			}
		}
		else
		{
			for( int i=0; i<_childList.Count; ++i )
				_childList[i].alpha = _alpha;
		}
	}

	void ButtonColorEnable(bool _enable)
	{
		if( _isButton == false )
			return;

		UIButtonColor[] buttonColors = GetComponents<UIButtonColor>();
		for( int i=0; i<buttonColors.Length; ++i )
			buttonColors[i].enabled = _enable;
	}

	void PlayInAlpha() 							{ StartCoroutine("PlayIn"); }
	IEnumerator PlayIn()
	{
		ButtonColorEnable(false);
		float _alpha = _inFrom;

		while( _alpha != _inTo )
		{
			// MoveTowards steps by deltaTime/_duration, so a 0 to 1 fade with _duration 0.5 takes
			// 0.5 s; it lands exactly on _inTo, which ends the != loop.
			float delta = Time.deltaTime * (1f/_duration);
			_alpha = Mathf.MoveTowards(_alpha, _inTo, delta);
			SetAlpha(_alpha);
			yield return null;
		}

		ButtonColorEnable(true);
	}

	void PlayOutAlpha()							{ StartCoroutine("PlayOut"); }
	IEnumerator PlayOut()
	{
		ButtonColorEnable(false);
		float _alpha = _outFrom;

		while( _alpha != _outTo )
		{
			float delta = Time.deltaTime * (1f/_duration);
			_alpha = Mathf.MoveTowards(_alpha, _outTo, delta);
			SetAlpha(_alpha);
			yield return null;
		}

		ButtonColorEnable(true);
	}
}
