/*
 * Shows a level number and an experience percentage. Init caches the experience label's GameObject
 * the first time it is needed, so SetExp and DisableExp can be called in any order.
 */
using UnityEngine;

public class GamePlayerInfoCardLevel : MonoBehaviour
{
	public UILabel _labelLevel;

	public UILabel _labelExp;

	private GameObject _objectExp;

	private void Init()
	{
		if (_objectExp == null)
		{
			_objectExp = _labelExp.gameObject;
		}
	}

	private void SetLevel(int _level)
	{
		_labelLevel.text = _level.ToString();
	}

	private void SetExp(int _exp)
	{
		Init();
		_objectExp.SetActive(true);
		// For example, 42 is shown as "(42%)".
		_labelExp.text = string.Format("({0}%)", _exp);
	}

	private void DisableExp()
	{
		Init();
		_objectExp.SetActive(false);
	}
}
