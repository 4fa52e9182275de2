/*
 * Fills one chat row from a ChannelChatItem, or clears it. SetChannelGridItem resets the row
 * first. It then sets the colours, title, ID, link and text, and applies the in-game alarm extras.
 * Only after that does it compute the sort offset and send "Sort", so the offset uses the final
 * label widths. Clicks on the ID or link are passed on, with the current item, to the object set
 * by SetEventTrigger.
 */
using UnityEngine;

public class ChannelGridItem : MonoBehaviour
{
	public GameObject	_objectBackBar;
	public GameObject	_objectNew;
	public GameObject	_objectTime;

	public	UILabel		_labelTitle;
	public	UILabel		_labelID;
	public	UILabel		_labelLinkItem;
	public	UILabel		_labelChatText;

	public	Color		_colorAlarmTextTop;
	public	Color		_colorAlarmTextBottom;
	public	Color		_colorAlarmIdTop;
	public	Color		_colorAlarmIdBottom;

	public	Color		_colorNormalTextTop;
	public	Color		_colorNormalTextBottom;
	public	Color		_colorNormalIdTop;
	public	Color		_colorNormalIdBottom;

	public	Color		_colorGuildTextTop;
	public	Color		_colorGuildTextBottom;
	public	Color		_colorGuildIdTop;
	public	Color		_colorGuildIdBottom;

	public Color _colorInviteTitleTop;
	public Color _colorInviteTitleBottom;

	public Color _colorAdvertiseTitleTop;
	public Color _colorAdvertiseTitleBottom;

	public Color _colorInGameAlarmTextTop;
	public Color _colorInGameAlarmTextBottom;

	public ChildLabelSort			_labelSort;
	public int						_defaultStartOffset;

	/// <summary>
	/// Start offset handed to the ChildLabelSort; built in ExtendSortOption from
	/// _defaultStartOffset.
	/// </summary>
	private int						_sortStartOffset;
	private int						_textLineLimitWidth;
	private ChannelChatItem			_channelChatItem;
	private GameObject				_objectEventTrigger;

	private void SetEventTrigger(GameObject _event)
	{
		_objectEventTrigger = _event;
	}

	private void SetEmpty()
	{
		// A null item makes the click handlers ignore input for this row.
		_channelChatItem = null;

		if(_labelTitle != null)
			_labelTitle.gameObject.SetActive(false);

		_labelID.gameObject.SetActive(false);
		_labelLinkItem.gameObject.SetActive(false);
		_labelChatText.gameObject.SetActive(false);

		_objectBackBar.SetActive(false);

		if (_objectNew != null)
			_objectNew.SetActive(false);

		if (_objectTime != null)
			_objectTime.SetActive(false);
	}

	private void SetTextLineLimitWidth(int _width)
	{
		_textLineLimitWidth = _width;
	}

	private void SetChannelGridItem(ChannelChatItem _item)
	{
		// Clears every label first, so a label whose setter returns early stays hidden rather than
		// showing stale data.
		SetEmpty();

		_channelChatItem = _item;

		SetGridItemColor(_channelChatItem);
		SetGridItemTitle(_channelChatItem.GetChatType());
		SetGridItemID(_channelChatItem.GetChatUserID());
		SetGridItemLinkItem(_channelChatItem.GetLinkItem());
		SetGridItemChatText(_channelChatItem.GetChatText());
		SetGridItemInGameAlarm();

		ExtendSortOption();
		
		gameObject.SendMessage("Sort");

		// Split items keep their title and ID layout but hide them with zero alpha.
		if (_channelChatItem.IsSplitItem())
		{
			if(_labelTitle != null)
				_labelTitle.alpha = 0.0f;

			_labelID.alpha = 0.0f;
		}
		else
		{
			if(_labelTitle != null)
				_labelTitle.alpha = 1.0f;

			_labelID.alpha = 1.0f;
		}
	}

