/// <summary>
/// Byte-sized, so there can be at most 256 values. ET_END is 21; the ET_EX_ members that follow
/// continue from 22, and inserting before ET_END shifts all of them.
/// ET_DUEL_SWORD is the new-star duel sword (NewStarDuelWindow shows it with the new-star maximum);
/// ET_DUEL_SWORD_POINT is the duel sword of DuelModeWindow.
/// ET_PARTY_ADVERTISE is a chat line's party raid link, which ChannelChatItem reads as ET_MONSTER_HORN.
/// </summary>
public enum ElementType : byte
{
    ET_NONE,
    ET_CHAR,
    ET_EQUIP,
    ET_CASH,
    ET_DUELSWORD,
    ET_RANDOM_BOX,
    ET_RESOURCES,
    ET_GOLD,
    ET_JEWELRY,
    ET_ESCORTSTONE,
    ET_ENERGY,
    ET_MOVEMENT,
    ET_MEDAL,
    ET_HONORPOINT,
    ET_ARENASWORD,
    ET_EXP,
    ET_COSTUME,
    ET_NEWSTAR_DUELSWORD,
    ET_MONSTER_HORN,
    ET_SOUL_ITEM,
    ET_FREE_SCOUT,
    ET_END,
    ET_EX_ARENA_TIER,
    ET_EX_DUEL_TIER,
    ET_EX_DEVIL_CASTLE_SCORE,
    ET_EX_GUILD_EXP,
    ET_EX_GUILD_BATTLE_POINT,
    ET_EX_WORLD_BOSS_POINT,
    ET_EX_NEW_STAR_DUEL_TIER,
    ET_EX_REFUND_MOMENT,
    ET_EX_REFUND_GROWTH_DAILYWIN,
    ET_EX_HOTDEAL_PACKAGE,
    ET_EX_ARENA_INVITE,
    ET_EX_EQUIP_PARSING_INFO,
    ET_EX_ACHIEVEMENT_SCORE,
    ET_MAX = ET_END,
    ET_CURRENCY = ET_GOLD,
    ET_DUEL_SWORD = ET_NEWSTAR_DUELSWORD,
    ET_DUEL_SWORD_POINT = ET_DUELSWORD,
    ET_NEW_STAR_DUEL_SWORD = ET_NEWSTAR_DUELSWORD,
    ET_ARENA_INVITE = ET_EX_ARENA_INVITE,
    ET_PARTY_ADVERTISE = ET_MONSTER_HORN
}
