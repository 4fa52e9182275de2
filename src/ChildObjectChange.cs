/*
 * Flips between two child objects like a card: OnRotate squeezes this transform's x scale to zero
 * over _changeSec, swaps which of the two objects is active, then stretches it back to one.
 * OnScaleUp grows the transform from 0.9 to 1 in x and y. Both measure time with
 * Time.realtimeSinceStartup, so they keep running while Time.timeScale is zero.
 */
using UnityEngine;
using System.Collections;

public class ChildObjectChange : MonoBehaviour
{
	public GameObject 			_objectRotate1;
	public GameObject 			_objectRotate2;
	public float				_changeSec;

	private bool				_rotateProcess = false;

	void OnDestroy()						{ StopAllCoroutines(); }
	/// <summary>
	/// Disabling stops a flip midway, so the busy flag is cleared here; otherwise OnRotate would
	/// refuse every later call.
	/// </summary>
	void OnDisable()						{ StopAllCoroutines(); _rotateProcess = false; }
	void OnEnable()
	{
		Transform trans = gameObject.transform;
		trans.localScale = Vector3.one;
		trans.localRotation = Quaternion.identity;

		// This transform's scale and rotation are restored because a stopped flip can leave x
		// scale near zero; the rotation is reset only on the face that is active.
		if( _objectRotate1.activeSelf )
			_objectRotate1.transform.localRotation = Quaternion.identity;
		else
			_objectRotate2.transform.localRotation = Quaternion.identity;

		_rotateProcess = false;
	}

	public void OnRotate() 
	{
		if( _rotateProcess == true )
			return;

		_rotateProcess = true;
		StopCoroutine("RotateChange2D");
		StartCoroutine("RotateChange2D");
	}

	IEnumerator RotateChange2D()
	{
		Vector3 rotateScale = new Vector3(0.0f, 1.0f, 1.0f);
		Transform controlTrans = gameObject.transform;
		
		float sec = 0.0f;
		float prevTime = Time.realtimeSinceStartup;		

		while(true)
		{
			sec += Time.realtimeSinceStartup - prevTime;
			prevTime = Time.realtimeSinceStartup;
			if( sec >= _changeSec )
			{
				controlTrans.localScale = rotateScale;
				break;
			}

			// Linear squeeze of x from 1 to 0: with _changeSec 0.2, at 0.1 s the x scale is 0.5.
			controlTrans.localScale = Vector3.one - ((Vector3.one-rotateScale) * (sec/_changeSec));
			yield return null;
		}

		yield return null;

		if( _objectRotate1.activeSelf )
		{
			_objectRotate1.SetActive(false);
			_objectRotate2.SetActive(true);
		}
		else
		{
			_objectRotate2.SetActive(false);
			_objectRotate1.SetActive(true);
		}

		sec = 0.0f;
		while(true)
		{
			sec += Time.realtimeSinceStartup - prevTime;
			prevTime = Time.realtimeSinceStartup;
			if( sec >= _changeSec )
			{
				controlTrans.localScale = Vector3.one;
				break;
			}

			controlTrans.localScale = rotateScale + ((Vector3.one-rotateScale) * (sec/_changeSec));
			yield return null;
		}

		_rotateProcess = false;
		// SendMessage requires a receiver by default, so some component on this object must define
		// SetRotateEventEnd or Unity logs an error.
		gameObject.SendMessage("SetRotateEventEnd");
		yield return null;
		GameUtil.ReverseZPosByTranform(controlTrans);
	}

	void OnScaleUp() 
	{
		StopCoroutine("ScaleUp2D");
		StartCoroutine("ScaleUp2D");
	}

	IEnumerator ScaleUp2D()
	{
		Vector3 targetScale = new Vector3(1.0f, 1.0f, 1.0f);
		Vector3 startScale = new Vector3(0.9f, 0.9f, 1.0f);
		Transform controlTrans = gameObject.transform;

		float sec = 0.0f;
		float prevTime = Time.realtimeSinceStartup;

		while(true)
		{
			sec += Time.realtimeSinceStartup - prevTime;
			prevTime = Time.realtimeSinceStartup;
			if( sec >= _changeSec )
			{
				controlTrans.localScale = targetScale;
				break;
			}

			// This equals 0.9 + 0.1 times the elapsed fraction in x and y, while z stays at 1.
			controlTrans.localScale = startScale - ((startScale-targetScale) * (sec/_changeSec));
			yield return null;
		}

		yield return null;
		GameUtil.ReverseZPosByTranform(controlTrans);
	}
}