	private void SetGridItemColor(ChannelChatItem _item)
	{
		ChannelChatItemType itemType = _item.GetChatType();
		switch (itemType)
		{
			case ChannelChatItemType.CCIT_NOTI :
				if (_labelTitle != null)
				{
					_labelTitle.gradientTop		= _colorAlarmTextTop;
					_labelTitle.gradientBottom	= _colorAlarmTextBottom;
				}
					
				_labelChatText.gradientTop		= _colorAlarmTextTop;
				_labelChatText.gradientBottom	= _colorAlarmTextBottom;
				_labelID.gradientTop			= _colorAlarmIdTop;
				_labelID.gradientBottom			= _colorAlarmIdBottom;
				break;
			case ChannelChatItemType.CCIT_ALARM :
				// Starts from the inspector alarm colours; the table entry can then override them.
				Color colorAlarmTextTop    = _colorAlarmTextTop;
				Color colorAlarmTextBottom = _colorAlarmTextBottom;
				Color colorAlarmIdTop      = _colorAlarmIdTop;
				Color colorAlarmIdBottom   = _colorAlarmIdBottom;
                
				ChatAlarmBasic chatAlarmBasic = ChatInfoData.GetChatAlarmBasic(_item.GetChatAlarmType());
				if (chatAlarmBasic != null)
				{
					// Strings that are null, empty or "none" leave the default colour; a set top
					// colour applies to both the text and the ID.
					if (!string.IsNullOrEmpty(chatAlarmBasic._textColorTop) && chatAlarmBasic._textColorTop != "none")
                    {
                        Color color = GameUtil.GetStringByColor(chatAlarmBasic._textColorTop);
                        colorAlarmTextTop = color;
                        colorAlarmIdTop = color;
                    }
					if (!string.IsNullOrEmpty(chatAlarmBasic._textColorBottom) && chatAlarmBasic._textColorBottom != "none")
                    {
                        Color color = GameUtil.GetStringByColor(chatAlarmBasic._textColorBottom);
                        colorAlarmTextBottom = color;
                        colorAlarmIdBottom = color;
                    }

					// The back bar is only turned on here; other types keep the hidden state from
					// SetEmpty.
					SetBackBar(chatAlarmBasic._imagePath);
				}
				if (_labelTitle != null)
				{
					_labelTitle.gradientTop		= colorAlarmTextTop;
					_labelTitle.gradientBottom	= colorAlarmTextBottom;
				}
				
				_labelChatText.gradientTop		= colorAlarmTextTop;
				_labelChatText.gradientBottom	= colorAlarmTextBottom;
				_labelID.gradientTop			= colorAlarmIdTop;
				_labelID.gradientBottom			= colorAlarmIdBottom;
				break;
			case ChannelChatItemType.CCIT_CHAT :
				if (_labelTitle != null)
				{
					_labelTitle.gradientTop		= _colorNormalTextTop;
					_labelTitle.gradientBottom	= _colorNormalTextBottom;
				}

				_labelChatText.gradientTop		= _colorNormalTextTop;
				_labelChatText.gradientBottom	= _colorNormalTextBottom;
				_labelID.gradientTop			= _colorNormalIdTop;
				_labelID.gradientBottom			= _colorNormalIdBottom;
				break;
			case ChannelChatItemType.CCIT_GUILD :
				if (_labelTitle != null)
				{
					_labelTitle.gradientTop		= _colorGuildTextTop;
					_labelTitle.gradientBottom	= _colorGuildTextBottom;
				}

				_labelChatText.gradientTop		= _colorGuildTextTop;
				_labelChatText.gradientBottom	= _colorGuildTextBottom;
				_labelID.gradientTop			= _colorGuildIdTop;
				_labelID.gradientBottom			= _colorGuildIdBottom;
				break;
			case ChannelChatItemType.CCIT_INVITE :
				if (_labelTitle != null)
				{
					_labelTitle.gradientTop		= _colorInviteTitleTop;
					_labelTitle.gradientBottom	= _colorInviteTitleBottom;
				}

				_labelChatText.gradientTop		= _colorAlarmTextTop;
				_labelChatText.gradientBottom	= _colorAlarmTextBottom;
				_labelID.gradientTop			= _colorAlarmIdTop;
				_labelID.gradientBottom			= _colorAlarmIdBottom;
				break;
			case ChannelChatItemType.CCIT_ADVERTISE :
				if (_labelTitle != null)
				{
					_labelTitle.gradientTop		= _colorAdvertiseTitleTop;
					_labelTitle.gradientBottom	= _colorAdvertiseTitleBottom;
				}

				_labelChatText.gradientTop		= _colorNormalTextTop;
				_labelChatText.gradientBottom	= _colorNormalTextBottom;
				_labelID.gradientTop			= _colorAlarmIdTop;
				_labelID.gradientBottom			= _colorAlarmIdBottom;
				break;
			case ChannelChatItemType.CCIT_INGAME_ALARM:
				NotificationBasic notificationBasic = NotificationData.GetNotificationBasic(_channelChatItem.GetChatIndex());
				// With no notification entry, the labels keep their earlier gradients and only the
				// link colours below change.
				if (notificationBasic != null)
				{
					if (_labelTitle != null)
					{
						_labelTitle.gradientTop		= notificationBasic._alarmTitleColorTop;
						_labelTitle.gradientBottom	= notificationBasic._alarmTitleColorBottom;
					}

					_labelChatText.gradientTop		= _colorInGameAlarmTextTop;
					_labelChatText.gradientBottom	= _colorInGameAlarmTextBottom;
				}
				break;
		}

		// Link item colours always come from the item, whatever its type.
		_labelLinkItem.gradientTop		= _item.GetLinkItemColorTop();
		_labelLinkItem.gradientBottom	= _item.GetLinkItemColorBottom();
	}

