/*
 * Wraps one banner GameObject and caches its transform and UISprite at construction, so callers
 * can toggle it, position it and set the sprite's fill or invert.
 */
using UnityEngine;

public class BannerObjectData
{
	GameObject _gameObject;
	UISprite _sprite;
	Transform _transform;

	public BannerObjectData (GameObject _objectBanner)
	{
		_gameObject = _objectBanner;
		_transform = _objectBanner.transform;
		_sprite = _objectBanner.GetSafeComponent<UISprite>();
	}
	
	public void SetActive (bool _active)
	{
		_gameObject.SetActive(_active);
	}
	
	public void SetFillAmount (float _amount)
	{
		_sprite.fillAmount = _amount;
	}

	public void SetInvert (bool _invert) 
	{
		_sprite.invert = _invert;
	}

	public void SetPosition (Vector3 _pos)
	{
		_transform.localPosition = _pos;
	}

	public void SetSpritePath (string _path) 
	{
		// SendMessage reaches components only on active objects, so the object is shown before the
		// path is sent.
		_gameObject.SetActive(true);
		_gameObject.SendMessage("ChangeSpriteByPath", _path);
	}
}
