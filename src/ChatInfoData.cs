using UnityEngine;
using System.Collections.Generic;
using System.Text;
using System;
using System.Xml.Serialization;

public class ChatAlarmBasic
{
    public int _type;
    public int _textCode;
    public string _textColorTop;
    public string _textColorBottom; 
    public string _imagePath;
}


/// <summary>
/// Inclusive code point range used for emoji detection.
/// </summary>
public class EmojiCheckBasic
{
    public int _min;
    public int _max;

    public EmojiCheckBasic(int _min, int _max)
    {
        this._min = _min;
        this._max = _max;
    }
}

public class ChatInfoBasic
{
    // 채팅 도배로 인한 채팅 금지 Sec
    public int _chatBlockSeconds;
    // 채팅 도배로 인한 채팅 금지 도배 수
    public int _chatBlockCount;
    // 채팅 도배로 인한 채팅 도배 방지 체크 SEC
    public int _chatBlockLimitSeconds;
    // 채팅 도배로 인한 중복 멘트 제한 카운트
    public int _chatMentLimitCount; 
    // 채팅 서버 Ping 간격
    public float _chatServerPingSeconds;
    // 특정 채팅 서버 이이상 커지면 신규 캐릭 붙이지 마라
    public int _chatServerUserCount;
    // 일반 채팅으로 보내기 별 5개 이상 필요
	public int _chatAlarmCharCombinationStarCount = 4;
    // 채팅 알람 별 5개 이상 필요
    public int _chatAlarmCharStarCount;
    // 채팅 알람 룬 등급 5등급 이상 필요
    public int _chatAlarmRuneStarCount;
    // 채팅 알람 룬 updgare 11개 이상 필요
    public int _chatAlarmRuneGrowCount;
    // 채팅 알람 소울 Grade 11 이상 필요
    public int _chatAlarmSoulItemStarCount;
    // 채팅 알람 악마성 몇층 이상 띄우는지
    public int _chatAlarmDevilCastleStage;
    // 게시판 베스트 몇 이상이면 알림
    public int _boardBestLimitLikeCount;
    // 게시판 글 작성 이상이면 알림
    public int _boardWriteTextMaxCount;

    public int _boardTextRequestCount = 10;
    // 길드 게시판 글 작성 이상이면 알림
    public int _guildBoardWriteTextMaxCount = 98;
    public int _guildBoardTextRequestCount = 20;
    // 일정 횟수 이상 블락되면 추가.(BlockUserSync)이 필요 없다. 로그아웃시 사라짐.
    public int _chatBlockUserMaxCount;

    public int _chatAlarmCelebrateRuneStar;
    public int _chatAlarmCelebrateRuneBasicGrade;

    public int _chatAlarmCelebrateCombinationStarCount;
    
    public int _chatAlarmGrowthupRuneStar;
    public int _chatAlarmGrowthupRuneBasicGrade;

	public int _chatAlarmCharSynthesisStarCount;

    public int _chatAlarmCelebrateSoulItemStarCount;

    public int _sixDarkStarCharCombinationCode;
    public int _sixDarkCharGroupCode;

    public string _charNormalColorTop = "1*1*1*1";
    public string _charNormalColorBottom = "1*1*1*1";
    public string _charAwakenColorTop = "1*1*1*1";
    public string _charAwakenColorBottom = "1*1*1*1";
    public string _charAwakenCompleteColorTop = "1*1*1*1";
    public string _charAwakenCompleteColorBottom = "1*1*1*1";

    public string _equipmentColorTop = "1*1*1*1";
    public string _equipmentColorBottom = "1*1*1*1";

    public string _soulItemColorTop = "1*1*1*1";
    public string _soulItemColorBottom = "1*1*1*1";

    public string _devilCastleClearColorTop = "1*1*1*1";
    public string _devilCastleClearColorBottom = "1*1*1*1";

    public string _partyRaidAdvertiseColorTop = "1*1*1*1";
    public string _partyRaidAdvertiseColorBottom = "1*1*1*1";

    public string _partyRaidInviteColorTop = "1*1*1*1";
    public string _partyRaidInviteColorBottom = "1*1*1*1";

    public string _arenaMatchInviteColorTop = "1*1*1*1";
    public string _arenaMatchInviteColorBottom = "1*1*1*1";

    //단순 체팅 채널간 노티 시간
    public int _channelRelayLimitSeconds = 60;

    public string _localTextBlackSpace = string.Empty;

    [XmlElement(typeof(ChatAlarmBasic))]
    public List<ChatAlarmBasic> _itemList;

    [XmlElement(typeof(string))]
    public List<string> _stringBlackSpace;
}

