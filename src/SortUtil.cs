
/// <summary>
/// Builds numeric sort keys for character inventory entries, guild members, equipment, soul items
/// and battle data. Each key is one long made of several criteria, with each criterion multiplied
/// into its own power-of-ten band. A single comparison of two keys therefore orders entries by the
/// highest band first, then the next band down. Criteria that should rank lower values higher are
/// subtracted from the static limit fields before scaling, and many keys end with uint.MaxValue
/// minus the entry index as a tie-break. Most methods write the key back through SetSortTotalScore
/// or SetSortValue; GetCharInventoryValue, GetCharGrowthValue and GetSortScore return it. The
/// growth and skill-transmission scores also read global managers for deck, leader, lock, item and
/// purchase state.
/// </summary>
public static class SortUtil
{
    /// <summary>
    /// The growth and synthesis sorts subtract star from _limitStar and the mapped grow type from
    /// _limitGrowValue, so smaller values give larger keys. _limitGroupCode and _limitCodeValue
    /// invert group codes and character codes in the same way.
    /// </summary>
    static int _limitStar = 10;
    static int _limitGrowValue = 10;
    static int _limitGroupCode = 100;
    static int _limitCodeValue = 100000;


    /// <summary>
    /// _limitSkilValue inverts total skill level. _limitLevelValue inverts character and soul item
    /// level: level 30 gives 1000 - 30 = 970 inside its band.
    /// </summary>
    static int _limitSkilValue = 10;
    static int _limitLevelValue = 1000;

    /// <summary>
    /// Equipment growth-up keys subtract star, basic grade and power grade from this value, so
    /// lower-tier equipment scores higher there.
    /// </summary>
    static int _limitEquipSortValue = 10;

    /// <summary>
    /// Computes a character's key for the chosen sort and stores it on the inventory entry.
    /// Inventory and role sorts go through GetCharInventoryValue, and growth and combination sorts
    /// go through GetCharGrowthValue with _subCharBasic as the reference character. The tutorial
    /// sorts are built inline. Any sort type not listed here stores 0.
    /// </summary>
    static public void CharInvenCreteSortTotalScore(CharInvenBasic _invenBasic, CharSortType _type, CharBasic _subCharBasic = null)
    {
        long sortValue = 0;
        switch(_type)
        {
            case CharSortType.CIST_STAR:
            case CharSortType.CIST_ATTACK:
            case CharSortType.CIST_DEFENCE:
            case CharSortType.CIST_MAGIC:
            case CharSortType.CIST_SUPPORT:
            case CharSortType.CIST_STUFF:
            case CharSortType.CIST_BATTLE_LEVEL:
            case CharSortType.CIST_BATTLE_COST:
            case CharSortType.CIST_INVEN_LEVEL:
            case CharSortType.CIST_INVEN_INDEX:
            case CharSortType.CIST_INVEN_FAVORITE:
                sortValue = GetCharInventoryValue(_invenBasic, _type);
                break;
            case CharSortType.CIST_GROW_LEVELUP:
            case CharSortType.CIST_GROW_EVOLUTION:
            case CharSortType.CIST_GROW_SKILLUP:
            case CharSortType.CIST_GROW_AWAKEN:
            case CharSortType.CIST_COMBINATION_CHAR:
            case CharSortType.CIST_COMBINATION_RESOURCE:
            case CharSortType.CIST_SYNTHESIS:
            case CharSortType.CIST_SKILLUP_TARGET:
            case CharSortType.CIST_SKILLTRANSMISSION:
                sortValue = GetCharGrowthValue(_invenBasic, _type, _subCharBasic);
                break;
            case CharSortType.CIST_TUTORIAL_LEVELUP:
                // Characters below max level get 10^13 so they lead. Star (×10^12), level (×10^10)
                // and the index tie-break follow. Example: not max level, star 5, level 30, index
                // 100 gives 10^13 + 5×10^12 + 3×10^11 + 4,294,967,195 = 15,304,294,967,195.
                if (!_invenBasic.IsMaxLevel())
                   sortValue += 10000000000000;
                sortValue += _invenBasic.GetStar() * 1000000000000;
                sortValue += _invenBasic.GetLevel() * 10000000000;
                // A smaller index yields a larger value: index 0 gives 4,294,967,295. That is
                // under 10^10, so for non-negative indexes the tie-break never reaches the level
                // band above it.
                sortValue += uint.MaxValue - _invenBasic.GetIndex();
                break;
            case CharSortType.CIST_TUTORIAL_SKILLUP:
                // Only the 10^14 bonus depends on IsAbleSkillup. The following line adds total
                // skill level ×10^13 whether or not the check passes.
                if (_invenBasic.IsAbleSkillup()) 
                sortValue += 100000000000000;
                    sortValue += _invenBasic.GetTotalSkillLevel() *10000000000000;
                sortValue += _invenBasic.GetStar() * 1000000000000;
                sortValue += _invenBasic.GetLevel() * 10000000000;
                sortValue += uint.MaxValue - _invenBasic.GetIndex();
                break;
            case CharSortType.CIST_TUTORIAL_RUNE:

                // Characters whose two slots both equal NONE get 3×10^13. Any other slot
                // combination gets 2×10^13. Star, level and index then order the entries within
                // each band.
                if (( ( _invenBasic.GetSlot1() == (int)eResultUpType.NONE ) &&
                      ( _invenBasic.GetSlot2() == (int)eResultUpType.NONE )))
                     sortValue += 30000000000000;
                else if (( ( _invenBasic.GetSlot1() != (int)eResultUpType.NONE ) ||
                         ( _invenBasic.GetSlot2() != (int)eResultUpType.NONE )))
                    sortValue += 20000000000000;
               else
                sortValue += 10000000000000;
                sortValue += _invenBasic.GetStar() * 1000000000000;
                sortValue += _invenBasic.GetLevel() * 10000000000;
                sortValue += uint.MaxValue - _invenBasic.GetIndex();
                break;
            case CharSortType.CIST_TUTORIAL_EVOLUTION:
                // Characters that can evolve get one extra 10^13, which puts them above all others
                // of any star below 10.
                if (_invenBasic.IsAbleEvolution())
                    sortValue += 10000000000000;
                sortValue += _invenBasic.GetStar() * 1000000000000;
                sortValue += _invenBasic.GetLevel() * 10000000000;
                sortValue += uint.MaxValue - _invenBasic.GetIndex();
                break;
            case CharSortType.CIST_TUTORIAL_SOUL_ITEM:
                // Each of the three soul item slots whose full code is 0 adds 10^13. A character
                // with all three slots empty starts at 3×10^13, and one with every slot filled
                // starts at 0.
                SoulItemExtendsData item1 = _invenBasic.GetSoulItem1();
                if (item1.GetFullCode() == 0)
                    sortValue += 10000000000000;


                SoulItemExtendsData item2 = _invenBasic.GetSoulItem2();
                if (item2.GetFullCode() == 0)
                    sortValue += 10000000000000;
                SoulItemExtendsData item3 = _invenBasic.GetSoulItem3();
                if (item3.GetFullCode() == 0)
                    sortValue += 10000000000000;

                sortValue += _invenBasic.GetStar() * 1000000000000;
                sortValue += _invenBasic.GetLevel() * 10000000000;
                sortValue += uint.MaxValue - _invenBasic.GetIndex();
                break;
        }
        // The key is stored here and not returned. Callers read it back from the inventory entry
        // when they compare.
        _invenBasic.SetSortTotalScore(sortValue);
    }