	private void SetGridItemTitle(ChannelChatItemType _chatType)
	{
		// Rows without a title label skip titles entirely.
		if (_labelTitle == null)
			return;

		switch (_chatType)
		{
			case ChannelChatItemType.CCIT_NOTI :
			case ChannelChatItemType.CCIT_ALARM :
				_labelTitle.gameObject.SetActive(true);
				_labelTitle.text = LocalTextData.GetLocalText(416);
				break;
			case ChannelChatItemType.CCIT_CHAT :
				_labelTitle.gameObject.SetActive(true);
				_labelTitle.text = LocalTextData.GetLocalText(1749);
				break;
			case ChannelChatItemType.CCIT_GUILD :
				_labelTitle.gameObject.SetActive(true);
				_labelTitle.text = LocalTextData.GetLocalText(1246);
				break;
			case ChannelChatItemType.CCIT_INVITE :
				_labelTitle.gameObject.SetActive(true);
				_labelTitle.text = LocalTextData.GetLocalText(6560);
				break;
			case ChannelChatItemType.CCIT_ADVERTISE :
				_labelTitle.gameObject.SetActive(true);
				_labelTitle.text = LocalTextData.GetLocalText(6561);
				break;
			case ChannelChatItemType.CCIT_INGAME_ALARM:
				_labelTitle.gameObject.SetActive(true);
				NotificationBasic notificationBasic = NotificationData.GetNotificationBasic(_channelChatItem.GetChatIndex());
				if (notificationBasic != null)
				{
					_labelTitle.text = notificationBasic._alarmTitleText;
				}
				else
					_labelTitle.gameObject.SetActive(false);
				break;
		}
	}

	private void SetGridItemID( string _id )
	{
		// Empty IDs leave the label hidden, so the ID width is left out of later width sums.
		if (string.IsNullOrEmpty(_id))
			return;
		_labelID.gameObject.SetActive(true);
		_labelID.text = _id;
	}

	private void SetGridItemLinkItem ( string _linkItem )
	{
		if (string.IsNullOrEmpty(_linkItem))
			return;
		_labelLinkItem.gameObject.SetActive(true);
		_labelLinkItem.text = _linkItem;
	}

	private void SetGridItemChatText ( string _text )
	{
		if (string.IsNullOrEmpty(_text))
			return;
		_labelChatText.gameObject.SetActive(true);
		_labelChatText.text = _text;
		// Sizes the label to its text, then narrows it only when a nonzero line limit is set. The
		// limit is reduced by the widths of the visible ID and link labels.
		_labelChatText.AssumeNaturalSize();
		if (_textLineLimitWidth != 0)
		{
			if (_labelID.gameObject.activeInHierarchy)
				_textLineLimitWidth -= _labelID.width;
			if (_labelLinkItem.gameObject.activeInHierarchy)
				_textLineLimitWidth -= _labelLinkItem.width;
			_labelChatText.SetDimensions(Mathf.Min(_labelChatText.width, _textLineLimitWidth), _labelChatText.fontSize);
		}
	}

	private void SetGridItemInGameAlarm()
	{
		// Only in-game alarm rows use _objectNew and _objectTime, which are used here without null
		// checks.
		if (_channelChatItem.GetChatType() != ChannelChatItemType.CCIT_INGAME_ALARM)
			return;

		_objectNew.SetActive(_channelChatItem.IsInGameAlarmNew());

		_objectTime.SetActive(true);
		_objectTime.SendMessage("SetText", _channelChatItem.GetCreateTimeText());
	}

	private void ExtendSortOption()
	{
		if (_labelSort != null)
		{
			// Subtracts the width of each visible label: 400 with an 80-wide ID and a 200-wide
			// text, and no link, gives 120.
			_sortStartOffset = _defaultStartOffset;
			if (_labelID.gameObject.activeInHierarchy)
				_sortStartOffset -= _labelID.width;
			if (_labelLinkItem.gameObject.activeInHierarchy)
				_sortStartOffset -= _labelLinkItem.width;
			if (_labelChatText.gameObject.activeInHierarchy)
				_sortStartOffset -= _labelChatText.width;
			_labelSort._startOffset = _sortStartOffset;
		}
	}

	public void OnIDButtonClick()
	{
		// Empty rows, or rows with no event target yet, ignore clicks.
		if (_channelChatItem == null)
			return;
		if (_objectEventTrigger == null)
			return;
		_objectEventTrigger.SendMessage("OnIDButtonClick", _channelChatItem);
	}

	public void OnLinkItemButtonClick()
	{
		if (_channelChatItem == null)
			return;
		if (_objectEventTrigger == null)
			return;
		_objectEventTrigger.SendMessage("OnLinkItemButtonClick", _channelChatItem);
	}

	private void SetBackBar( string _path )
	{
		// Null, empty or "none" hides the back bar; any other path is sent to it as a sprite path.
		if (string.IsNullOrEmpty(_path) ||
			(_path == "none"))
			_objectBackBar.SetActive(false);
		else
		{
			_objectBackBar.SetActive(true);
			_objectBackBar.SendMessage("ChangeSpriteByPath", _path);
		}
	}
}
