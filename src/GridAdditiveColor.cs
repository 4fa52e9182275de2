/*
 * Tints the linked grid sprite and every sprite in _additiveList with either the owner or the
 * enemy color.
 */
using UnityEngine;

public class GridAdditiveColor : MonoBehaviour
{
	public Color _ownerColor= Color.white;
	public Color _enemyColor = Color.white;
	public tk2dSprite[] _additiveList;

	private tk2dSprite _gridAdditive;

	private void AddGridAdditive(GameObject _object)
	{
		_gridAdditive = GameUtil.GetSafeComponent<tk2dSprite>(_object);
	}

	private void SetOwner(bool _owner)
	{
		if (_gridAdditive != null)
		{
			_gridAdditive.gameObject.SetActive(true);
		}

		if (_owner)
		{
			if (_gridAdditive != null)
			{
				_gridAdditive.color = _ownerColor;
			}

			for (int i=0; i<_additiveList.Length; ++i)
			{
				_additiveList[i].color = _ownerColor;
			}
		}
		else
		{
			if (_gridAdditive != null)
			{
				_gridAdditive.color = _enemyColor; 
			}

			for (int i=0; i<_additiveList.Length; ++i)
			{
				_additiveList[i].color = _enemyColor;
			}
		}

		// The linked sprite was activated only for tinting and ends hidden whatever its earlier
		// state.
		if (_gridAdditive != null)
		{
			_gridAdditive.gameObject.SetActive(false);
		}
		
	}
}