    #region guild
    /// <summary>
    /// Assigns a guild member's key. When _isCheckOwner is set, the local user's own row gets only
    /// the index tie-break. Other rows get a band by position. A position outside the switch leaves
    /// the key at 0.
    /// </summary>
    public static void SetGuildMemberSortValue(GuildMemberBasic _basic, bool _isCheckOwner = false)
    {
        long sortValue = 0;

        // The owner's value is below 10^10 (uint.MaxValue is about 4.29×10^9), so it falls under
        // every position band assigned in the else branch.
        if (_isCheckOwner && _basic.GetIndex() == UserDataManager.UserData.GetUserIndex())
        {
            sortValue = uint.MaxValue - _basic.GetIndex();
        }
        else
        {
            switch (_basic.GetMemberType())
            {
                case GuildMemberPosition.GMP_WAITING:
                case GuildMemberPosition.GMP_MEMBER:
                    // Members and waiting members share the highest band (3×10^10), sub masters
                    // get 2×10^10 and the master 10^10. The index term orders entries inside each
                    // band without crossing into the next.
                    sortValue = 30000000000 + (uint.MaxValue - _basic.GetIndex());
                    break;
                case GuildMemberPosition.GMP_MASTER:
                    sortValue = 10000000000 + (uint.MaxValue - _basic.GetIndex());
                    break;
                case GuildMemberPosition.GMP_SUB_MASTER:
                    sortValue = 20000000000 + (uint.MaxValue - _basic.GetIndex());
                    break;
            }
        }

        _basic.SetSortValue(sortValue);
    }
    /// <summary>
    /// Builds a guild war key. In the battle lobby, the war rating takes the top band at 10^14.
    /// Guild battle points are scaled by 10^10 in every case, with the index tie-break below them.
    /// </summary>
    public static void SetGuildBattleMemberSortValue(GuildMemberBasic _basic, bool _isBattleLobby = false)
    {
        long sortValue = 0;

        if (_isBattleLobby)
        {
            // Starting from long.MinValue places members without deck info far below members that
            // have it. For non-negative rating and points, the positive terms added afterwards
            // cannot close that gap.
            if (!_basic.IsDeckInfo())
            {
                sortValue = long.MinValue;
            }
     
            sortValue += 100000000000000 * _basic.GetGuildwarSortRating();
        }

        // Points at 10^10 leave room for the index term below. Example: 25 points and index 10
        // give 250,000,000,000 + 4,294,967,285 = 254,294,967,285.
        sortValue += 10000000000 * _basic.GetGuildBattlePoint();
        sortValue += uint.MaxValue - _basic.GetIndex();

        _basic.SetSortValue(sortValue);
    }


    /// <summary>
    /// 길드원 순위보상 리스트 중
    /// 길드전 포인트순으로 정렬하는 함수
    /// </summary>
    public static void SetGuildBattleMemberPointRankSortValue(GuildMemberBasic _basic)
    {
        // Uses the same layout as the non-lobby branch of SetGuildBattleMemberSortValue, with
        // points and then index, so both produce equal keys for the same member.
        long sortValue = 0;

        sortValue += 10000000000 * _basic.GetGuildBattlePoint();
        sortValue += uint.MaxValue - _basic.GetIndex();

        _basic.SetSortValue(sortValue);
    }
    #endregion

