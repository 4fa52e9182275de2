/*
 * Shows a channel's chat history in a fixed pool of recycled grid rows inside a scrolling panel.
 * Awake builds the pool and hooks UIWrapContent's item callback; SetTabType or UpdateChannelChat
 * then rebuild the sorted list through SortList. OnInitializeItem maps each recycled row to a list
 * entry as it scrolls into view.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChannelChatList : MonoBehaviour
{
	public GameObject	_objectPanel;
	public GameObject	_ownerWindow;
	public int			_maxGridCharacterCount;
	public int			_maxGridCharacterWidth;
	public UILabel		_labelTextSizeCheckerID;
	public UILabel		_labelTextSizeCheckerLinkItem;
	public UILabel		_labelTextSizeCheckerChatText;

	private UIPanel			_uiPanel;
	private UIWrapContent	_uiWrapContent;

	private int _channelTabType;
	public int _maxGridItem = 20;
	private List<ChannelChatItem> _itemSortList = new List<ChannelChatItem>();

	private void Awake()
	{
		_uiPanel		= _objectPanel.GetComponent<UIPanel>();
		_uiWrapContent	= gameObject.GetComponent<UIWrapContent>();
		_uiWrapContent.onInitializeItem = OnInitializeItem;

		Transform objectParent = gameObject.transform;
		// Builds _maxGridItem rows, each one item size further along y, all starting empty and
		// sending their events to _ownerWindow.
		for (int i = 0; i < _maxGridItem; ++i)
		{
			GameObject objectGridItem = GameObject.Instantiate(Resources.Load("Prefabs/ChannelGUI/ChannelGridItem", typeof(GameObject))
				as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
			Transform transformGridItem = objectGridItem.transform;
			transformGridItem.parent		= objectParent;
			transformGridItem.localScale	= Vector3.one;
			transformGridItem.localPosition = new Vector3(0, i * _uiWrapContent.itemSize, 0);

			objectGridItem.SendMessage("SetEmpty");
			objectGridItem.SendMessage("SetEventTrigger", _ownerWindow);
		}
	}

	private void SetTabType(int _type)
	{
		_channelTabType = _type;
		_objectPanel.SendMessage("ScrollMoveStop");
		SortList();
		StartPosition();
	}

	private void StartPosition()
	{
		// Height of the whole list, since |minIndex|+1 equals the entry count: 20 entries at item
		// size 30 give 600.
		float moveHeight = _uiWrapContent.itemSize * (Mathf.Abs(_uiWrapContent.minIndex) + 1);
		_objectPanel.SendMessage("SetMovePanelLastPosition", moveHeight);
		_uiWrapContent.UpdateAllItem();
	}

	private void OnInitializeItem( GameObject _objectGrid, int _wrapIndex, int _realIndex )
	{
		if (!gameObject.activeInHierarchy)
			return;
		_objectGrid.SetActive(true);

		int listCount = _itemSortList.Count;
		// Real indexes run from minIndex up to 0, so the absolute value is the list position.
		int itemIndex = Mathf.Abs(_realIndex);

		if (itemIndex < listCount)
		{
			ChannelChatItem item = _itemSortList[itemIndex];
			if (item == null)
				_objectGrid.SendMessage("SetEmpty");
			else
				_objectGrid.SendMessage("SetChannelGridItem", item);
		}
		else
			_objectGrid.SendMessage("SetEmpty");
	}

	private void UpdateChannelChat()
	{
		SortList();
		float maxPanelLength = _uiWrapContent.itemSize * (Mathf.Abs(_uiWrapContent.minIndex) + 1);
		// Jumps back to the start position only when the clip offset is at or below this limit;
		// otherwise it redraws the rows where they are.
		if (_uiPanel.clipOffset.y <= (_uiPanel.baseClipRegion.w - (maxPanelLength - _uiWrapContent.itemSize)))
			StartPosition();
		else
			_uiWrapContent.UpdateAllItem();
	}

	private void SortList()
	{
        // Lets the manager re-wrap the chat entries for this tab, using the checker labels and the
        // character count and width limits, before the list is copied.
        ChannelManager.instance.ResizeChatList((ChannelTabType)_channelTabType, _labelTextSizeCheckerID,
            _labelTextSizeCheckerLinkItem, _labelTextSizeCheckerChatText, _maxGridCharacterCount, _maxGridCharacterWidth);

        _itemSortList.Clear();
        List<ChannelChatItem> listChat = ChannelManager.instance.GetChatList(_channelTabType);
        for (int i = 0; i < listChat.Count; ++i)
        {
            _itemSortList.Add(listChat[i]);
        }

        // Pads the front with nulls up to _maxGridItem: 5 chats and 20 rows give 15 empty rows
        // first.
        if (_itemSortList.Count < _maxGridItem)
        {
            for (int i = 0, cnt = _maxGridItem - _itemSortList.Count; i < cnt; ++i)
                _itemSortList.Insert(0, null);
        }

		// Keeps the wrap range at minIndex..0, so 20 entries give -19..0.
		_uiWrapContent.minIndex = -(_itemSortList.Count - 1);
		_uiWrapContent.maxIndex = 0;
	}
}
