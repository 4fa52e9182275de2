/*
 * Maps a pair of character inventory items to the random box used for synthesis. GetRandomBox
 * looks up both items and finds the SynthesisBasic whose _code equals the first item's group code.
 * It then asks that entry for a box based on the two character types. SynthesisBasic resolves box
 * codes through RandomBoxData when first needed and caches each result in a private field.
 * CharSynthesisData caches the loaded list statically until ReGameInit clears it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

public class SynthesisBasic
{
    public int _code;
    public int _gold;
    public int _randomBox;
    public int _warriorRandomBox;
    public int _defenderRandomBox;
    public int _magicianRandomBox;
    public int _supporterRandomBox;

    /// <summary>
    /// These caches are private, so XmlSerializer never reads or writes them; they are filled only
    /// by the lookups below.
    /// </summary>
    private RandomBoxBasic _randomBoxBasic;
    private RandomBoxBasic _warriorBoxBasic;
    private RandomBoxBasic _defenderBoxBasic;
    private RandomBoxBasic _magicianBoxBasic;
    private RandomBoxBasic _supporterBoxBasic;

    /// <summary>
    /// When both types are equal and match one of the four CharType cases, returns that type's box.
    /// Otherwise, including equal types outside those cases, it falls through to the shared
    /// _randomBox. For example, (CT_MAGIC, CT_MAGIC) gives the box for _magicianRandomBox, and
    /// (CT_MAGIC, CT_ATTACK) gives the box for _randomBox.
    /// </summary>
    public RandomBoxBasic  GetRandomBoxCodeByCharTypeEquel(int _charType1, int _charType2)
    {
        // 두개가 같을 경우 대표해로 확인함
        if (_charType1 == _charType2)
        {
            switch ((CharType)_charType1)
            {
                case CharType.CT_ATTACK:
                    // Each box is fetched once and then reused; if RandomBoxData returns null, the
                    // field stays null and the lookup repeats on the next call.
                    if (_warriorBoxBasic == null)
                    {
                        _warriorBoxBasic = RandomBoxData.GetRandomBoxBasic(_warriorRandomBox);
                    }
                    return _warriorBoxBasic;
            
                case CharType.CT_DEFENSE:
                    if (_defenderBoxBasic == null)
                    {
                        _defenderBoxBasic = RandomBoxData.GetRandomBoxBasic(_defenderRandomBox);
                    }
                    return _defenderBoxBasic;

                case CharType.CT_MAGIC:
                    if (_magicianBoxBasic == null)
                    {
                        _magicianBoxBasic = RandomBoxData.GetRandomBoxBasic(_magicianRandomBox);
                    }
                    return _magicianBoxBasic;

                case CharType.CT_RECOVERY:
                    if (_supporterBoxBasic == null)
                    {
                        _supporterBoxBasic = RandomBoxData.GetRandomBoxBasic(_supporterRandomBox);
                    }
                    return _supporterBoxBasic;
            }
        }


        if (_randomBoxBasic == null)
        {
            _randomBoxBasic = RandomBoxData.GetRandomBoxBasic(_randomBox);
        }

        return _randomBoxBasic;
    }
}

public class SynthesisBasicList
{
    public int _useSynthesis;

    [XmlElement(typeof(SynthesisBasic))]
    public List<SynthesisBasic> _itemList;
}

public static class CharSynthesisData
{
    /// <summary>
    /// Public, so other code can read or replace the cached list directly; LoadXML fills it only
    /// while it is null.
    /// </summary>
    public static SynthesisBasicList _synthesisBasicList;

    public static void ReGameInit()
    {
        _synthesisBasicList = null;
    }

    static void LoadXML()
    {
        if (_synthesisBasicList == null)
        {
            _synthesisBasicList = XmlManager.LoadXML("SynthesisBasicList", typeof (SynthesisBasicList)) as SynthesisBasicList;
        }
    }

    /// <summary>
    /// code 에 해당하는 합성 결과를 반환합니다.
    /// code let 7000, 7001
    /// </summary>
    /// <param name="_groupCode"></param>
    /// <returns></returns>
    public static SynthesisBasic GetSynthesisBasicByGroupCode(int _groupCode)
    {
        LoadXML();

        // The group code is compared against each entry's _code; the first hit is returned, or
        // null if none matches.
        int count = _synthesisBasicList._itemList.Count;
        for(int i = 0; i < count; ++i)
        {
            if (_synthesisBasicList._itemList[i]._code == _groupCode)
                return _synthesisBasicList._itemList[i];
        }

        return null;
    }

    /// <summary>
    /// 해당 속성의 박스를 얻어옴.
    /// </summary>
    public static RandomBoxBasic GetRandomBox(uint _stuffIndex1, uint _stuffIndex2)
    {
        CharInvenBasic charInven = CharInvenManager.GetCharInvenByIndex(_stuffIndex1);
        CharInvenBasic charInven2 = CharInvenManager.GetCharInvenByIndex(_stuffIndex2);

        RandomBoxBasic randomBoxBasic = null;
        // charType2 stays 0 when the second item is not found, so the two types count as equal
        // only if the first type is also 0.
        int charType2 = 0;
        if (charInven2 != null)
            charType2 = charInven2.GetCharType();
        // Without the first item there is no group code to look up, so null is returned.
        if (charInven != null)
        {
            SynthesisBasic synthesisBasic = GetSynthesisBasicByGroupCode(charInven.GetCharBasic()._groupCode);
            if (synthesisBasic != null)
            {
                randomBoxBasic = synthesisBasic.GetRandomBoxCodeByCharTypeEquel(charInven.GetCharType(), charType2);
            }
        }
        return randomBoxBasic;
    }

    public static bool IsUseSynthesis()
    {
        LoadXML();
        // Only the value 1 enables synthesis.
        if (_synthesisBasicList._useSynthesis == 1)
            return true;

        return false;
    }
}