    #region 
    /// <summary>
    /// Returns the key for the inventory and role sorts without storing it. Sort types not handled
    /// here return 0.
    /// </summary>
    static public long GetCharInventoryValue(CharInvenBasic _invenBasic, CharSortType _type)
    {
        long sortValue = 0;

        switch (_type)
        {
            case CharSortType.CIST_STAR:
                // Star sort layout, from high to low: star ×10^12, mapped grow type ×10^10, level
                // ×10^7, skill ×10^6, full soul items 10^5, role ×10^4, then code. Example: star
                // 5, grow type 2, level 40, skill 3 gives 5×10^12 + 8×10^10 + 4×10^8 + 3×10^6 =
                // 5,080,403,000,000 before the lower terms.
                sortValue += _invenBasic.GetStar() * 1000000000000;
                // SortGrowType maps evolution and awaken to 1. The +6 offset keeps grow types down
                // to -6 non-negative in this band.
                sortValue += (SortGrowType(_invenBasic.GetCharBasic()._growType) + 6) * 10000000000;
                sortValue += _invenBasic.GetLevel() * 10000000;
                sortValue += _invenBasic.GetTotalSkillLevel() * 1000000;
                sortValue += _invenBasic.IsMaxSoulItem() ? 100000 : 0;

                // For a non-negative grow type the role term is 6 - type, so type 1 scores 5×10^4.
                // A negative grow type uses a fixed 10^4, the same weight that type 5 would get.
                if (_invenBasic.GetCharBasic()._growType < 0)
                    sortValue += 10000;
                else
                    sortValue += (5 - _invenBasic.GetCharType() + 1) * 10000;
                
                sortValue += _invenBasic.GetCode();

                break;

            case CharSortType.CIST_ATTACK:
                // In the attack sort, attack roles take 5×10^11, then defense, magic and recovery.
                // This role band sits above star, which here is scaled one power of ten lower than
                // in the star sort.
                switch ((CharType)_invenBasic.GetCharType())
                {
                    case CharType.CT_ATTACK: sortValue += 500000000000; break;
                    case CharType.CT_DEFENSE: sortValue += 400000000000; break;
                    case CharType.CT_MAGIC: sortValue += 300000000000; break;
                    case CharType.CT_RECOVERY:
                        // Recovery characters are split by grow type: negative grow types get the
                        // lowest band (10^11) and the rest get 2×10^11.
                        if(_invenBasic.GetCharBasic()._growType < 0)
                            sortValue += 100000000000;
                        else
                            sortValue += 200000000000;
                    break;
                }

                sortValue += _invenBasic.GetStar() * 10000000000;
                sortValue += (SortGrowType(_invenBasic.GetCharBasic()._growType) + 6) * 100000000;
                sortValue += _invenBasic.GetLevel() * 1000000;
                sortValue += _invenBasic.GetTotalSkillLevel() * 100000;
                sortValue += _invenBasic.IsMaxSoulItem() ? 10000 : 0;
                sortValue += _invenBasic.GetCode();

                break;
            // Same layout as the attack sort, but defense leads and attack comes second.
            case CharSortType.CIST_DEFENCE:
                switch ((CharType)_invenBasic.GetCharType())
                {
                    case CharType.CT_DEFENSE: sortValue += 500000000000; break;
                    case CharType.CT_ATTACK: sortValue += 400000000000; break;
                    case CharType.CT_MAGIC: sortValue += 300000000000; break;
                    case CharType.CT_RECOVERY:
                        if (_invenBasic.GetCharBasic()._growType < 0)
                            sortValue += 100000000000;
                        else
                            sortValue += 200000000000;
                        break;
                }

                sortValue += _invenBasic.GetStar() * 10000000000;
                sortValue += (SortGrowType(_invenBasic.GetCharBasic()._growType) + 6) * 100000000;
                sortValue += _invenBasic.GetLevel() * 1000000;
                sortValue += _invenBasic.GetTotalSkillLevel() * 100000;
                sortValue += _invenBasic.IsMaxSoulItem() ? 10000 : 0;
                sortValue += _invenBasic.GetCode();

                break;
            // Same layout again, with magic first, then attack and defense.
            case CharSortType.CIST_MAGIC:
                switch ((CharType)_invenBasic.GetCharType())
                {
                    case CharType.CT_MAGIC: sortValue += 500000000000; break;
                    case CharType.CT_ATTACK: sortValue += 400000000000; break;
                    case CharType.CT_DEFENSE: sortValue += 300000000000; break;
                    case CharType.CT_RECOVERY:
                        if (_invenBasic.GetCharBasic()._growType < 0)
                            sortValue += 100000000000;
                        else
                            sortValue += 200000000000;
                        break;
                }

                sortValue += _invenBasic.GetStar() * 10000000000;
                sortValue += (SortGrowType(_invenBasic.GetCharBasic()._growType) + 6) * 100000000;
                sortValue += _invenBasic.GetLevel() * 1000000;
                sortValue += _invenBasic.GetTotalSkillLevel() * 100000;
                sortValue += _invenBasic.IsMaxSoulItem() ? 10000 : 0;
                sortValue += _invenBasic.GetCode();

                break;
            // In the support sort, recovery characters with a non-negative grow type lead at
            // 5×10^11. Recovery characters with a negative grow type still drop to the bottom
            // band.
            case CharSortType.CIST_SUPPORT:
                switch ((CharType)_invenBasic.GetCharType())
                {
                    case CharType.CT_RECOVERY:
                        if (_invenBasic.GetCharBasic()._growType < 0)
                            sortValue += 100000000000;
                        else
                            sortValue += 500000000000;
                        break;
                    case CharType.CT_ATTACK: sortValue += 400000000000; break;
                    case CharType.CT_DEFENSE: sortValue += 300000000000; break;
                    case CharType.CT_MAGIC: sortValue += 200000000000; break;
                }

                sortValue += _invenBasic.GetStar() * 10000000000;
                sortValue += (SortGrowType(_invenBasic.GetCharBasic()._growType) + 6) * 100000000;
                sortValue += _invenBasic.GetLevel() * 1000000;
                sortValue += _invenBasic.GetTotalSkillLevel() * 100000;
                sortValue += _invenBasic.IsMaxSoulItem() ? 10000 : 0;
                sortValue += _invenBasic.GetCode();

                break;
            // The stuff sort reverses the recovery split: negative grow types take the top band at
            // 5×10^11, and ordinary recovery characters take the lowest at 10^11.
            case CharSortType.CIST_STUFF:
                switch ((CharType)_invenBasic.GetCharType())
                {
                    case CharType.CT_ATTACK: sortValue += 400000000000; break;
                    case CharType.CT_DEFENSE: sortValue += 300000000000; break;
                    case CharType.CT_MAGIC: sortValue += 200000000000; break;
                    case CharType.CT_RECOVERY:
                        if (_invenBasic.GetCharBasic()._growType < 0)
                            sortValue += 500000000000;
                        else
                            sortValue += 100000000000;
                        break;
                }

                sortValue += _invenBasic.GetStar() * 10000000000;
                sortValue += (SortGrowType(_invenBasic.GetCharBasic()._growType) + 6) * 100000000;
                sortValue += _invenBasic.GetLevel() * 1000000;
                sortValue += _invenBasic.GetTotalSkillLevel() * 100000;
                sortValue += _invenBasic.IsMaxSoulItem() ? 10000 : 0;
                sortValue += _invenBasic.GetCode();

                break;
            case CharSortType.CIST_BATTLE_LEVEL:
            case CharSortType.CIST_INVEN_LEVEL:
                // Level leads at ×10^10 with star just below it at ×10^9, the reverse of the star
                // sort. The tail terms then follow at smaller scales.
                sortValue += _invenBasic.GetLevel() * 10000000000;
                sortValue += _invenBasic.GetStar() * 1000000000;
                sortValue += (SortGrowType(_invenBasic.GetCharBasic()._growType) + 6) * 10000000;
                sortValue += _invenBasic.GetTotalSkillLevel() * 1000000;
                sortValue += _invenBasic.IsMaxSoulItem() ? 100000 : 0;

                if (_invenBasic.GetCharBasic()._growType < 0)
                    sortValue += 10000;
                else
                    sortValue += (5 - _invenBasic.GetCharType() + 1) * 10000;
                
                sortValue += _invenBasic.GetCode();

                break;
            case CharSortType.CIST_INVEN_INDEX:
                // The raw index is used, so a higher index gives a higher key. This is the
                // opposite of the uint.MaxValue - index tie-break used elsewhere.
                sortValue = _invenBasic.GetIndex();

                break;
            case CharSortType.CIST_BATTLE_COST:
                // Character cost takes the top band at ×10^11, followed by star, mapped grow type,
                // level, skill, soul items, role and code.
                sortValue +=
                    _invenBasic.GetCharacterCost() * 100000000000;
                sortValue +=
                    _invenBasic.GetStar() * 10000000000;
                sortValue +=
                    (SortGrowType(_invenBasic.GetCharBasic()._growType) + 6) * 1000000000;
                sortValue +=
                    _invenBasic.GetLevel() * 10000000;
                sortValue +=
                    _invenBasic.GetTotalSkillLevel() * 1000000;
                sortValue +=
                    _invenBasic.IsMaxSoulItem() ? 100000 : 0;

                if (_invenBasic.GetCharBasic()._growType < 0)
                    sortValue +=
                        10000;
                else
                    sortValue +=
                        (5 - _invenBasic.GetCharType() + 1) * 10000;
                
                sortValue +=
                    _invenBasic.GetCode();

                break;
            case CharSortType.CIST_INVEN_FAVORITE:
                // Favorites get 10^13, which lifts them above every non-favorite whose star stays
                // below 10. The rest matches the star sort's layout.
                sortValue +=
                    !_invenBasic.IsFavorite() ? 0 : 10000000000000;
                sortValue +=
                    _invenBasic.GetStar() * 1000000000000;
                sortValue +=
                    (SortGrowType(_invenBasic.GetCharBasic()._growType) + 6) * 10000000000;
                sortValue +=
                    _invenBasic.GetLevel() * 10000000;
                sortValue +=
                    _invenBasic.GetTotalSkillLevel() * 1000000;
                sortValue +=
                    _invenBasic.IsMaxSoulItem() ? 100000 : 0;

                if (_invenBasic.GetCharBasic()._growType < 0)
                    sortValue +=
                        10000;
                else
                    sortValue +=
                        (5 - _invenBasic.GetCharType() + 1) * 10000;
                
                sortValue +=
                    _invenBasic.GetCode();

                break;
        }

        return sortValue;
    }

