/*
 * Recycling list of the characters that use a buff. InitializeCharList takes a list of character
 * codes, and seven pooled rows display them through OnInitializeItem. A row's info click comes
 * back as OnClickInfo, which opens the character card through the owner window.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillUseCharGrid : MonoBehaviour 
{
	public GameObject _objectPanel;
	public GameObject _ownerWindow;

	private UIWrapContent				_uiWrapContent;
	private int									_maxGridItem				= 7;
	/// <summary>
	/// Starts empty so OnInitializeItem can read Count before any list is given.
	/// </summary>
	private List<int>							_createList					= new List<int>();

	// Use this for initialization
	void Awake () 
	{
		// wrap content
		_uiWrapContent = gameObject.GetComponent<UIWrapContent>();
        _uiWrapContent.onInitializeItem = OnInitializeItem;
		Transform tr = transform;

		for (int i = 0; i < _maxGridItem; ++i)
		{
			GameObject go = GameObject.Instantiate((Resources.Load("Prefabs/SkillDictionary/SkillUseCharListItem", typeof(GameObject)) as GameObject), Vector3.zero, Quaternion.identity) as GameObject;
			Transform t = go.transform;
			t.parent = tr;
			t.localScale = Vector3.one;
			t.localPosition = Vector3.zero;
		}
	}

	private void InitializeCharList(List<int> _charCodeList) 
	{
		// Keeps the caller's list itself, which is the same list held by the dictionary entry.
		_createList = _charCodeList;

		// Real indices 0 to -(Count-1) map to list indices through Mathf.Abs; for example, 3 codes
		// give minIndex -2.
		_uiWrapContent.minIndex = -(_createList.Count - 1);
		_uiWrapContent.maxIndex = 0;
		StartPosition(0);
	}

    // 포지션 조정
    private void StartPosition(int _position)
    {
		gameObject.SendMessage("ResetChildPositions");

		if (_objectPanel)
        {
			_objectPanel.SendMessage("Init");
            _objectPanel.SendMessage("SetMovePanel", (float)(_position * _uiWrapContent.itemSize));
        }
    }

	// 그리드 초기화 하는 함수
	private void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
	{
		// Rows refreshed while this grid is inactive are left untouched.
		if (!gameObject.activeInHierarchy) { return; }

		int index = Mathf.Abs(_realIndex);
		int count = _createList.Count;

		if(index < count) {
			_objectGrid.SetActive(true);
			_objectGrid.SendMessage("SetCharData", _createList[index]);
			_objectGrid.SendMessage("SetTrigger", gameObject);
		} else {
			_objectGrid.SetActive(false);
		}
	}

	private void OnClickInfo(CharBasic _charBasic) 
	{
		// The owner is activated before the message is sent to it.
		_ownerWindow.SetActive(true);
		_ownerWindow.SendMessage("OpenCharCardWindow", _charBasic);
	}
}