public static class ChatInfoData
{
    static ChatInfoBasic _chatInfoBasic = null;
    static List<EmojiCheckBasic> _emojiCheckList = new List<EmojiCheckBasic>();

    public static void ReGameInit()
    {
        _chatInfoBasic = null;
        _emojiCheckList.Clear();
    }

    /// <summary>
    /// First access loads the settings, builds the localized ban-word notice and fills the emoji
    /// ranges; ReGameInit resets them to rebuild together.
    /// </summary>
    public static ChatInfoBasic Data
    {
        get
        {
            if (_chatInfoBasic == null)
            {
                _chatInfoBasic = XmlManager.LoadXML("ChatInfoBasic", typeof(ChatInfoBasic)) as ChatInfoBasic;

                StringBuilder stringBuilder = new StringBuilder();
                
                int count = _chatInfoBasic._stringBlackSpace.Count;
                for (int i = 0; i < count; ++i)
                {
                    stringBuilder.Append(_chatInfoBasic._stringBlackSpace[i]);
                    if (i < count - 1)
                        stringBuilder.Append(", ");
                }

                // Local text 433 has its "@" replaced by the ban words joined with ", ", e.g. "a,
                // b, c".
                _chatInfoBasic._localTextBlackSpace = LocalTextData.GetLocalText(433).Replace("@", stringBuilder.ToString());
                CreateEmojiCheckList();
            }

            return _chatInfoBasic;
        }
    }

    // 해당 스트링에 금칙어가 포함되어 있는지 채크
    public static bool IsStringBlackSpace(string _string)
    {
        // 이모지 체크
        if (StringEmojiCheck(_string))
        {
            return true;
        }

        for (int i = 0; i < Data._stringBlackSpace.Count; ++i)
        {
            if (_string.Contains(Data._stringBlackSpace[i]))
                return true;
        }


        return false;
    }

    public static string GetAlarmText(int _type)
    {
        for (int i = 0; i < Data._itemList.Count; ++i)
        {
            if (Data._itemList[i]._type == _type)
                return LocalTextData.GetLocalText(Data._itemList[i]._textCode);
        }

        return string.Empty;
    }

    /// <summary>
    /// 허용된 닉네임인가? 아니면 막힌 닉네임인가?
    /// </summary>
    public static NickCheck GetNickNameCheck(string _nickName)
    {
        // 문자열에 한글이 포함되어있는지 확인
        char[] chs = _nickName.ToCharArray();
        foreach (char ch in chs)
        {
            // 국제화의 경우
            if (AppLocaleData.IsGlobal())
            {
                // 숫자인가?
                if (IsNumeric(ch))
                    continue;

                // 영어인가?
                if (IsEnglish(ch))
                    continue;

                // 일어 히라가나 체크
                if (IsJapHiragana(ch))
                    continue;

                // 일어 가타카나 체크
                if (IsJapKatakana(ch))
                    continue;

                // 일어 가타카나 확장 체크
                if (IsJapKatakanaExtend(ch))
                    continue;

                // 한자 체크
                if (IsHieroglyph(ch))
                    continue;

                // 태국 체크
                if (IsThie(ch))
                    continue;

                // 한국어 완성형
                if (IsKoreanCompletion(ch))
                    continue;

                // 한글 자모 일 경우
                if (IsKoreanJaMo(ch))
                {
                    return NickCheck.NC_KOR_JAMO;
                }
            }
            // 국내의 경우
            else
            {
                // 숫자인가?
                if (IsNumeric(ch))
                    continue;

                // 영어인가?
                if (IsEnglish(ch))
                    continue;

                // 한국어 완성형
                if (IsKoreanCompletion(ch))
                    continue;

                // 한글 자모 일 경우
                if (IsKoreanJaMo(ch))
                {
                    return NickCheck.NC_KOR_JAMO;
                }
            }

            // 특수문자일 경우
            return NickCheck.NC_SPECIAL_STRING;
        }

        if (LocalTextData.IsNickBlockCheck(_nickName))
            return NickCheck.NC_BLOCK_NICK;

        return NickCheck.NC_OK;
    }

    // 해당 텍스트가 지원 언어인가?
    public static bool IsSupportLanguageCheck(string _text)
    {
        // 문자열에 한글이 포함되어있는지 확인
        char[] chs = _text.ToCharArray();
        foreach (char ch in chs)
        {
            // 태국 체크
            if (IsThie(ch))
                continue;

            // 디폴트 캐릭인가?
            if ( IsDefalutChar(ch))
                continue;

            // 한국
            if (IsKoreanJaMo(ch))
                continue;

            if (IsKoreanCompletion(ch))
                continue;

            // 일본
            if (IsJapHiragana(ch))
                continue;

            if (IsJapKatakana(ch))
                continue;

            if (IsJapKatakanaExtend(ch))
                continue;

            // 한자 일본 중국
            if (IsHieroglyph(ch))
                continue;

            return false;
        }

        return true;
    }

