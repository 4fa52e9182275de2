/*
 * Drives camera effects: a quick zoom for item drops, a viewport narrowed to match a zoom, and a
 * short horizontal shake. All three are measured against the size and position captured in Awake.
 */
using UnityEngine;
using System.Collections;

public class CameraEvent : MonoBehaviour
{
	public Camera _mainCamera;
	public GameObject _zoomLine;
	
	private float _defaultOrthographic;
	private Vector3 _originPosition;
	
	void Awake () 
	{
		_defaultOrthographic = _mainCamera.orthographicSize;
		_originPosition = _mainCamera.transform.position;
	}

	void OnDestroy() 
	{
		StopAllCoroutines();
	}
	

	void SetDropItemEvent(float _scaleSize)
	{
		StartCoroutine("DropItemEvent", _scaleSize);
	}
	
	IEnumerator DropItemEvent(float _scaleSize)
	{
		_zoomLine.SetActive(true);
		_zoomLine.SendMessage("SetDropItemEvent");

		float customSize = _defaultOrthographic * _scaleSize;
		
		// MoveTowards lands exactly on the target, so the equality loop ends; at about 1000 units
		// per second most zooms finish in one frame. Example: default 5 with scale 0.8 zooms to 4,
		// holds 0.5 s, then returns.
		while (_mainCamera.orthographicSize != customSize)
		{
			_mainCamera.orthographicSize = Mathf.MoveTowards(_mainCamera.orthographicSize, customSize, Time.deltaTime * 999.99994f);
			yield return null;
		}
		yield return new WaitForSeconds(0.5f);

		while (_mainCamera.orthographicSize != _defaultOrthographic)
		{
			_mainCamera.orthographicSize = Mathf.MoveTowards(_mainCamera.orthographicSize, _defaultOrthographic, Time.deltaTime * 999.99994f);
			yield return null;
		}
		_zoomLine.SetActive(false);
	}
	
	void SetCameraViewPort()
	{
		if (_mainCamera.orthographicSize > _defaultOrthographic)
		{
			return;
		}
	
		// Example: size 4 of default 5 gives 0.2, so the viewport starts at x 0.1 with width 0.8,
		// centred.
		float zoomSize = 1 - ( _mainCamera.orthographicSize / _defaultOrthographic );
		Rect tempRect = _mainCamera.rect;
		
		tempRect.x = zoomSize * 0.5f;
		tempRect.width = 1 - zoomSize;
		
		_mainCamera.rect = tempRect;
	}
	
	void SetShake()
	{
		// Resetting to the origin first keeps an interrupted shake from adding onto a displaced
		// position.
		StopCoroutine("Shaking");
		_mainCamera.transform.position = _originPosition;
		StartCoroutine("Shaking");
	}

	IEnumerator Shaking()
	{
		// Offsets add up, giving x offsets of +10, -5, +5, -2, +1 and 0, one every 0.05 s.
		float[] shakeValue = {10f, -15f, 10f, -7f, 3f, -1f};
		Vector3 cameraPos = _mainCamera.transform.position;
		for(int i = 0; i < 6; i++)
		{
			cameraPos.x += shakeValue[i];
			_mainCamera.transform.position = cameraPos;
			yield return new WaitForSeconds(0.05f);
		}
		_mainCamera.transform.position = _originPosition;
	}
}