    /// <summary>
    /// Returns keys for the growth, combination, synthesis and transmission sorts. _charBasic is
    /// the reference character: the branches that compare against it treat null as no match. Sort
    /// types not listed return 0.
    /// </summary>
    static public long GetCharGrowthValue(CharInvenBasic _invenBasic, CharSortType _type, CharBasic _charBasic = null)
    {
        long sortValue = 0;

        switch (_type)
        {
            case CharSortType.CIST_GROW_LEVELUP:
                // Any usable character (see IsUsable) lands in the 4–6×10^16 bands and any
                // unusable one in 1–3×10^16, so usable entries outrank unusable ones. Within each
                // group, stuff grow types rank highest, then the four grow types listed together,
                // then any other grow type.
                if (IsUsable(_invenBasic))
                {
                    switch ((GrowType)_invenBasic.GetCharBasic()._growType)
                    {
                        case GrowType.GT_EVOLUTION:
                        case GrowType.GT_LEVELUP:
                        case GrowType.GT_AWAKEN:

                        case GrowType.GT_AWAKEN_COMPLETE:
                            sortValue += 50000000000000000;
                            break;
                        case GrowType.GT_STUFF: sortValue += 60000000000000000; break;
                        default: sortValue += 40000000000000000; break;
                    }
                }
                else
                {
                    switch ((GrowType)_invenBasic.GetCharBasic()._growType)
                    {
                        case GrowType.GT_EVOLUTION:
                        case GrowType.GT_LEVELUP:
                        case GrowType.GT_AWAKEN:
                        case GrowType.GT_AWAKEN_COMPLETE:
                            sortValue += 20000000000000000;
                            break;
                        case GrowType.GT_STUFF: sortValue += 30000000000000000; break;
                        default: sortValue += 10000000000000000; break;
                    }
                }

                // The inverted terms make lower star, level and skill score higher. Example: star
                // 3 gives (10 - 3) × 10^14 = 7×10^14, and star 6 gives 4×10^14.
                sortValue += (_limitStar - _invenBasic.GetStar()) * 100000000000000;
                // By operator precedence this evaluates as 10 - g + 6 = 16 - g. A grow type mapped
                // to 1 contributes 15×10^12, and one mapped to 4 contributes 12×10^12.
                sortValue += (_limitGrowValue - SortGrowType(_invenBasic.GetCharBasic()._growType) + 6) * 1000000000000;
	            sortValue += (_limitLevelValue - _invenBasic.GetLevel()) * 1000000000;
                sortValue += (_limitSkilValue - _invenBasic.GetTotalSkillLevel()) * 10000000;
                sortValue += _invenBasic.IsMaxSoulItem() ? 1000000 : 0;
                sortValue += _invenBasic.GetCharType() * 100000;
                // Subtracting the code from 100000 ranks lower character codes higher in the final
                // digits.
                sortValue += _limitCodeValue - _invenBasic.GetCode();
                break;

            case CharSortType.CIST_GROW_EVOLUTION:
                // The evolution bonus applies only when a reference character is given and its
                // _star equals this character's star. The bonus is 3×10^15 if usable and 2×10^15
                // if not, and only for the grow types listed in the switch.
                if(_charBasic != null && _invenBasic.GetStar() == _charBasic._star)
                {
                    if (IsUsable(_invenBasic))
                    {
                        switch ((GrowType)_invenBasic.GetCharBasic()._growType)
                        {
                            case GrowType.GT_EVOLUTION:
                            case GrowType.GT_LEVELUP:
                            case GrowType.GT_AWAKEN:
                            case GrowType.GT_AWAKEN_COMPLETE:
                            case GrowType.GT_EVOLUTION_STUFF:
                                sortValue += 3000000000000000; break;
                        }
                    }
                    else
                    {
                        switch ((GrowType)_invenBasic.GetCharBasic()._growType)
                        {
                            case GrowType.GT_EVOLUTION:
                            case GrowType.GT_LEVELUP:
                            case GrowType.GT_AWAKEN:
                            case GrowType.GT_AWAKEN_COMPLETE:
                            case GrowType.GT_EVOLUTION_STUFF:
                                sortValue += 2000000000000000; break;
                        }
                    }
                }
                
                // Star again leads the inverted terms, but here level (×10^11) and skill (×10^9)
                // sit above soul items and grow type. The levelup sort uses a different order.
                sortValue += (_limitStar - _invenBasic.GetStar()) * 100000000000000;
                sortValue += (_limitLevelValue - _invenBasic.GetLevel()) * 100000000000;
	            sortValue += (_limitSkilValue - _invenBasic.GetTotalSkillLevel()) * 1000000000;
                sortValue += _invenBasic.IsMaxSoulItem() ? 100000000 : 0;
                sortValue += (_limitGrowValue - SortGrowType(_invenBasic.GetCharBasic()._growType) + 6) * 1000000;
                sortValue += _invenBasic.GetCharType() * 100000;
                sortValue += _limitCodeValue - _invenBasic.GetCode();

                break;
            case CharSortType.CIST_GROW_SKILLUP:
                // Skill-up candidates are scored against the reference character. A GT_SKILLUP
                // character in the same group gets 4×10^15 if usable and 2×10^15 if not. A
                // level/evolution/awaken character with the same unique code gets 5×10^15 if
                // usable and 3×10^15 if not.
                if (IsUsable(_invenBasic))
                {
                    switch ((GrowType)_invenBasic.GetCharBasic()._growType)
                    {
                        case GrowType.GT_SKILLUP:
                            if (_charBasic != null && _charBasic._groupCode == _invenBasic.GetCharBasic()._groupCode)
                                sortValue += 4000000000000000;
                            break;
                        case GrowType.GT_LEVELUP:
                        case GrowType.GT_EVOLUTION:
                        case GrowType.GT_AWAKEN:
                        case GrowType.GT_AWAKEN_COMPLETE:
                            if(_charBasic != null && _charBasic.GetUniqueCode() == _invenBasic.GetUniqueCode())
                                sortValue += 5000000000000000;
                            break;
                    }
                }
                else
                {
                    switch ((GrowType)_invenBasic.GetCharBasic()._growType)
                    {
                        case GrowType.GT_SKILLUP:
                            if (_charBasic != null && _charBasic._groupCode == _invenBasic.GetCharBasic()._groupCode)
                                sortValue += 2000000000000000;
                            break;
                        case GrowType.GT_LEVELUP:
                        case GrowType.GT_EVOLUTION:
                        case GrowType.GT_AWAKEN:
                        case GrowType.GT_AWAKEN_COMPLETE:
                            if(_charBasic != null && _charBasic.GetUniqueCode() == _invenBasic.GetUniqueCode())
                                sortValue += 3000000000000000;
                            break;

                    }
                }

                sortValue += (_limitStar - _invenBasic.GetStar()) * 100000000000000;
                sortValue += (_limitGrowValue - SortGrowType(_invenBasic.GetCharBasic()._growType) + 6) * 1000000000000;
	            sortValue += (_limitLevelValue - _invenBasic.GetLevel()) * 1000000000;
                sortValue += (_limitSkilValue - _invenBasic.GetTotalSkillLevel()) * 10000000;
                sortValue += _invenBasic.IsMaxSoulItem() ? 1000000 : 0;
                sortValue += _invenBasic.GetCharType() * 100000;
                sortValue += _limitCodeValue - _invenBasic.GetCode();
                break;
            case CharSortType.CIST_SKILLUP_TARGET:
                // Group code ×10^11 clusters characters of one group together, and unique code
                // ×10^7 clusters identical characters inside that group. Skill, soul items, role,
                // star and level then order the members of each cluster.
                sortValue = _invenBasic.GetCharBasic()._groupCode * 100000000000;
                sortValue += _invenBasic.GetUniqueCode() * 10000000;
                sortValue += _invenBasic.GetTotalSkillLevel() * 1000000;
                sortValue += _invenBasic.IsMaxSoulItem() ? 100000 : 0;
                sortValue += _invenBasic.GetCharType() * 10000;
                sortValue += _invenBasic.GetStar() * 1000;
                sortValue += _invenBasic.GetLevel();
                break;
            case CharSortType.CIST_GROW_AWAKEN:
                // Characters that can awaken get 2×10^12 and the rest 10^12. Star, grow type,
                // role, level, skill, soul items and code follow in lower bands.
                if(_invenBasic.IsAbleAwake())
                    sortValue += 2000000000000;
                else
                    sortValue += 1000000000000;
                sortValue += _invenBasic.GetStar() * 100000000000;
                sortValue += (SortGrowType(_invenBasic.GetCharBasic()._growType) + 6) * 1000000000;

                if (_invenBasic.GetCharBasic()._growType < 0)
                    sortValue += 100000000;
                else
                    sortValue += (5 - _invenBasic.GetCharType() + 1) * 100000000;
                
                sortValue += _invenBasic.GetLevel() * 1000000;
                sortValue += _invenBasic.GetTotalSkillLevel() * 100000;
                sortValue += _invenBasic.IsMaxSoulItem() ? 10000 : 0;
                sortValue += _invenBasic.GetCode();

                break;
            case CharSortType.CIST_COMBINATION_CHAR:
            case CharSortType.CIST_COMBINATION_RESOURCE:

                // Only usable characters at max level reach 2×10^9; all others start at 10^9.
                // Lower total skill then ranks higher via (10 - skill) × 10^7.
                if(IsUsable(_invenBasic) && _invenBasic.IsMaxLevel())
                    sortValue = 2000000000;
                else
                    sortValue = 1000000000;

                sortValue += (_limitSkilValue - _invenBasic.GetTotalSkillLevel()) * 10000000;
                sortValue += _invenBasic.IsMaxSoulItem() ? 1000000 : 0;
                sortValue += _invenBasic.GetLevel() * 10000;
                sortValue += _invenBasic.GetCode();

                break;
            case CharSortType.CIST_SYNTHESIS:

                // The synthesis bonuses stack. Having a synthesis entry for the group adds 10^15,
                // while being usable and being at max skill each add 10^14, so both together give
                // 2×10^14. Being a synthesizable character adds 10^13.
                if (CharSynthesisData.GetSynthesisBasicByGroupCode(_invenBasic.GetCharBasic()._groupCode) != null)
                    sortValue += 1000000000000000;

                if (IsUsable(_invenBasic))
                    sortValue += 100000000000000;

                // The max-skill bonus is skipped when the growth info's _skillGrowMaxLevel is 0.
                if (_invenBasic.GetGrowthInfo()._skillGrowMaxLevel != 0 && _invenBasic.IsMaxSkillLevel())
                    sortValue +=100000000000000;

                if (CharCombinationData.IsAbleSynthesisChar(_invenBasic.GetUniqueCode()))
                    sortValue += 10000000000000;

                // Lower group codes rank higher: group 7 gives (100 - 7) × 10^11 = 9.3×10^12.
                sortValue += (_limitGroupCode - _invenBasic.GetCharBasic()._groupCode) * 100000000000;

                sortValue += (5 - _invenBasic.GetCharType() + 1) * 10000000000;

                sortValue += (_limitStar - _invenBasic.GetStar()) * 1000000000;

                sortValue += (_limitSkilValue - _invenBasic.GetTotalSkillLevel()) * 10000000;
                sortValue += _invenBasic.IsMaxSoulItem() ? 1000000 : 0;
                sortValue += _invenBasic.GetLevel() * 10000;
                sortValue += _invenBasic.GetCode();
                break;
            case CharSortType.CIST_SKILLTRANSMISSION:
                // A character scores only when transmission is available for its group and its
                // unique code is accepted by CharSkillTransmissionData. Every other character
                // returns 0.
                if (IsUseAbleCheckSkillTransmission(_invenBasic.GetCharBasic()._groupCode))
                {
                    if (CharSkillTransmissionData.IsUseableCharByUnicode(_invenBasic.GetCharBasic().GetUniqueCode()))
                    {
                        if (_charBasic != null)
                        {
                            // With a reference character, only same-group characters below max
                            // skill level are scored. Skill level leads at ×10^13, and code, star
                            // and level follow.
                            if (_charBasic._groupCode == _invenBasic.GetCharBasic()._groupCode)
                            {
                                if (!_invenBasic.IsMaxSkillLevel())
                                {
                                    sortValue += _invenBasic.GetTotalSkillLevel() * 10000000000000;
                                    sortValue += _invenBasic.IsMaxSoulItem() ? 1000000000000 : 0;
                                    sortValue += (5 - _invenBasic.GetCharType() + 1) * 100000000000;
                                    sortValue += _invenBasic.GetCode() * 100000;
                                    sortValue += _invenBasic.GetStar() * 1000;
                                    sortValue += _invenBasic.GetLevel();
                                }
                            }
                        }
                        else
                        {
                            // Without a reference, characters with a total skill level of 0 return
                            // 0. The others are grouped first by group code ×10^15, with the same
                            // lower terms as the reference case.
                            if (_invenBasic.GetTotalSkillLevel() != 0)
                            {
                                sortValue += 1000000000000000 * _invenBasic.GetCharBasic()._groupCode;
                                sortValue += _invenBasic.GetTotalSkillLevel() * 10000000000000;
                                sortValue += _invenBasic.IsMaxSoulItem() ? 1000000000000 : 0;
                                sortValue += (5 - _invenBasic.GetCharType() + 1) * 100000000000;
                                sortValue += _invenBasic.GetCode() * 100000;
                                sortValue += _invenBasic.GetStar() * 1000;
                                sortValue += _invenBasic.GetLevel();
                            }
                        }
                    }
                }
                break;
        }

        return sortValue;
    }


