/*
 * Lays the battle background tiles side by side and attaches the map's extra effect prefab, but
 * only when the current level is 7 or higher. Effect prefabs are cached by path, so a repeated
 * path reuses its loaded object. ClearEffect hides every cached effect before the current one is
 * shown.
 */
using System.Collections.Generic;
using UnityEngine;

public class TiledMapChanger : MonoBehaviour
{
	public GameObject[] _objectTiled1List;

	private Dictionary<string,GameObject> _effectObjectTable = new Dictionary<string, GameObject>();

	void Awake()
	{
		if (AppMonitor.instance.GetCurrentLevel() >= 7)
		{
			SetTiledMap();
		}
	}

	private void SetTiledMap()
	{
		int i = 0;
		float _width = BackgroundMapData.GetPlayMapWidth(BattlePlayManager.GetBackgroundMapIndex());
		// Integer division centres the row. Five tiles of width 10 give 5/2 = 2, so they sit at
		// -20, -10, 0, 10 and 20. Four tiles sit at -20 through 10.
		float _posX = _objectTiled1List.Length / 2 * -_width;
		foreach(GameObject _object in _objectTiled1List)
		{
			_object.SendMessage("CreateSprite",BackgroundMapData.GetPlayMapPath(BattlePlayManager.GetBackgroundMapIndex()));

			Vector3 _pos = _object.transform.localPosition;
			_pos.x = _posX + i++ * _width;

			_object.transform.localPosition = _pos;
		}

		ClearEffect();

		string _effectPath = BackgroundMapData.GetPlayExtendMapEffect(BattlePlayManager.GetBackgroundMapIndex());
		// "none" means the map has no effect; the tiles are still placed.
		if (_effectPath != "none")
		{
			GameObject _effectObject;
			if (false == _effectObjectTable.TryGetValue(_effectPath,out _effectObject))
			{
				_effectObject = ResourceManager.LoadBundleToGameObject(BundleType.Prefab,_effectPath);
				// A failed load is logged and not cached, so a later call tries the load again.
				if (_effectObject == null)
				{
					GameUtil.Log("AddMapEffect null : " + _effectPath);
					return;
				}
				_effectObjectTable.Add(_effectPath,_effectObject);
			}
			_effectObject.SetActive(true);

			Transform _transform = _effectObject.transform;
			_transform.parent = gameObject.transform;
			_transform.localPosition = Vector3.zero;
			_transform.localScale = Vector3.one;
			_transform.localEulerAngles = Vector3.zero;
		}
	}

	private void ClearEffect()
	{
		if (_effectObjectTable.Count == 0)
		{
			return;
		}

		Dictionary<string,GameObject>.Enumerator _enumerator = _effectObjectTable.GetEnumerator();
		while(_enumerator.MoveNext())
		{
			KeyValuePair<string,GameObject> _pair = _enumerator.Current;
			// Cached objects that were destroyed compare equal to null here and are skipped.
			if (_pair.Value != null)
			{
				_pair.Value.SetActive(false);
			}
		}
	}
}
