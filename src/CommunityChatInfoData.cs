/*
 * Builds the chat-line model from a received chat message, plus a small guard that drops a repeat
 * of the same JSON text within about a second and a relay type-and-message pair. The
 * ChannelChatItem constructor takes the raw text and, for linked content, a '*'-separated data
 * string. It parses that string, looks the linked element up in game data tables and prepares the
 * bracketed label and two gradient colors the chat view reads back through the getters. Instances
 * are populated once in the constructor; afterwards only the text, split flag, new-alarm flag and
 * alarm type can be changed.
 */
using UnityEngine;
using System;

public class ChannelChatItem
{
    /// <summary>
    /// Caller-supplied index, returned unchanged by GetChatIndex.
    /// </summary>
    int _chatIndex;
    ChannelChatItemType _type;
    uint _userIndex;
    /// <summary>
    /// Kept raw; _chatUserID below holds the display form.
    /// </summary>
    string _userID = string.Empty;
    string _chatUserID = string.Empty;
    string _text = string.Empty;
    string _linkItem = string.Empty;
    /// <summary>
    /// Nonzero only when the message carries a linked element; the nine fields that follow stay 0
    /// when the data string does not split into exactly nine parts.
    /// </summary>
    int _linkItemType;
    int _linkItemCode;
    int _linkItemLevel;
    int _linkItemSkillLevel;
    int _linkItemSlot1;
    int _linkItemSlot2;
    int _linkItemCostumeCode;
    int _linkSoulItem1;
    int _linkSoulItem2;
    int _linkSoulItem3;

    CharBasic _charBasic;
    EquipmentBasic _equipmentBasic;
    bool _splitItem;
    /// <summary>
    /// Set true when link parsing starts and cleared only after a supported type is fully resolved,
    /// so any early return in the constructor leaves it true.
    /// </summary>
    bool _isException;
    /// <summary>
    /// Starts true for every item until the view clears it with SetInGameAlarmNew.
    /// </summary>
    bool _isNewInGameAlarm = true;
    /// <summary>
    /// Holds this default instance for every link type except soul items, which replace it with a
    /// lookup by code.
    /// </summary>
    SoulItemExtendsData _soulItemExtendData = new SoulItemExtendsData();

    /// <summary>
    /// White until a link branch assigns colors; a horn link whose level is neither 1 nor 2 keeps
    /// white.
    /// </summary>
    Color _linkItemColorTop = Color.white;
    Color _linkItemColorBottom = Color.white;
    string _createTimeText = string.Empty;
    /// <summary>
    /// Stays -1 until SetChatAlarmType is called.
    /// </summary>
    int _chatAlarmType = -1;