    /// <summary>
    /// A character counts as usable only when it is unlocked, is not the user's leader, appears in
    /// none of the duel, new-star duel or guild defence decks, and is not placed in a territory.
    /// </summary>
    static bool IsUsable(CharInvenBasic _charInvenBasic)
    {
        if (_charInvenBasic.IsLock()) return false;
        if (_charInvenBasic.GetIndex() == UserDataManager.UserData.GetLeaderChar()) return false;
        // The deck lookups report -1 for an index not found in that deck. Any other result makes
        // the character unusable.
        if(CharDeckManager.GetDuelDeckArrayByInvenIndex(_charInvenBasic.GetIndex()) != -1) return false;
        if(CharDeckManager.GetNewStarDuelDeckArrayByInvenIndex(_charInvenBasic.GetIndex()) != -1) return false;
        if(CharDeckManager.GetGuildDefenceDeckArrayByInvenIndex(_charInvenBasic.GetIndex()) != -1) return false;
        if(_charInvenBasic.IsTerritory()) return false;

        return true;
    }

    /// <summary>
    /// Folds GT_EVOLUTION and GT_AWAKEN into 1 so they share a band. Every other grow type is
    /// returned unchanged, negative values included.
    /// </summary>
    static int SortGrowType(int _type)
    {
        switch ((GrowType)_type)
        {
            case GrowType.GT_EVOLUTION:
            case GrowType.GT_AWAKEN:
                return 1;
        }

        return _type;
    }
    #endregion

