/*
 * Builds the arena versus screen, but only for arena battles: on Awake it fills each side's ID
 * label with owner or opponent colors, plays one coin animation and spawns an NPC illustration
 * under the blue and red character objects. In observer mode both sides come from
 * ArenaObserverManager. Otherwise the owner's side uses ArenaManager's own rank, rating and
 * characters, and the other side uses the matched enemy's. The index overload of
 * IllustCharRandomSelect turns inventory indices into SimpleBattleData. The data overload picks a
 * character that has an NPC prefab, or falls back to _DefaultIllust. Each spawned illustration is
 * kept so OnDisable can hand it back to NpcPrefabsManager.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//======================================
//
//      PvP VS 부분
//
//======================================
public class BattleReadyExtendArenaMatchEffect : MonoBehaviour
{
    /// <summary>
    /// Parents for the spawned illustrations and targets of the AddDepth messages; the red one is
    /// also compared by reference to choose the R prefab variant.
    /// </summary>
    public GameObject _objectBlueChar;
    public GameObject _objectRedChar;

    public UILabel _labelBlueID;
    public UILabel _labelRedID;

    /// <summary>
    /// Owner colors go to whichever side is the owner's team, and Other colors to the enemy side;
    /// in observer mode blue always gets Owner and red gets Other.
    /// </summary>
    public Color _colorOwnerIDTop;
    public Color _colorOwnerIDBottom;

    public Color _colorOtherIDTop;
    public Color _colorOtherIDBottom;

    public Animation _coinAnimation;
    /// <summary>
    /// Clip names for _coinAnimation: the observer clip in observer mode, the second-attack clip
    /// when the owner is blue and the first-attack clip when the owner is red.
    /// </summary>
    public string _observerAnimation;
    public string _firstAttackAnimation;
    public string _secondAttackAnimation;

    // NPC 일러스트 2종 출력
    List<GameObject> _objectCharIllustList = new List<GameObject>();

    // Fallback 이미지
    const string _npcPrefebLastNumber = "1";
    /// <summary>
    /// NPC / 캐릭터 회전체 실행시에 사용할 Fallback NPC 이미지
    /// </summary>
    public string _DefaultIllust = "npc1_1";

    /// <summary>
    /// Prefab name picked for a side passed with _isOwner true, recorded before its last character
    /// is replaced; it is sent with AutoStartVoiceBattlePlay and stays "none" until a pick happens.
    /// </summary>
    public string _ownerNpcPrefeb = "none";

    //--------------------------------------
    //
    //      Event
    //
    //--------------------------------------

    void Awake()
    {
        // Outside arena battles nothing is set up, including the depth changes at the end.
        if (BattlePlayManager.IsArena())
        {
            if (BattlePlayManager.IsArenaTournamentObserverMode())
            {
                ArenaObserverUserInfo redUserInfo   = ArenaObserverManager.RedUserInfo;
                ArenaObserverUserInfo blueUserInfo  = ArenaObserverManager.BlueUserInfo;

                // With either observer side missing, Awake returns before any label, illustration
                // or depth change is made.
                if (redUserInfo == null || blueUserInfo == null)
                    return;

                _coinAnimation.Play(_observerAnimation);
                GameUtil.LogWarning("ArenaMatchEffect Animation Play : " + _observerAnimation);

                SetPlayData(BattlePlayManager.GetPlayData(TeamType.TEAM_BLUE), _objectBlueChar, blueUserInfo.Rank, blueUserInfo.Rating, _colorOwnerIDTop, _colorOwnerIDBottom, _labelBlueID);
                // Both observer sides pass _isOwner true, so _ownerNpcPrefeb ends up holding the
                // red side's pick; blue illustrations are turned 180 degrees on Y and red ones are
                // not.
                IllustCharRandomSelect(blueUserInfo.GetUsableCharList(), _objectBlueChar, blueUserInfo.Rating, Quaternion.Euler(new Vector3(0.0f, 180.0f, 0.0f)), true);

                SetPlayData(BattlePlayManager.GetPlayData(TeamType.TEAM_RED), _objectRedChar, redUserInfo.Rank, redUserInfo.Rating, _colorOtherIDTop, _colorOtherIDBottom, _labelRedID);
                IllustCharRandomSelect(redUserInfo.GetUsableCharList(), _objectRedChar, redUserInfo.Rating, Quaternion.identity, true);
            }
            else
            {
                // The owner team decides which coin clip plays: blue plays the second-attack clip
                // here, red plays the first-attack clip in the block below.
                if (BattlePlayManager.GetOwnerTeam() == TeamType.TEAM_BLUE)
                {
                    SetPlayData(BattlePlayManager.GetPlayData(TeamType.TEAM_BLUE), _objectBlueChar, ArenaManager.GetArenaRank(), ArenaManager.GetArenaRating(), _colorOwnerIDTop, _colorOwnerIDBottom, _labelBlueID);
                    _coinAnimation.Play(_secondAttackAnimation);
                    GameUtil.LogWarning("ArenaMatchEffect Animation Play : " + _secondAttackAnimation);

                    IllustCharRandomSelect(ArenaManager.GetUsableCharList(), _objectBlueChar, ArenaManager.GetArenaRating(), Quaternion.Euler(new Vector3(0.0f, 180.0f, 0.0f)), true);
                }
                else
                {
                    // Enemy on the blue side: the matched enemy's rank, rating and characters with
                    // Other colors, and no _isOwner, so _ownerNpcPrefeb is not touched.
                    SetPlayData(BattlePlayManager.GetPlayData(TeamType.TEAM_BLUE), _objectBlueChar, ArenaManager.GetMatchEnemyRank(), ArenaManager.GetMatchEnemyRating(), _colorOtherIDTop, _colorOtherIDBottom, _labelBlueID);
                    IllustCharRandomSelect(ArenaManager.GetEnemyUsableCharList(), _objectBlueChar, ArenaManager.GetMatchEnemyRating(), Quaternion.Euler(new Vector3(0.0f, 180.0f, 0.0f)));
                }

                // A separate check from the one above, so each side is filled exactly once, as
                // either owner or enemy.
                if (BattlePlayManager.GetOwnerTeam() == TeamType.TEAM_RED)
                {
                    SetPlayData(BattlePlayManager.GetPlayData(TeamType.TEAM_RED), _objectRedChar, ArenaManager.GetArenaRank(), ArenaManager.GetArenaRating(), _colorOwnerIDTop, _colorOwnerIDBottom, _labelRedID);
                    _coinAnimation.Play(_firstAttackAnimation);
                    GameUtil.LogWarning("ArenaMatchEffect Animation Play : " + _firstAttackAnimation);
                    IllustCharRandomSelect(ArenaManager.GetUsableCharList(), _objectRedChar, ArenaManager.GetArenaRating(), Quaternion.identity, true);
                }
                else
                {
                    SetPlayData(BattlePlayManager.GetPlayData(TeamType.TEAM_RED), _objectRedChar, ArenaManager.GetMatchEnemyRank(), ArenaManager.GetMatchEnemyRating(), _colorOtherIDTop, _colorOtherIDBottom, _labelRedID);
                    IllustCharRandomSelect(ArenaManager.GetEnemyUsableCharList(), _objectRedChar, ArenaManager.GetMatchEnemyRating(), Quaternion.identity);
                }

                // Sent after both sides are set up, so _ownerNpcPrefeb already holds the owner's
                // pick; Unity's SendMessage reaches components on this GameObject by method name.
                gameObject.SendMessage("SetBattleVoicePlayerType", BattleVoicePlayerType.BVPT_MATHCHING);
                gameObject.SendMessage("AutoStartVoiceBattlePlay", _ownerNpcPrefeb);
                
            }

            // Runs in both observer and normal mode, giving the two sides different depth offsets.
            _objectBlueChar.SendMessage("AddDepth", -100);
            _objectRedChar.SendMessage("AddDepth", -200);
        }
    }

    void OnDisable()
    {
        // When LoadingManager.IsNotChangeLevel() is true, the illustrations are left in place and
        // not returned.
        if (LoadingManager.IsNotChangeLevel() == true)
            return;

        for (int i = 0, iMax = _objectCharIllustList.Count; i < iMax; ++i)
        {
            // Each illustration spawned in Awake is handed back to NpcPrefabsManager with a false
            // flag.
            NpcPrefabsManager.Instance.ReturnNpcPrefab(_objectCharIllustList[i], false);
        }
    }

    //--------------------------------------
    //
    //      Function
    //
    //--------------------------------------

    void SetPlayData(BattlePlayData _battlePlayData, GameObject _objectIcon, int _rank, int _rating, Color _colorTop, Color _colorBottom, UILabel _label)
    {
        // Only the label is written: the gradient colors and the ID from the battle play data.
        _label.gradientTop = _colorTop;
        _label.gradientBottom = _colorBottom;
        _label.text = _battlePlayData.GetID();
    }

    /// <summary>
    /// 일러스트 캐릭터 출력하기
    /// </summary>
    void IllustCharRandomSelect(List<uint> _usableCharIndexList, GameObject _objectCharSprite,
                                int _rating, Quaternion _quaternionRotation, bool _isOwner = false)
    {
        // Inventory entries are skipped when missing, when their index is 0 or when they have no
        // CharBasic; the survivors are copied with level, skill level, slots, costume and three
        // soul item codes, and fixed zeros and false fill the other fields.
        List<SimpleBattleData> _usableCharList = new List<SimpleBattleData>();
        for(int i = 0, iMax = _usableCharIndexList.Count; i < iMax; ++i)
        {
            CharInvenBasic _invenBasic = CharInvenManager.GetCharInvenByIndex(_usableCharIndexList[i]);
            if(_invenBasic == null )
            {
                continue;
            }

            if(_invenBasic.GetIndex() == 0)
            {
                continue;
            }

            if( _invenBasic.GetCharBasic() == null  )
            {
                continue;
            }
            _usableCharList.Add( new SimpleBattleData( _invenBasic.GetCharBasic()._code, _invenBasic.GetLevel(), 
                                                        _invenBasic.GetSkillLevel(), _invenBasic.GetSlot1(), _invenBasic.GetSlot2(),
                                                        0, 0, _invenBasic.GetCostumeCode(), 
                                                        _invenBasic.GetSoulItem1().GetCode(), _invenBasic.GetSoulItem2().GetCode(), _invenBasic.GetSoulItem3().GetCode()
                                                        , false, 0, 0) );
        }
        // The converted list goes through the same selection as the data overload.
        IllustCharRandomSelect(_usableCharList, _objectCharSprite, _rating, _quaternionRotation, _isOwner);
    }

    /// <summary>
    /// 일러스트 캐릭터 출력하기
    /// </summary>
    void IllustCharRandomSelect(List<SimpleBattleData> _simplebattledatalist, GameObject _objectCharSprite,
                                int _rating, Quaternion _quaternionRotation, bool _isOwner = false)
    {
        // npc 프리팹이 연결되어있는 캐릭터 가져와서 확률적으로 출력하기
        List<SimpleBattleData>  _npcEnableUsableCharList = new List<SimpleBattleData>();

        // Keeps only characters whose design for their costume names an NPC prefab that is neither
        // empty nor "none".
        for(int i = 0, iMax = _simplebattledatalist.Count; i < iMax; i++)
        {
            SimpleBattleData _chardata = _simplebattledatalist[i];
            if( _chardata.GetCharBasic() == null)
            {
                continue;
            }
            
            if(!String.IsNullOrEmpty(_simplebattledatalist[i].GetCharBasic().GetCharDesignBasic(_simplebattledatalist[i]._costumeCode)._npcPrefeb))
            {
                if(_simplebattledatalist[i].GetCharBasic().GetCharDesignBasic(_simplebattledatalist[i]._costumeCode)._npcPrefeb != "none")
                {
                    _npcEnableUsableCharList.Add(_simplebattledatalist[i]);
                }
            }
        }

        GameObject _resultCharObject = null;

        if (_npcEnableUsableCharList.Count > 0)
        {
            // The pick depends on the rating rather than a random draw, so the same rating and
            // list always show the same character; for example, rating 1234 with 3 candidates
            // gives 1234 % 3 = 1, the second candidate.
            int _resultIndex = _rating % _npcEnableUsableCharList.Count;

            // The prefab name is looked up from the design that matches the candidate's costume
            // code.
            string _npcPrefeb = _npcEnableUsableCharList[_resultIndex].GetCharBasic().GetCharDesignBasic(_npcEnableUsableCharList[_resultIndex]._costumeCode)._npcPrefeb;

            // 적팀은 npc prefeb R 호출
            if (_npcEnableUsableCharList[_resultIndex].GetCharBasic().GetCharDesignBasic(_npcEnableUsableCharList[_resultIndex]._costumeCode)._npcPrefebR != "none" && _objectRedChar == _objectCharSprite)
            {
                // On the red side, a design with an R variant other than "none" replaces the
                // prefab and forces a 180-degree Y rotation, overriding the identity rotation
                // passed for red.
                _quaternionRotation = Quaternion.Euler(new Vector3(0.0f, 180.0f, 0.0f));
                _npcPrefeb = _npcEnableUsableCharList[_resultIndex].GetCharBasic().GetCharDesignBasic(_npcEnableUsableCharList[_resultIndex]._costumeCode)._npcPrefebR;
            }

            if (_isOwner == true)
            {
                // The owner's name is stored before the suffix change below, so it keeps its
                // original last character.
                _ownerNpcPrefeb = _npcPrefeb;
            }

            // The last character is replaced with _npcPrefebLastNumber; for example, "npc5_3"
            // becomes "npc5_1".
            _npcPrefeb = _npcPrefeb.Remove(_npcPrefeb.Length - 1) + _npcPrefebLastNumber;               // 마지막 인덱스 번호 변경

            // Spawned at local zero under the side's object with the chosen rotation.
            _resultCharObject = NpcPrefabsManager.Instance.GetNpcPrefab(_npcPrefeb, _objectCharSprite.transform, new Vector3(0.0f, 0.0f, 0.0f), _quaternionRotation);
            
        }
        else
        {
            if(_isOwner == true)
            {
                // When no candidate has a prefab, the fallback name is used unchanged for both the
                // owner record and the spawn, with no suffix change.
                _ownerNpcPrefeb = _DefaultIllust;
            }

            // 대체 NPC 출력
            _resultCharObject = NpcPrefabsManager.Instance.GetNpcPrefab(_DefaultIllust, _objectCharSprite.transform, new Vector3(0.0f, 0.0f, 0.0f), _quaternionRotation); 
        }
        
        {
            // Activated and recorded for return in OnDisable.
            _resultCharObject.SetActive(true);

            _objectCharIllustList.Add(_resultCharObject);
        }
    }
}
