/*
 * Lists received guild invitations in a recycled wrap grid of eight pooled item objects.
 * UpdateGridItem turns the invitation guild indexes into known guild records, sets the wrap range
 * and resets the view, and the wrap callback fills or hides each item. An empty list shows the
 * null label.
 */
using System.Collections.Generic;

using UnityEngine;

public class InvitationGridList : MonoBehaviour {

	public GameObject _objectPanel;
	public GameObject _objectcontain;
	public GameObject _objectNullLabel;

	private UIWrapContent _uiWrapContent;

	/// <summary>
	/// 길드 리스트 null 이면 없음
	/// </summary>
	private List<uint> _guildList;

	private List<GameObject> _itemList = new List<GameObject>();

	private int _maxGridItem = 8;

	List<GuildHomeBasic> _itemSortList = new List<GuildHomeBasic>();

	private void Awake()
	{
		_uiWrapContent = gameObject.GetComponent<UIWrapContent>();
		_uiWrapContent.onInitializeItem = OnInitializeItem;

		Transform _trans = transform;
		// Each pooled item sends its events to the container object and starts hidden until the
		// wrap callback fills it.
		for (int i = 0; i < _maxGridItem; ++i)
		{
			GameObject _object = (GameObject)GameObject.Instantiate(
				Resources.Load("Prefabs/GuildGUI/GuildListGridItem", typeof(GameObject)),
				Vector3.zero,
				Quaternion.identity);

			Transform _objTrans = _object.transform;
			_objTrans.parent = _trans;
			_objTrans.localScale = Vector3.one;
			_objTrans.localPosition = Vector3.zero;

			// 생성한 리스트 아이템 바인드
			_object.SendMessage("SetEventTrigger", _objectcontain);
			_object.SetActive(false);

			// 생성한 길드 리스트 아이템 하나 가지고 있음
			_itemList.Add(_object);
		}
	}

	private void OnEnable()
	{
		UpdateGridItem();
	}

	private void OnDisable()
	{
		_objectNullLabel.SetActive(false);
	}

	private void UpdateGridItem()
	{
		_guildList = GuildManager.GetInvitationGuildList();

		_itemSortList.Clear();
		for (int i = 0; i < _guildList.Count; ++i)
		{
			GuildHomeBasic _basic = GuildManager.GetGuildHomeByIndex(_guildList[i]);
			// Indexes with no known guild record are dropped, so the grid can show fewer items
			// than invitations.
			if(_basic == null)
			{
				continue;
			}
			_itemSortList.Add(_basic);
		}

		

		// The range runs from minus (count - 1) up to 0; with 3 guilds the real indexes are 0, -1
		// and -2, and the callback maps them to list slots 0, 1 and 2.
		_uiWrapContent.minIndex = -(_itemSortList.Count - 1);
		_uiWrapContent.maxIndex = 0;
		
		gameObject.SendMessage("ResetChildPositions");

          if(_objectPanel)
          {
               _objectPanel.SendMessage("Init");
          }
		if(_itemSortList.Count == 0)
		{
			_objectNullLabel.SetActive(true);
		}
		else
		{
			_objectNullLabel.SetActive(false);
		}
	}

	void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
	{
		if(!gameObject.activeInHierarchy)
		{
			return;
		}

		int _listCount = _itemSortList.Count;
		int _index = Mathf.Abs(_realIndex);

		//리스트 수보다 그리드 index가 이하이면 
		if (_index < _listCount)
		{
			_objectGrid.SetActive(true);
			_objectGrid.SendMessage("SetInvitation", _itemSortList[_index]);
		}
		else
			_objectGrid.SetActive(false);
	} 
}
