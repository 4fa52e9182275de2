/*
 * Lays out the retry and OK buttons in a row when enabled, with retry first and OK to its left.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpecialModeButtonList : MonoBehaviour
{
	public GameObject _objectOk;
	public GameObject _objectRetryButton;
	// interval
	private float _interval = -10f;

	// 정렬리스트
	private List<GameObject> _sortList = new List<GameObject>();

	private void OnEnable()
	{
		_objectRetryButton.SetActive(true);
		_objectOk.SetActive(true);
		_sortList.Clear();
		_sortList.Add(_objectRetryButton);
		_sortList.Add(_objectOk);
		EnableSortButton(_sortList);
	}

	/// <summary>
	/// The first button keeps its position. Each later one is set left of local x = 0, with y and z
	/// at 0, by half its width, half the previous width and _interval. Example: widths 200 and 160
	/// with _interval -10 put the second button at x = -(100+80-10) = -170.
	/// </summary>
	private void EnableSortButton(List<GameObject> _buttonlist)
	{
		float width = 0;
		float distanceWidth = 0;

		// 버튼 위치 정렬
		Vector3 newPos = Vector3.zero;
		for (int i = 0; i < _buttonlist.Count; i++)
		{
			_buttonlist[i].SetActive(true);
			if (i == 0)
				continue;

			width = GameUtil.GetSafeComponent<UISprite>(_buttonlist[i - 1]).width;
			width = width * 0.5f;

			distanceWidth = GameUtil.GetSafeComponent<UISprite>(_buttonlist[i]).width;
			distanceWidth = distanceWidth * 0.5f;

			newPos.x -= (width + distanceWidth + _interval);
			_buttonlist[i].transform.localPosition = newPos;
		}
	}
}