    #region
    /// <summary>
    /// Builds an equipment key and stores it on the inventory entry. The default and stat sorts
    /// fall through to the shared option/power/index tail below the switch. The index, growth-up
    /// and target-list sorts store their key and return early, so they skip that tail.
    /// </summary>
    static public void EquipInvenCreteSortTotalScore(EquipInvenBasic _invenBasic,
                                                     EquipSortType _type,
                                                     EquipmentBasic _targeBasic = null)
    {
        long sortValue = 0;
        EquipmentBasic _basiceData = _invenBasic.GetBasic();

        switch (_type)
        {
            case EquipSortType.NONE:
            case EquipSortType.EST_DEFAULT:
                // Default layout: star ×10^17, basic grade ×10^16, then 67 minus the raw equip
                // type at ×10^14, so smaller equip type values rank higher.
                sortValue = _basiceData._mainBasic._star * 100000000000000000;
                sortValue += _basiceData._mainBasic._basicGrade * 10000000000000000;
                sortValue += (67 - _basiceData._mainBasic._equipType) * 100000000000000;
                break;

            case EquipSortType.EST_ATTACK:
            case EquipSortType.EST_HELTH:
            case EquipSortType.EST_DEFFENCE:
            case EquipSortType.EST_CRI_RATE:
            case EquipSortType.EST_CRI_POWER_RATE:
                // Compound equip types are folded to their first stat by ChangeEquipType before
                // the band is chosen. A type it cannot map matches no case and adds 0 to the stat
                // band.
                EquipType ET = ChangeEquipType((EquipType)_basiceData._mainBasic._equipType);  

                switch (_type)
                {
                    case EquipSortType.EST_ATTACK:
                        switch (ET)
                        {
                            // The chosen stat gets 5 * 10^16 and the other stats step down.
                            // Recovery sits lowest at 0.
                            case EquipType.ET_ATTCK:         sortValue += 50000000000000000; break;
                            case EquipType.ET_HEALTH:        sortValue += 40000000000000000; break;
                            case EquipType.ET_DEFENSE:       sortValue += 30000000000000000; break;
                            case EquipType.ET_CRITICAL:      sortValue += 20000000000000000; break;
                            case EquipType.ET_CRITICALEFFECT: sortValue += 10000000000000000; break;
                            case EquipType.ET_RECOVERY:      sortValue += 0; break;
                        }
                        break;
                    case EquipSortType.EST_HELTH:
                        switch (ET)
                        {
                            case EquipType.ET_HEALTH:        sortValue += 50000000000000000; break;
                            case EquipType.ET_ATTCK:         sortValue += 40000000000000000; break;
                            case EquipType.ET_DEFENSE:       sortValue += 30000000000000000; break;
                            case EquipType.ET_CRITICAL:      sortValue += 20000000000000000; break;
                            case EquipType.ET_CRITICALEFFECT: sortValue += 10000000000000000; break;
                            case EquipType.ET_RECOVERY:      sortValue += 0; break;
                        }
                        break;
                    case EquipSortType.EST_DEFFENCE:
                        switch (ET)
                        {
                            case EquipType.ET_DEFENSE:       sortValue += 50000000000000000; break;
                            case EquipType.ET_ATTCK:         sortValue += 40000000000000000; break;
                            case EquipType.ET_HEALTH:        sortValue += 30000000000000000; break;
                            case EquipType.ET_CRITICAL:      sortValue += 20000000000000000; break;
                            case EquipType.ET_CRITICALEFFECT: sortValue += 10000000000000000; break;
                            case EquipType.ET_RECOVERY:      sortValue += 0; break;
                        }
                        break;
                    case EquipSortType.EST_CRI_RATE:
                        switch (ET)
                        {
                            case EquipType.ET_CRITICAL:      sortValue += 50000000000000000; break;
                            case EquipType.ET_ATTCK:         sortValue += 40000000000000000; break;
                            case EquipType.ET_HEALTH:        sortValue += 30000000000000000; break;
                            case EquipType.ET_DEFENSE:       sortValue += 20000000000000000; break;
                            case EquipType.ET_CRITICALEFFECT: sortValue += 10000000000000000; break;
                            case EquipType.ET_RECOVERY:      sortValue += 0; break;
                        }
                        break;
                    case EquipSortType.EST_CRI_POWER_RATE:
                        switch (ET)
                        {
                            case EquipType.ET_CRITICALEFFECT: sortValue += 50000000000000000; break;
                            case EquipType.ET_ATTCK:         sortValue += 40000000000000000; break;
                            case EquipType.ET_HEALTH:        sortValue += 30000000000000000; break;
                            case EquipType.ET_DEFENSE:       sortValue += 20000000000000000; break;
                            case EquipType.ET_CRITICAL:      sortValue += 10000000000000000; break;
                            case EquipType.ET_RECOVERY:      sortValue += 0; break;
                        }
                        break;
                }
                
                // Star and grade sit one and two powers of ten below the stat band, so the chosen
                // stat outranks star.
                sortValue += _basiceData._mainBasic._star * 1000000000000000;
                sortValue += _basiceData._mainBasic._basicGrade * 100000000000000;
                break;
            case EquipSortType.EST_INVEN_INDEX:
                // The index sort uses only the inverted index, so lower indexes come first in a
                // descending comparison.
                sortValue += uint.MaxValue - _invenBasic.GetIndex();
                _invenBasic.SetSortTotalScore(sortValue);
                return;

            case EquipSortType.EST_GROWTHUP_STUFF:

                // With no target equipment the key stays 0 for every entry.
                if (_targeBasic != null)
                {
                    EquipType targerET = ChangeEquipType((EquipType)_basiceData._mainBasic._equipType);

                    // Stuff matches the target when star and basic grade are equal and both items
                    // either have or lack a second main option. A matching item gets 10^9 plus
                    // inverted power grade. A non-matching item is ranked by inverted star, grade
                    // and power grade instead.
                    if (_targeBasic._mainBasic._star == _basiceData._mainBasic._star &&
                        _targeBasic._mainBasic._basicGrade == _basiceData._mainBasic._basicGrade &&
                        (_targeBasic._mainType2 == (int)EquipmentOptionType.EOT_NONE) == (_basiceData._mainType2 == (int)EquipmentOptionType.EOT_NONE))
                    {
                        sortValue += 1000000000;
                        sortValue += (_limitEquipSortValue - _basiceData._subBasic._powerGrade) * 10000;
                    }
                    else
                    {
                        sortValue += (_limitEquipSortValue - _basiceData._mainBasic._star) * 100000000;
                        sortValue += (_limitEquipSortValue - _basiceData._mainBasic._basicGrade) * 1000000;
                        sortValue += (_limitEquipSortValue - _basiceData._subBasic._powerGrade) * 10000;
                    }
                    
                    // The folded equip type adds (67 - type) × 100, so a smaller folded type value
                    // ranks higher within the same tier.
                    sortValue += (67 - (int)targerET) * 100;

                    // A main option in the rate/support set adds 10. A qualifying second main
                    // option adds 1 more, so both together add 11.
                    switch ((EquipmentOptionType)_basiceData._mainType)
                    {
                        case EquipmentOptionType.EOT_SURPPORT:
                        case EquipmentOptionType.EOT_ATTACK_RATE:
                        case EquipmentOptionType.EOT_HEALTH_RATE:
                        case EquipmentOptionType.EOT_CRITICAL_RATE:
                        case EquipmentOptionType.EOT_CRITICALEFFECT_RATE:
                        case EquipmentOptionType.EOT_DAMAGE_REDUCE:
                        case EquipmentOptionType.EOT_DODGE_RATE:
                            sortValue += 10;
                            break;
                    }

                    if (_basiceData._mainType2 != (int)EquipmentOptionType.EOT_NONE)
                    {
                        switch ((EquipmentOptionType)_basiceData._mainType2)
                        {
                            case EquipmentOptionType.EOT_SURPPORT:
                            case EquipmentOptionType.EOT_ATTACK_RATE:
                            case EquipmentOptionType.EOT_HEALTH_RATE:
                            case EquipmentOptionType.EOT_CRITICAL_RATE:
                            case EquipmentOptionType.EOT_CRITICALEFFECT_RATE:
                            case EquipmentOptionType.EOT_DAMAGE_REDUCE:
                            case EquipmentOptionType.EOT_DODGE_RATE:
                                sortValue++;
                                break;
                        }
                    }
                }
                _invenBasic.SetSortTotalScore(sortValue);
                return;

            case EquipSortType.EST_TARGET_SELECT_LIST:

                // Only items at or above the rune-parsing star, with a rune growth-up code set and
                // whose power grade is not a next-grade step, receive a key. Every other item
                // stores 0.
                if (_invenBasic.GetStar() >= EquipmentInfoData.GetRuneParsingAbleStar() &&
                    _invenBasic.GetBasic()._mainBasic._runeGrowthupCode != (int)eResultEquipSetCode.NONE &&
                    !EquipmentInfoData.IsNextEquipGrade(_invenBasic.GetBasic()._subBasic._powerGrade))
                {
                    EquipType targerET = ChangeEquipType((EquipType)_basiceData._mainBasic._equipType);

                    sortValue += _basiceData._mainBasic._star * 100000000;
                    sortValue += _basiceData._mainBasic._basicGrade * 1000000;
                    sortValue += (67 - (int)targerET) * 100;

                    switch ((EquipmentOptionType)_basiceData._mainType)
                    {
                        case EquipmentOptionType.EOT_SURPPORT:
                        case EquipmentOptionType.EOT_ATTACK_RATE:
                        case EquipmentOptionType.EOT_HEALTH_RATE:
                        case EquipmentOptionType.EOT_CRITICAL_RATE:
                        case EquipmentOptionType.EOT_CRITICALEFFECT_RATE:
                        case EquipmentOptionType.EOT_DAMAGE_REDUCE:
                        case EquipmentOptionType.EOT_DODGE_RATE:
                            sortValue += 10;
                            break;
                    }

                    if (_basiceData._mainType2 != (int)EquipmentOptionType.EOT_NONE)
                    {
                        switch ((EquipmentOptionType)_basiceData._mainType2)
                        {
                            case EquipmentOptionType.EOT_SURPPORT:
                            case EquipmentOptionType.EOT_ATTACK_RATE:
                            case EquipmentOptionType.EOT_HEALTH_RATE:
                            case EquipmentOptionType.EOT_CRITICAL_RATE:
                            case EquipmentOptionType.EOT_CRITICALEFFECT_RATE:
                            case EquipmentOptionType.EOT_DAMAGE_REDUCE:
                            case EquipmentOptionType.EOT_DODGE_RATE:
                                sortValue++;
                                break;
                        }
                    }
                }

                _invenBasic.SetSortTotalScore(sortValue);
                return;
        }

        // The shared tail ranks lower main option type values higher: type 2 gives (10 - 2) ×
        // 10^13 = 8×10^13.
        sortValue += (10 - _basiceData._mainBasic._mainOptionType) * 10000000000000;
        sortValue += (10 - _basiceData._mainBasic._mainOptionType2) * 1000000000000;

        // The sub option term is added only when a first sub option exists.
        if (_basiceData._mainBasic._subOption1Type != (int)EquipmentOptionType.EOT_NONE)
            sortValue += (10 - _basiceData._mainBasic._subOption1Type) * 100000000000 ;
        
        // A fixed 10^11 is added to every entry that reaches this tail, followed by power grade
        // ×10^10 and the index tie-break.
        sortValue += 100000000000;
        sortValue += _basiceData._subBasic._powerGrade * 10000000000;
        sortValue += uint.MaxValue - _invenBasic.GetIndex();
        _invenBasic.SetSortTotalScore(sortValue);
    }