    public ChannelChatItem(int _index, ChannelChatItemType _type, uint _userIndex, string _id,
                            string _text, int _linkItemType = 0, string _linkItemData = "")
    {
        _chatIndex = _index;
        this._type = _type;
        this._userIndex = _userIndex;
        this._userID = _id;
        // Removes the two-character sequence backslash-n, not real line breaks; a null text throws
        // here.
        this._text = _text.Replace("\\n", string.Empty);

        // An id of "abc" becomes "[abc]:"; an empty or null id leaves the prefix empty.
        if (!string.IsNullOrEmpty(_id))
            _chatUserID = "[" + _id + "]:";

        if (_type == ChannelChatItemType.CCIT_INGAME_ALARM)
        {
            // Local wall-clock time in 24-hour form, such as 14:05, taken when the item is built.
            _createTimeText = string.Format("{0:HH:mm}", System.DateTime.Now);
        }

        if (_linkItemType != 0)
        {
            _isException = true;
            this._linkItemType = _linkItemType;

            // Data "7*1*2*0*0*0*0*0*0" gives code 7, level 1, skill level 2 and zeros elsewhere;
            // each part must parse as an int or int.Parse throws.
            string[] separator = _linkItemData.Split('*');

            // Any other part count leaves all link fields at 0 and the item flagged as an
            // exception.
            if (separator.Length != 9)
            {
                return;
            }

            int i = 0;

            _linkItemCode = int.Parse(separator[i++]);
            _linkItemLevel = int.Parse(separator[i++]);
            _linkItemSkillLevel = int.Parse(separator[i++]);
            _linkItemSlot1 = int.Parse(separator[i++]);
            _linkItemSlot2 = int.Parse(separator[i++]);
            _linkItemCostumeCode = int.Parse(separator[i++]);
            _linkSoulItem1 = int.Parse(separator[i++]);
            _linkSoulItem2 = int.Parse(separator[i++]);
            _linkSoulItem3 = int.Parse(separator[i++]);

            // Stays null for the devil-castle score case, so _linkItem remains empty while the
            // item still counts as resolved.
            System.Text.StringBuilder sb = null;
            switch ((ElementType)(byte)(_linkItemType))
            {
                case ElementType.ET_CHAR:
                    _charBasic = CharInfoData.GetCharBasicByCode(_linkItemCode);
                    // An unknown character code returns early, keeping _isException true and the
                    // label empty.
                    if (_charBasic == null)
                        return;
                    sb = new System.Text.StringBuilder();
                    // Star 5 with name "X" yields "[★5 X]".
                    sb.Append("[★").Append(_charBasic._star).Append(" ");
                    sb.Append(_charBasic._name).Append("]");
                    // Growth types 1 and 2 share one color pair, 3 has its own, and any other
                    // value uses the normal pair.
                    if (_charBasic._growType == 3)
                    {
                        _linkItemColorTop = GameUtil.GetStringByColor(ChatInfoData.Data._charAwakenCompleteColorTop);
                        _linkItemColorBottom = GameUtil.GetStringByColor(ChatInfoData.Data._charAwakenCompleteColorBottom);
                    }
                    else if (_charBasic._growType == 2 || _charBasic._growType == 1)
                    {
                        _linkItemColorTop = GameUtil.GetStringByColor(ChatInfoData.Data._charAwakenColorTop);
                        _linkItemColorBottom = GameUtil.GetStringByColor(ChatInfoData.Data._charAwakenColorBottom);
                    }
                    else
                    {
                        _linkItemColorTop = GameUtil.GetStringByColor(ChatInfoData.Data._charNormalColorTop);
                        _linkItemColorBottom = GameUtil.GetStringByColor(ChatInfoData.Data._charNormalColorBottom);
                    }
                    break;
                case ElementType.ET_EQUIP:
                    _equipmentBasic = EquipmentInfoData.GetEquipmentByCode(_linkItemCode);
                    if (_equipmentBasic == null)
                        return;
                    sb = new System.Text.StringBuilder();
                    sb.Append("[");
                    // Star 4, name "N" and power grade 3 yields "[<grade text> ★4 N +3]"; with
                    // power grade 0 the label ends "N ]", keeping the space.
                    sb.Append(EquipmentInfoData.GetEquipMainBasicGradeLocalText(_equipmentBasic._mainBasic._basicGrade));
                    sb.Append(" ★").Append(_equipmentBasic._mainBasic._star).Append(" ");
                    sb.Append(_equipmentBasic._mainBasic._name).Append(" ");
                    if (_equipmentBasic._subBasic._powerGrade != 0)
                        sb.Append("+").Append(_equipmentBasic._subBasic._powerGrade);
                    sb.Append("]");
                    _linkItemColorTop = GameUtil.GetStringByColor(ChatInfoData.Data._equipmentColorTop);
                    _linkItemColorBottom = GameUtil.GetStringByColor(ChatInfoData.Data._equipmentColorBottom);
                    break;
                case ElementType.ET_MONSTER_HORN:
                    sb = new System.Text.StringBuilder();
                    sb.Append("[").Append(LocalTextData.GetLocalText(6562)).Append(" ");
                    // The skill-level field, not the code, selects the party name text here.
                    sb.Append(LocalTextData.GetLocalText(PartyRaidData.GetPartyNameTextCode(_linkItemSkillLevel))).Append("]");
                    
                    // The level field chooses between the two color pairs.
                    if (_linkItemLevel == 1)
                    {
                        _linkItemColorTop = GameUtil.GetStringByColor(ChatInfoData.Data._partyRaidAdvertiseColorTop);
                        _linkItemColorBottom = GameUtil.GetStringByColor(ChatInfoData.Data._partyRaidAdvertiseColorBottom);
                    }
                    else if (_linkItemLevel == 2)
                    {
                        _linkItemColorTop = GameUtil.GetStringByColor(ChatInfoData.Data._partyRaidInviteColorTop);
                        _linkItemColorBottom = GameUtil.GetStringByColor(ChatInfoData.Data._partyRaidInviteColorBottom);
                    }
                    break;
                case ElementType.ET_SOUL_ITEM:
                    _soulItemExtendData = new SoulItemExtendsData(_linkItemCode);
                    // No soul item data for the code ends parsing with the item left as an
                    // exception.
                    if (_soulItemExtendData.GetBasic() == null)
                        return;
                    SoulItemBasic soulItemBasic = _soulItemExtendData.GetBasic();
                    if (soulItemBasic == null)
                        return;
                    sb = new System.Text.StringBuilder();
                    sb.Append("[").Append(soulItemBasic._fullName).Append("]");
                    // Soul items reuse the equipment color pair.
                    _linkItemColorTop = GameUtil.GetStringByColor(ChatInfoData.Data._equipmentColorTop);
                    _linkItemColorBottom = GameUtil.GetStringByColor(ChatInfoData.Data._equipmentColorBottom);
                    break;
                case ElementType.ET_EX_DEVIL_CASTLE_SCORE:
                    // Every "@" in the text is replaced with the code, e.g. "score @" with code
                    // 120 becomes "score 120".
                    this._text = this._text.Replace("@", _linkItemCode.ToString());
                    break;
                case ElementType.ET_EX_ARENA_INVITE:
                    sb = new System.Text.StringBuilder();
                    sb.Append("[").Append(LocalTextData.GetLocalText(1861)).Append("]");
                    _linkItemColorTop = GameUtil.GetStringByColor(ChatInfoData.Data._arenaMatchInviteColorTop);
                    _linkItemColorBottom = GameUtil.GetStringByColor(ChatInfoData.Data._arenaMatchInviteColorBottom);
                    break;
                default:
                    // Unsupported link types keep _isException true with no label.
                    return;
            }

            if (sb != null)
                _linkItem = sb.ToString();

            _isException = false;
        }
    }