    // 일본 히라가나 인가?
    // https://unicode-table.com/kr/blocks/hiragana/
    static bool IsJapHiragana(char _ch)
    {
        if (0x3040 <= _ch && _ch <= 0x309F)
            return true;

        return false;
    }

    // 일본 가타카나인가? (기본형)
    // https://unicode-table.com/kr/blocks/katakana/
    static bool IsJapKatakana(char _ch)
    {
        if (0x30A0 <= _ch && _ch <= 0x30FF)
            return true;

        return false;
    }

    // 일본 가타카나 확장형
    // https://unicode-table.com/kr/blocks/katakana/
    static bool IsJapKatakanaExtend(char _ch)
    {
        if (0x31F0 <= _ch && _ch <= 0x31FF)
            return true;

        return false;
    }
    
    // 한자인가 체크
    // https://ko.wikipedia.org/wiki/%EC%9C%A0%EB%8B%88%EC%BD%94%EB%93%9C
    static bool IsHieroglyph(char _ch)
    {
        // 일본 한자
        if (0x2E80 <= _ch && _ch <= 0x2FDF)
            return true;

        // 중국어 중국어 전통
        if (0x3400 <= _ch && _ch <= 0x4DBF)
            return true;

        //중국 한자 기본
        if (0x4E00 <= _ch && _ch <= 0x9FBF)
            return true;

        // 한국, 중국어 정자체/복합
        if (0xF900 <= _ch && _ch <= 0xFAFF)
            return true;

        return false;
    }

    // 태국어인가?
    static bool IsThie(char _ch)
    {
        if (0x0E01 <= _ch && _ch <= 0x0E7F)
            return true;

        return false;
    }

    // 한국어 ㄱ~힣
    static bool IsKoreanCompletion(char _ch)
    {
        if (0xAC00 <= _ch && _ch <= 0xD7A3)
            return true;

        return false;
    }

    // 한국어 ㄱ~ㅣ 자음 & 모음 
    static bool IsKoreanJaMo(char _ch)
    {
        if (0x3131 <= _ch && _ch <= 0x318E)
            return true;

        return false;
    }

    // 영어
    static bool IsEnglish(char _ch)
    {
        if (('a' <= _ch && _ch <= 'z') || ('A' <= _ch && _ch <= 'Z'))
            return true;

        return false;
    }

    public static bool IsNumeric(char _ch)
    {
        if ('0' <= _ch && _ch <= '9')
            return true;

        return false;
    }

    // 디폴트 캐릭터(숫자, 영어, 특수문자)
    static bool IsDefalutChar(char _ch)
    {
        if (' ' <= _ch && _ch <= 127)
            return true;

        return false;
    }

    /// <summary>
    /// Called only from the Data loader, so the list is filled once per load after ReGameInit
    /// clears it.
    /// </summary>
    static void CreateEmojiCheckList()
    {
        _emojiCheckList.Add(new EmojiCheckBasic(0x1F300, 0x1F5FF));
        _emojiCheckList.Add(new EmojiCheckBasic(0x1F600, 0x1F64F));
        _emojiCheckList.Add(new EmojiCheckBasic(0x1F680, 0x1F6FF));
        _emojiCheckList.Add(new EmojiCheckBasic(0x1F170, 0x1F251));
    }

    public static bool StringEmojiCheck(string _value)
    {
        // 인자값이 문자열일 경우
        int length = _value.Length;
        for (int i = 0; i < length; ++i)
        {
            // 유니코드 인지 체크
            if (char.IsSurrogatePair(_value, i))
            {
                int charNum = char.ConvertToUtf32(_value, i);
                if (IsValidateCharacter(charNum))
                    return true;

            }
            else if (IsValidateCharacter(_value[i]))
                 return true;
        }

        return false;

    }

    static bool IsValidateCharacter(int _charNum)
    {
        int listCount = _emojiCheckList.Count;

        for (int i = 0; i < listCount; ++i)
            if (_charNum >= _emojiCheckList[i]._min && _charNum <= _emojiCheckList[i]._max)
                return true;

        return false;
    }

    public static ChatAlarmBasic GetChatAlarmBasic(int _alarmType)
    {
        if (_alarmType < 0)
            return null;

        if (Data != null)
        {
            List<ChatAlarmBasic> list = Data._itemList;
            if (list != null)
            {
                int count = list.Count;

                for (int i = 0; i < count; ++i)
                {
                    if (list[i]._type == _alarmType)
                        return list[i];
                }
            }
        }

        return null;
    }
}