    /// <summary>
    /// Maps each single or compound equip type to its first stat, so for example every attack-led
    /// type becomes ET_ATTCK.
    /// </summary>
    static EquipType ChangeEquipType(EquipType _changeType)
    {
        switch (_changeType)
        {
            case EquipType.ET_ATTCK:
            case EquipType.ET_ATTCK_ATTCK:
            case EquipType.ET_ATTCK_HEALTH:
            case EquipType.ET_ATTCK_DEFENSE:
            case EquipType.ET_ATTCK_RECOVERY:
            case EquipType.ET_ATTCK_CRITICAL:
            case EquipType.ET_ATTCK_CRITICALEFFECT:
                return EquipType.ET_ATTCK;

            case EquipType.ET_HEALTH:
            case EquipType.ET_HEALTH_ATTCK:
            case EquipType.ET_HEALTH_HEALTH:
            case EquipType.ET_HEALTH_DEFENSE:
            case EquipType.ET_HEALTH_RECOVERY:
            case EquipType.ET_HEALTH_CRITICAL:
            case EquipType.ET_HEALTH_CRITICALEFFECT:           
                return EquipType.ET_HEALTH;

            case EquipType.ET_DEFENSE:
            case EquipType.ET_DEFENSE_ATTCK:
            case EquipType.ET_DEFENSE_HEALTH:
            case EquipType.ET_DEFENSE_DEFENSE:
            case EquipType.ET_DEFENSE_RECOVERY:
            case EquipType.ET_DEFENSE_CRITICAL:
            case EquipType.ET_DEFENSE_CRITICALEFFECT:
                return EquipType.ET_DEFENSE;

            case EquipType.ET_CRITICAL:
            case EquipType.ET_CRITICAL_ATTCK:
            case EquipType.ET_CRITICAL_HEALTH:
            case EquipType.ET_CRITICAL_DEFENSE:
            case EquipType.ET_CRITICAL_RECOVERY:
            case EquipType.ET_CRITICAL_CRITICAL:
            case EquipType.ET_CRITICAL_CRITICALEFFECT:
                return EquipType.ET_CRITICAL;

            case EquipType.ET_CRITICALEFFECT:
            case EquipType.ET_CRITICALEFFECT_ATTCK:
            case EquipType.ET_CRITICALEFFECT_HEALTH:
            case EquipType.ET_CRITICALEFFECT_DEFENSE:
            case EquipType.ET_CRITICALEFFECT_RECOVERY:
            case EquipType.ET_CRITICALEFFECT_CRITICAL:
            case EquipType.ET_CRITICALEFFECT_CRITICALEFFECT:
                return EquipType.ET_CRITICALEFFECT;

            case EquipType.ET_RECOVERY:
            case EquipType.ET_RECOVERY_ATTCK:
            case EquipType.ET_RECOVERY_HEALTH:
            case EquipType.ET_RECOVERY_DEFENSE:
            case EquipType.ET_RECOVERY_RECOVERY:
            case EquipType.ET_RECOVERY_CRITICAL:
            case EquipType.ET_RECOVERY_CRITICALEFFECT:
                return EquipType.ET_RECOVERY;
        }

        // An unrecognized type is logged and returned unchanged. The stat sorts then find no
        // matching case for it.
        GameUtil.Log("ChangeEquipType : ChangeFailEquipType : " + _changeType.ToString());

        return _changeType;
    }
    #endregion