    public int GetChatIndex() { return _chatIndex; }
    public ChannelChatItemType GetChatType() { return _type; }
    public uint GetUserIndex() { return _userIndex; }
    public string GetUserID() { return _userID; }
    public string GetChatUserID() { return _chatUserID; }
    public string GetLinkItem() { return _linkItem; }
    public string GetChatText() { return _text; }
    public void SetChatText(string _t) { _text = _t; }
    public string GetCreateTimeText() { return _createTimeText; }
    public int GetLinkItemType() { return _linkItemType; }
    public int GetLinkItemCode() { return _linkItemCode; }
    /// <summary>
    /// Reads the same field as GetLinkItemLevel.
    /// </summary>
    public int GetLinkItemEquipExtends() { return _linkItemLevel; }
    public int GetLinkItemLevel() { return _linkItemLevel; }
    public int GetLinkItemSkillLevel() { return _linkItemSkillLevel; }
    public int GetLinkItemSlot1() { return _linkItemSlot1; }
    public int GetLinkItemSlot2() { return _linkItemSlot2; }
    public int GetLinkSoulItem1() { return _linkSoulItem1; }
    public int GetLinkSoulItem2() { return _linkSoulItem2; }
    public int GetLinkSoulItem3() { return _linkSoulItem3; }
    public Color GetLinkItemColorTop() { return _linkItemColorTop; }
    public Color GetLinkItemColorBottom() { return _linkItemColorBottom; }
    public int GetLinkItemCostumeCode() { return _linkItemCostumeCode; }
    public bool IsSplitItem() { return _splitItem; }
    public void SetSplitItem(bool _split) { _splitItem = _split; }
    public void SetInGameAlarmNew(bool _isNew) { _isNewInGameAlarm = _isNew; }
    public bool IsInGameAlarmNew() { return _isNewInGameAlarm; }
    public bool IsException() { return _isException; }
    public CharBasic GetLinkCharBasic() { return _charBasic; }
    public EquipmentBasic GetLinkEquipmentBasic() { return _equipmentBasic; }
    public void SetChatAlarmType(int _cat) { _chatAlarmType = _cat;  }
    public int GetChatAlarmType() { return _chatAlarmType; }
};

/// <summary>
/// Holds the last accepted JSON and its receive time; because SetChat mutates the struct, the
/// instance must be used in place, since calling IsAlready on a copy updates only the copy.
/// </summary>
public struct AlreadyChatCheck
{
    public string _stringJSON;
    public long _chatRecvTicks;
    public bool IsAlready(string _json)
    {
        // Empty input is never treated as a repeat and does not replace the stored JSON.
        if (string.IsNullOrEmpty(_json)) return false;

        try {
            // The first non-empty message is stored and accepted.
            if (string.IsNullOrEmpty(_stringJSON))
            {
                SetChat(_json);
                return false;
            }

            // DateTime ticks are 100 ns, so dividing by 10,000,000 gives seconds; the int cast
            // truncates, so 0.9 s becomes 0 and 1.4 s becomes 1.
            float passTime = Mathf.Max(0, (int)((System.DateTime.Now.Ticks - _chatRecvTicks) / 10000000f));

            // Only whole elapsed seconds count, so the same JSON arriving under one second after
            // the last accepted one falls through to the comparison.
            if (passTime > 0.5f)
            {
                SetChat(_json);
                return false;
            }

            // Different text is accepted and restarts the timer; identical text within the window
            // returns true without refreshing the timestamp.
            if (!_stringJSON.Equals(_json))
            {
                SetChat(_json);
                return false;
            }
        }
        catch (Exception _e)
        {
            GameUtil.Log("AlreadyChatCheck IsAlready Exception : " + _e.Message);
            // Any exception counts as not a repeat, so the message is let through.
            return false;
        }
        return true;
    }

    void SetChat(string _json)
    {
        _stringJSON = _json;
        _chatRecvTicks = System.DateTime.Now.Ticks;
    }
}

/// <summary>
/// Pairs a relay type number with its message text; no other logic.
/// </summary>
public struct RelayChatData
{
	public int _relayType;
	public string _message;

	public RelayChatData(int _relayType, string _message)
	{
		this._relayType = _relayType;
		this._message = _message;
		
	}
}
