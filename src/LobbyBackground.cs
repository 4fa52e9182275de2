/*
 * Shows one background from an array indexed by BackgroundType, loading a map sprite for the
 * battle-map type, and fades out every active background. Both directions use a 0.3 s fade.
 */
using UnityEngine;

public class LobbyBackground : MonoBehaviour {

	public GameObject[] _objectBackground;
	private float _fadeTime = 0.3f;

	private void SetLobbyBackground(WindowManagerValue _value)
	{
		if (_objectBackground[(int)_value._bgType] == null)
			return;

		_objectBackground[(int)_value._bgType].SetActive(true);
		if (_value._bgType == BackgroundType.BG_BATTLEMAP)
		{
			_objectBackground[(int)_value._bgType].SendMessage("ChangeSpriteByPath", BackgroundMapData.GetUiMapPath((int)_value._bmType));
		}
		_objectBackground[(int)_value._bgType].SendMessage("ActiveProcess", _fadeTime);
	}

	private void HideLobbyBackground()
	{
		// The loop covers a fixed 24 slots, so the array must have at least 24 entries.
		for(int i=0;i<24;i++)
		{
			if (_objectBackground[i] == null)
				continue;
			else if (_objectBackground[i].activeInHierarchy == false)
				continue;

			_objectBackground[i].SendMessage("InActiveProcess", _fadeTime);
		}
	}
}
