/*
 * Keeps the mail list in memory. MailDataBasic holds one mail's index, sender, attached item type,
 * code and count, message text and remaining receive time, resolving its text through
 * LocalTextData when a message code is given. MailManager stores entries in a static list keyed by
 * index, keeps a new-mail counter that insert and delete adjust through IssueManager.IsNewMail,
 * and picks which mails can be received in bulk. ReGameInit empties the list and the counter.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MailDataBasic
{
    private uint                _invenIndex;
    private string              _senderName;

    private int                 _itemType;
    private int                 _itemCode;
    private int                 _itemCount;

    private int                 _messageCode;
    private string              _messageText;

    private long                _receivedSeconds;
    /// <summary>
    /// Clock ticks taken at construction, the starting point for measuring elapsed time in
    /// GetRecvRemainSeconds.
    /// </summary>
    private long                _secondsCheckTicks;

    public MailDataBasic(uint _invenIndex, int _type, int _code, int _count, int _messageCode, string _messageText, long _receivedSeconds, string _senderName)
    {
        this._invenIndex = _invenIndex;
        this._senderName = _senderName;

        _itemType = _type;
        _itemCode = _code;
        _itemCount = _count;

        this._messageCode = _messageCode;
        this._messageText = _messageText;

        this._receivedSeconds = _receivedSeconds;
        this._secondsCheckTicks = System.DateTime.Now.Ticks;

        // A nonzero message code replaces any passed text with its localized text; if the result
        // is null or empty, a fixed default local text is used instead.
        if(this._messageCode != 0)
        {
            this._messageText = LocalTextData.GetLocalText(_messageCode);
        }

		// 기본 메세지 예외 처리
		if(string.IsNullOrEmpty(this._messageText))
		{
			this._messageText = LocalTextData.GetLocalText(11438);
		}
    }

    public uint GetIndex()
    {
        return _invenIndex;
    }

    public void SetIndex(uint _index)
    {
        _invenIndex = _index;
    }

    public int GetItemType()
    {
        return _itemType;
    }

    public int GetItemCode()
    {
        return _itemCode;
    }

    public int GetItemCount()
    {
        return _itemCount;
    }

    public string GetMessageText()
    {
        return _messageText;
    }

    public float GetRecvRemainSeconds()
    {
        // DateTime ticks are 100 ns, so dividing by 10,000,000 gives whole elapsed seconds; e.g.
        // _receivedSeconds 3600 after 90.5 s gives 3510, and the result never drops below 0.
        return Mathf.Max(0.0f, (float)(_receivedSeconds - (System.DateTime.Now.Ticks - _secondsCheckTicks) / 10000000));
    }

    public string GetSenderName()
    {
        return _senderName;
    }
}

public static class MailManager
{
    private static List<MailDataBasic>          _mailDataBasicList = new List<MailDataBasic>();
    /// <summary>
    /// Raised in InsertMailList and lowered in DeleteMailList when IssueManager.IsNewMail reports
    /// the index as new, and reset to 0 by ClearNewMailCount.
    /// </summary>
    private static int                          _newMailCount = 0;

    // MailPart 최초 로딩시 메일을 다시 획득 하도록 하는 플레그 - 게임부트스트랩에서도 초기화 한다
    public static bool                          _isLoginUpdate = true;

    public static List<MailDataBasic> GetMailList()
    {
        return _mailDataBasicList;
    }
    
    /// <summary>
    /// Sets _isLoginUpdate back to true and drops all mails and the new-mail count.
    /// </summary>
    public static void ReGameInit()
    {
        _isLoginUpdate = true;

        _mailDataBasicList.Clear();
        ClearNewMailCount();
    }

    public static int GetNewMailCount()
    {
        return _newMailCount;
    }

    public static void ClearNewMailCount()
    {
        _newMailCount = 0;
    }

    public static MailDataBasic GetMailDataBasicByIndex(uint _index)
    {
        for(int i = 0, count = _mailDataBasicList.Count; i < count; ++i)
        {
            if(_mailDataBasicList[i].GetIndex() == _index)
            {
                return _mailDataBasicList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the first entry in list order, or null when the list is empty.
    /// </summary>
    public static MailDataBasic GetMailDataBasicByIndexZero()
    {
        if(_mailDataBasicList.Count > 0)
        {
            return _mailDataBasicList[0];
        }

        return null;
    }

    public static int GetRequestCount()
    {
        // Remaining room under _limitMailMaxCount, never negative; e.g. a limit of 50 with 30
        // mails gives 20, and with 55 mails gives 0.
        return Mathf.Max(0, GameDefaultData.Data._limitMailMaxCount - _mailDataBasicList.Count);
    }

    public static void InsertMailList(uint _invenIndex, int _type, int _code, int _count, int _messageCode, string _messageText, long _receivedSeconds, string _senderName)
    {
		// A null or empty sender name is replaced by a fixed local text before storing.
		if(string.IsNullOrEmpty(_senderName))
        {
			_senderName = LocalTextData.GetLocalText(1393);
        }

        // 이슈 갱신 : 새로운 메일 생기면 사운드 로비 정보 갱신
        if( IssueManager.IsNewMail( _invenIndex ))
        {
            _newMailCount++;
        }

		// A mail whose index is already listed is only logged; the stored entry stays unchanged.
		if(GetMailDataBasicByIndex(_invenIndex) == null)
		{
			_mailDataBasicList.Add(new MailDataBasic(_invenIndex, _type, _code, _count, _messageCode, _messageText, _receivedSeconds, _senderName));
		}
		else
		{
			GameUtil.Log("InsertMailList : Already Mail Index : " + _invenIndex);
		}
    }

    public static uint GetLastMailIndex()
    {
        // Highest index in the list, or 0 when the list is empty.
        uint _index = 0;

        for(int i = 0; i < _mailDataBasicList.Count; ++i)
        {
            if(_index < _mailDataBasicList[i].GetIndex())
            {
                _index = _mailDataBasicList[i].GetIndex();
            }
        }
        return _index;
    }

    /// <summary>
    /// Removes only the first entry with the index and stops; an unknown index changes nothing.
    /// </summary>
    public static void DeleteMailList(uint _invenIndex)
    {
        for(int i = 0; i < _mailDataBasicList.Count; ++i)
        {
            if(_mailDataBasicList[i].GetIndex() == _invenIndex)
            {
                // 이슈 갱신 : 메일 삭제
                if( IssueManager.IsNewMail( _invenIndex ))
                {
                    _newMailCount--;
                }

                _mailDataBasicList.Remove(_mailDataBasicList[i]);
                break;
            }
        }
    }

    /// <summary>
    /// Builds a new list of indexes of mails that can be received together: nine item types are
    /// always left out, random boxes need a definition with use type RBT_BUY, and resources need a
    /// definition whose type is not 2, 3, 4 or 6. Every other item type is included.
    /// </summary>
    public static List<uint> GetAllReciveAbleList()
    {
        List<uint> retList = new List<uint>();

        for(int i = 0, count = _mailDataBasicList.Count; i < count; ++i)
        {
            if(_mailDataBasicList[i].GetItemType() == (int)InvenMenuIconType.IMIT_CHARACTER)
				continue;

            if(_mailDataBasicList[i].GetItemType() == (int)InvenMenuIconType.IMIT_EQUIP)
				continue;
			
			if(_mailDataBasicList[i].GetItemType() == (int)InvenMenuIconType.IMIT_TITLE)
				continue;

            if(_mailDataBasicList[i].GetItemType()== (int)InvenMenuIconType.IMIT_FAVORITE_RESOURCES) 
                continue;

            if(_mailDataBasicList[i].GetItemType()== (int)InvenMenuIconType.IMIT_TREE)              
                continue;

            if(_mailDataBasicList[i].GetItemType()== (int)InvenMenuIconType.IMIT_RUNE_UPGRADE)      
                continue;

            if(_mailDataBasicList[i].GetItemType()== (int)InvenMenuIconType.IMIT_COSTUME)           
                continue;

            if(_mailDataBasicList[i].GetItemType()== (int)InvenMenuIconType.IMIT_COSTUME_ENCHANT)   
                continue;

            if(_mailDataBasicList[i].GetItemType()== (int)InvenMenuIconType.IMIT_SKILL_UPGRADE)     
                continue;

            //랜덤박스 조건추가
            if(_mailDataBasicList[i].GetItemType()== (int)InvenMenuIconType.IMIT_RANDOMBOX)
            {
                RandomBoxBasic randomBox = RandomBoxData.GetRandomBoxBasic(_mailDataBasicList[i].GetItemCode());
                if(randomBox == null)
                    continue;
                
                if(randomBox._randomBoxUseType != (int)RandomBoxType.RBT_BUY)
                    continue;
            }

            if(_mailDataBasicList[i].GetItemType() == (int)InvenMenuIconType.IMIT_RESOURCES)
            {
                ResourcesBasic resources = ResourcesData.GetResourcesBasicByCode(_mailDataBasicList[i].GetItemCode());
                if(resources == null)
                {
                    continue;
                }

                if(resources._resourceType == 2)
                {
                    continue;
                }
                if(resources._resourceType == 3)
                {
                    continue;
                }
                if(resources._resourceType == 4)
                {
                    continue;
                }
                if(resources._resourceType == 6)
                {
                    continue;
                }
            }
            
            retList.Add(_mailDataBasicList[i].GetIndex());
        }

        return retList;
    }
}
