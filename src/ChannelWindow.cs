using UnityEngine;

/// <summary>
/// The chat window ("ChannelWindow - Modal"). A tab (ChannelTabType) shows that list of the channel
/// in ChannelChatList; the player's line goes to ChannelManager.SendChat with the item linked from
/// another window, or as a party advertisement; a channel number moves to that channel through
/// EnterChannelRequest.
/// </summary>
public class ChannelWindow : MonoBehaviour
{
	public GameObject _objectChatList;
	public UIInput _inputChat;
	public UIInput _inputChannel;
	public UILabel _labelChannel;
	public UILabel _labelAnnounce;
	public UILabel _labelLinkItem;
	public GameObject[] _objectTabButtonList;

	private int _currentTabIndex;
	private int _linkElementType;
	private string _linkElementCode = string.Empty;

	private void OnEnable()
	{
		UpdateChannelLabel();
		UpdateAnnounce();
	}

	/// <summary>
	/// The window's tab (pressed, or set by the lobby's chat button or a link): the other tabs of the tab bar are
	/// unselected, so each can be pressed again. A set tab not yet selected is selected, and its selection (OnSelect) sets
	/// the window's tab in its place.
	/// </summary>
	private void CurrentSelectIndex(int _index)
	{
		for (int i = 0; i < _objectTabButtonList.Length; i++)
		{
			TabButton _tab = GameUtil.GetSafeComponent<TabButton>(_objectTabButtonList[i]);
			if (_tab != null && _tab._uniqueIndex != _index)
			{
				_objectTabButtonList[i].SendMessage("UnSelectTab");
			}
			else if (_tab != null && !_tab._selectTab)
			{
				_objectTabButtonList[i].SendMessage("SelectTab");
				return;
			}
		}
		_currentTabIndex = _index;
		if (_index == (int)ChannelTabType.CTT_INGAME_ALARM)
		{
			ChannelManager.instance.ClearInGameAlarmNew();
		}
		_objectChatList.SendMessage("SetTabType", _index);
	}

	/// <summary>A tab of the window's tab bar (TabButton) is pressed.</summary>
	private void OnSelect(int _index)
	{
		CurrentSelectIndex(_index);
	}

	private void UpdateChannelChat()
	{
		_objectChatList.SendMessage("UpdateChannelChat");
	}

	private void UpdateAnnounce()
	{
		_labelAnnounce.text = ChannelManager.instance.GetAnnounceChatText();
	}

	private void UpdateChannelLabel()
	{
		_labelChannel.text = ChannelManager.instance.GetChannelIndex() + "/" + ChannelManager.instance.GetMaxChannelCount();
	}

	private void SetLinkItemByCharacter(BattleCharData _data)
	{
		SetLinkItem(ElementType.ET_CHAR, _data.GetChar()._code + "*" + _data.GetLevel() + "*" + _data.GetSkillLevel() + "*" + _data.GetSlot1() + "*" + _data.GetSlot2() + "*" + _data.GetCostumeCode()
			+ "*" + _data.GetSoulItem1().GetFullCode() + "*" + _data.GetSoulItem2().GetFullCode() + "*" + _data.GetSoulItem3().GetFullCode(), _data.GetChar()._name);
	}

	private void SetLinkItemByEquipment(EquipmentExtendsData _data)
	{
		SetLinkItem(ElementType.ET_EQUIP, _data.GetCode() + "*0*0*0*0*0*0*0*0", _data.GetBasic()._mainBasic._name);
	}

	private void SetLinkItemBySoulItem(SoulItemExtendsData _data)
	{
		SetLinkItem(ElementType.ET_SOUL_ITEM, _data.GetFullCode() + "*0*0*0*0*0*0*0*0", _data.GetBasic()._fullName);
	}

	private void SetLinkItemByPartyRaidAdvertise(PartyInvenBasic _party)
	{
		SetLinkItem(ElementType.ET_PARTY_ADVERTISE, _party.Index + "*1*" + _party.PartyNameCode + "*0*0*0*0*0*0", LocalTextData.GetLocalText(PartyRaidData.GetPartyNameTextCode(_party.PartyNameCode)));
	}

	private void SetLinkItem(ElementType _type, string _code, string _name)
	{
		_linkElementType = (int)_type;
		_linkElementCode = _code;
		_labelLinkItem.text = "[" + _name + "]";
		CurrentSelectIndex((int)ChannelTabType.CTT_NORMAL);
	}

	/// <summary>Sends the typed line (with the linked item) to the tab's chat, then clears both.</summary>
	public void OnClickSend()
	{
		if (string.IsNullOrEmpty(_inputChat.value.Trim()))
		{
			return;
		}
		if (_linkElementType == (int)ElementType.ET_PARTY_ADVERTISE)
		{
			ChannelManager.instance.SendPartyAdvertise(ChannelChatItemType.CCIT_ADVERTISE, _inputChat.value, _linkElementCode);
		}
		else
		{
			ChannelManager.instance.SendChat((ChannelTabType)_currentTabIndex, _inputChat.value, _linkElementType, _linkElementCode);
		}
		_inputChat.value = string.Empty;
		_linkElementType = 0;
		_linkElementCode = string.Empty;
		_labelLinkItem.text = string.Empty;
	}

	/// <summary>Moves to the channel whose number was typed.</summary>
	public void OnClickChannelMove()
	{
		WebServerModule.instance.Request(new EnterChannelRequest(GameUtil.ParseInt(_inputChannel.value), UpdateChannelLabel));
	}

	/// <summary>A row's id (ChannelGridItem): that player's card.</summary>
	private void OnIDButtonClick(ChannelChatItem _item)
	{
		GameObject objectCard = FindObjectManager.instance.GetObject("PlayerInfoCardWindow");
		objectCard.SetActive(true);
		objectCard.SendMessage("SetPlayerInfoCardWindow", new PlayerInfoCardData(_item.GetUserIndex(), 0));
	}

	/// <summary>A row's link (ChannelGridItem): the linked card, or the advertised / invited party to join.</summary>
	private void OnLinkItemButtonClick(ChannelChatItem _item)
	{
		switch ((ElementType)(byte)_item.GetLinkItemType())
		{
		case ElementType.ET_CHAR:
		case ElementType.ET_EQUIP:
		case ElementType.ET_SOUL_ITEM:
			FindObjectManager.instance.SetViewer(new ViewerCardInfo(_item.GetLinkItemType(), _item.GetLinkItemCode(), 1));
			break;
		case ElementType.ET_PARTY_ADVERTISE:
			FindObjectManager.instance.SetPartyInfoWindow((uint)_item.GetLinkItemCode(), (int)(_item.GetChatType() == ChannelChatItemType.CCIT_INVITE ? PartyInfoWindowType.PIWT_INVITE : PartyInfoWindowType.PIWT_ADVERTISE));
			break;
		}
	}

	public void OnClose()
	{
		gameObject.SetActive(false);
	}
}