    #region
    /// <summary>
    /// Builds a soul item key and stores it on the inventory entry. _charUniqueCode (0 means none)
    /// boosts items tied to that character in the star, index, level and slot sorts. _basic is the
    /// reference item used only by the level-up sort, and _targetCharUniqueCode is used only by the
    /// level-up target sort.
    /// </summary>
    static public void SoulItmeInvenCreteSortTotalScore(SoulItemInvenBasic _invenBasic,
                                                     SoulItemSortType _type,
                                                     SoulItemBasic _basic,
                                                     int _charUniqueCode,
                                                     uint _targetCharUniqueCode)
    {

        long sortValue = 0;
        SoulItemBasic _basiceData = _invenBasic.GetBasic();

        switch (_type)
        {
            case SoulItemSortType.NONE:
            case SoulItemSortType.SIST_STAR:
                // An item whose character unique code matches gets 10^11, which lifts it above the
                // group, level, slot and code terms of all other items.
                if(_charUniqueCode != 0)
                {
                    if (_invenBasic.GetBasic()._charUniqueCode == _charUniqueCode)
                        sortValue += 100000000000;
                }
                sortValue += _basiceData.GetCharGroupCode() * 100000000;
                sortValue += _invenBasic.GetLevel()*100000;
                // Lower slot numbers rank higher: slot 1 gives (4 - 1) × 10^4 = 3×10^4.
                sortValue += (4 - _basiceData._slot) * 10000;
                sortValue += _basiceData._code;
                break;
            case SoulItemSortType.SIST_INVEN_INDEX:
                if(_charUniqueCode != 0)
                {
                    if (_invenBasic.GetBasic()._charUniqueCode == _charUniqueCode)
                        sortValue += 100000000000;
                }
                sortValue += _invenBasic.GetIndex();
                break;
            case SoulItemSortType.SIST_LEVEL:

                if(_charUniqueCode != 0)
                {
                    if (_invenBasic.GetBasic()._charUniqueCode == _charUniqueCode)
                        sortValue += 100000000000;
                }
                // Level leads at ×10^7 and group code follows at ×10^5. The star sort uses the
                // opposite order.
                sortValue += _invenBasic.GetLevel() * 10000000;
                sortValue += _basiceData.GetCharGroupCode() * 100000;
                sortValue += (4 - _basiceData._slot) * 10000;
                sortValue += _basiceData._code;
                break;
            case SoulItemSortType.SIST_SLOT1:
                
                if(_charUniqueCode != 0)
                {
                   if(_invenBasic.GetBasic()._charUniqueCode == _charUniqueCode)
                        sortValue += 10000000000;
                }
                
                // The chosen slot gets 5×10^10, the next 3×10^10 and the last 10^10. The
                // character-match bonus of 10^10 is added on top of whichever slot band applies.
                switch((SoulItemSlotState)_basiceData._slot)
                {
                    case SoulItemSlotState.SISS_SLOT1:
                        sortValue += 50000000000;
                        break;
                    case SoulItemSlotState.SISS_SLOT2:
                        sortValue += 30000000000;
                        break;
                    case SoulItemSlotState.SISS_SLOT3:
                        sortValue += 10000000000;
                        break;
                }
                sortValue += _basiceData.GetCharGroupCode() * 10000000;
                sortValue += _invenBasic.GetLevel() * 10000;
                sortValue += _basiceData._code;
              break;
            case SoulItemSortType.SIST_SLOT2:

                if(_charUniqueCode != 0)
                {
                   if(_invenBasic.GetBasic()._charUniqueCode == _charUniqueCode)
                        sortValue += 10000000000;
                }
              
                switch((SoulItemSlotState)_basiceData._slot)
                {
                    case SoulItemSlotState.SISS_SLOT1:
                        sortValue += 30000000000;
                        break;
                    case SoulItemSlotState.SISS_SLOT2:
                        sortValue += 50000000000;
                        break;
                    case SoulItemSlotState.SISS_SLOT3:
                        sortValue += 10000000000;
                        break;
                }
                sortValue += _basiceData.GetCharGroupCode() * 10000000;
                sortValue += _invenBasic.GetLevel() * 10000;
                sortValue += _basiceData._code;
                break;
            case SoulItemSortType.SIST_SLOT3:
            
                if(_charUniqueCode != 0)
                {
                   if(_invenBasic.GetBasic()._charUniqueCode == _charUniqueCode)
                        sortValue += 10000000000;
                }

                switch ((SoulItemSlotState)_basiceData._slot)
                {
                    case SoulItemSlotState.SISS_SLOT1:
                        sortValue += 30000000000;
                        break;
                    case SoulItemSlotState.SISS_SLOT2:
                        sortValue += 10000000000;
                        break;
                    case SoulItemSlotState.SISS_SLOT3:
                        sortValue += 50000000000;
                        break;
                }
                sortValue += _basiceData.GetCharGroupCode() * 10000000;
                sortValue += _invenBasic.GetLevel() * 10000;
                sortValue += _basiceData._code;
             break;
            case SoulItemSortType.SIST_LEVELUP:
            {
                // Unlocked items get 10^17, so they rank above locked ones. The bonuses below
                // apply only when a reference item is given.
                if(!_invenBasic.IsLock())
                {
                    sortValue += 100000000000000000;
                }

                if(_basic != null)
                {
                    if(_basic._charUniqueCode == _basiceData._charUniqueCode)
                    {
                        sortValue += 10000000000000000;
                    }

                    // Each enabled auto-select option adds its own band: OP4 rewards the same code
                    // as the reference, and OP1, OP2 and OP3 reward group codes 3, 4 and 5
                    // respectively. Several options can add at once.
                    if(SoulItemInfoData.GetAutoSelectInfoData().IsOption(SoulItemStuffAutoSelectOptionType.SSASOT_OP4))
                    {
                        if(_basic._code == _basiceData._code)
                            sortValue += 1000000000000000;
                    }

                    if(SoulItemInfoData.GetAutoSelectInfoData().IsOption(SoulItemStuffAutoSelectOptionType.SSASOT_OP1))
                    {
                        if(_basiceData.GetCharGroupCode() == 3)
                            sortValue += 100000000000000;
                    }

                    if(SoulItemInfoData.GetAutoSelectInfoData().IsOption(SoulItemStuffAutoSelectOptionType.SSASOT_OP2))
                    {
                        if(_basiceData.GetCharGroupCode() == 4)
                            sortValue += 10000000000000;
                    }

                    if(SoulItemInfoData.GetAutoSelectInfoData().IsOption(SoulItemStuffAutoSelectOptionType.SSASOT_OP3))
                    {
                        if(_basiceData.GetCharGroupCode() == 5)
                            sortValue += 1000000000000;
                    }
                }

                // The tail favours lower group codes and lower levels: level 20 gives (1000 - 20)
                // × 10^5 = 9.8×10^7.
                sortValue += (_limitGroupCode - _basiceData.GetCharGroupCode()) * 1000000000;
                sortValue += (_limitLevelValue - _invenBasic.GetLevel()) * 100000;
                sortValue += (4 - _basiceData._slot) * 10000;
                sortValue += _basiceData._code;
            }
            break;

            case SoulItemSortType.SIST_LEVELUP_TARGET:

                // An item used by the target character gets 10^12. An item used by another
                // character gets 10^11 plus that character's index, so those items cluster by
                // owner. Unused items (index 0) get neither.
                if(_invenBasic.GetUsingCharIndex() != 0)
                {
                    if(_invenBasic.GetUsingCharIndex() == _targetCharUniqueCode)
                    {
                        sortValue += 1000000000000;
                    }
                    else
                    {
                        sortValue += 100000000000 + _invenBasic.GetUsingCharIndex();
                    }
                }

                sortValue += _basiceData.GetCharGroupCode() * 100000000;
                sortValue += _invenBasic.GetLevel() * 100000;
                sortValue += (4 - _basiceData._slot) * 10000;
                sortValue += _basiceData._code;

                break;

        }

        // Every branch falls through to this store; a sort type not listed stores 0.
        _invenBasic.SetSortTotalScore(sortValue);
    }
    #endregion

    /// <summary>
    /// Returns true when the group has transmission data and either the user holds a matching key
    /// item or purchases have not reached the goods limit. It returns false when no transmission
    /// data exists for the group.
    /// </summary>
    public static bool IsUseAbleCheckSkillTransmission(int _groupCode )
    {
        CharSkillTransmissionBasic skillTransmissionBasic = CharSkillTransmissionData.GetCharSkillTransmissionBasic(_groupCode);
        if(skillTransmissionBasic == null)
        {
            return false;
        }

        // The key resource is the RT_KEY resource whose _magicValue1 equals the group code. If
        // there are several, Find returns the first.
        ResourcesBasic selectSkillTransmissionResourceBasic = ResourcesData.GetResourceBasicListByResourcesType((int)ResourcesTable.RT_KEY).Find(r => r._magicValue1 == _groupCode);
        ItemInvenBasic selectItem;
        //단일 열쇠 보유 여부 체크
        if(selectSkillTransmissionResourceBasic != null)
        {
            selectItem = ItemInvenManager.GetItemInvenByCode(selectSkillTransmissionResourceBasic._code, 1);
            if(selectItem != null)
            {
                return true;
            }
        }

        //구입갯수 체크 
        int getGoodsLimit = skillTransmissionBasic._goodsLimitCount;
        int buyCount = ShopBuyLimitManager.GetLimitCount(skillTransmissionBasic._goodsLimitCountField);
        // Buying is still possible only while the recorded count is strictly below
        // _goodsLimitCount. At a limit of 3 with 3 bought, this returns false.
        if(getGoodsLimit > buyCount)
        {
            return true;
        }

        return false;
    }

    #region
    /// <summary>
    /// Scores battle data with the same weights as the star and attack sorts in
    /// GetCharInventoryValue, so equal stats produce equal keys. Level, code and role are read from
    /// the data and its CharBasic. Every other sort type returns 0.
    /// </summary>
    public static long GetSortScore(SimpleBattleData _data, CharSortType _type)
    {
        long sortValue = 0;

        switch (_type)
        {
            case CharSortType.CIST_STAR: 
            {
                // The casts to long keep each product in 64-bit arithmetic.
                sortValue += (long)_data.GetCharBasic()._star * 1000000000000;
                sortValue += (SortGrowType(_data.GetCharBasic()._growType) + 6) * 10000000000;
                sortValue += (long)_data._level * 10000000;
                sortValue += (long)_data.GetTotalSkillLevel() * 1000000;
                sortValue += _data.IsMaxSoulItem() ? 100000 : 0;

                if (_data.GetCharBasic()._growType < 0)
                    sortValue += 10000;
                else
                    sortValue += (5 - _data.GetCharBasic()._type + 1) * 10000;

                sortValue += _data._code;
            }
            break;

            case CharSortType.CIST_ATTACK: 
            {
                // The role bands match the attack sort for inventory characters, including the
                // split of recovery characters by grow type.
                switch ((CharType)_data.GetCharBasic()._type)
                {
                    case CharType.CT_ATTACK: sortValue += 500000000000; break;
                    case CharType.CT_DEFENSE: sortValue += 400000000000; break;
                    case CharType.CT_MAGIC: sortValue += 300000000000; break;
                    case CharType.CT_RECOVERY:
                        if (_data.GetCharBasic()._growType < 0)
                            sortValue += 100000000000;
                        else
                            sortValue += 200000000000;
                        break;
                }

                sortValue += (long)_data.GetCharBasic()._star * 10000000000;
                sortValue += (SortGrowType(_data.GetCharBasic()._growType) + 6) * 100000000;
                sortValue += (long)_data._level * 1000000;
                sortValue += (long)_data.GetTotalSkillLevel() * 100000;
                sortValue += _data.IsMaxSoulItem() ? 10000 : 0;
                sortValue += _data._code;
            }
            break;
        }

        return sortValue;
    }
    #endregion
}
