// Stands in for NGUI's NGUITools (plain: the static helpers that callers use).
using UnityEngine;

/// <summary>
/// Static helpers of NGUI.
/// </summary>
public static class NGUITools
{
	/// <summary>
	/// Turns the object on or off; a null object is ignored.
	/// </summary>
	public static void SetActive(GameObject _go, bool _state)
	{
		if (_go != null)
		{
			_go.SetActive(_state);
		}
	}

	/// <summary>
	/// A random whole number from _min to _max, both included.
	/// </summary>
	public static int RandomRange(int _min, int _max)
	{
		if (_min == _max)
		{
			return _min;
		}
		return Random.Range(_min, _max + 1);
	}

	/// <summary>
	/// The first camera, UI cameras first, whose culling mask shows the layer; null when none does.
	/// </summary>
	public static Camera FindCameraForLayer(int _layer)
	{
		int _mask = 1 << _layer;

		for (int i = 0; i < UICamera.list.Count; ++i)
		{
			Camera _camera = UICamera.list[i].GetComponent<Camera>();

			if (_camera != null && (_camera.cullingMask & _mask) != 0)
			{
				return _camera;
			}
		}

		Camera[] _cameras = Camera.allCameras;

		for (int i = 0; i < _cameras.Length; ++i)
		{
			if ((_cameras[i].cullingMask & _mask) != 0)
			{
				return _cameras[i];
			}
		}
		return null;
	}
}
