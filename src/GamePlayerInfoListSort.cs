/*
 * Stacks the active entries of _objectSortList along local Y, _distanceY apart; inactive entries
 * are skipped and leave no gaps.
 */
using UnityEngine;

public class GamePlayerInfoListSort : MonoBehaviour
{
	public Transform[] _objectSortList;
	public float _distanceY;

	void Sort()
	{
		int i = 0;
		foreach (Transform _transform in _objectSortList)
		{
			if (_transform.gameObject.activeSelf == false)
				continue;

			_transform.localPosition = new Vector3 (0f, _distanceY * i, 0f);
			i++;
		}
	}
}
