/*
 * Sets the camera's orthographic size to whichever is larger: GameUtil's width divided by the
 * screen's pixel width, or GameUtil's height divided by the screen's pixel height.
 */
using UnityEngine;

public class UIRootScreenSet : MonoBehaviour
{
	public UIRoot	_uiRoot		= null;
	public Camera	_camera		= null;

	void Awake()
	{
	}

	void UICameraSetting()
	{
		float _widthScale = 0.0f;
		float _heightScale = 0.0f;
		float _scale = 0.0f;

		_widthScale = GameUtil.GetWidth() / Screen.width;
		_heightScale = GameUtil.GetHeight() / Screen.height;

		_scale = _widthScale > _heightScale ? _widthScale : _heightScale;
		_camera.orthographicSize	= _scale;
	}
}
