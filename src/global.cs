/*
 * Declares shared enumerations for the guild, guild war, hot-deal shop, issue marks, inventory,
 * lobby, login, mail, mission and newbie flows; none holds state or methods. Most request-result
 * enums start at 1 and give 0 no name. Several enums give a second name to an existing value, so
 * the two names compare equal, and C# rejects a switch that lists both as separate cases.
 */
using System;

/// <summary>
/// Values are explicit 1 to 4; GUILD_WAR_STATE_MATCH is 2 here but 3 in GuildLeaveResult, so a code
/// from one enum cannot be read as the other.
/// </summary>
enum GuildExpelledResult { NONE_GUILD_PERMISSIONS = 1, GUILD_WAR_STATE_MATCH = 2, GUILD_WAR_STATE_CLOSE = 3, NONE_GUILD_MEMBER = 4 };

public enum GuildFiledCastleType { GFCT_ATTACK, GFCT_DEFENSIVE };

enum GuildInfoChangeResult { NONE_GUILD_PERMISSIONS = 1, };

enum GuildInfoRequestResult { NONE_GUILD_INDEX = 1 }

/// <summary>
/// Only the first value is set, so the rest count up from it: NONE_GUILD_MEMBER is 2,
/// GUILD_WAR_STATE_MATCH 3 and GUILD_WAR_STATE_CLOSE 4.
/// </summary>
enum GuildLeaveResult { NONE_GUILD_PERMISSIONS = 1, NONE_GUILD_MEMBER, GUILD_WAR_STATE_MATCH, GUILD_WAR_STATE_CLOSE }

public enum GuildLineSpriteName { guild_line_gold, guild_line_silver, guild_line_bronze }

/// <summary>
/// Bit values with no [Flags] attribute: 1 and 2 combine by OR into 3, which has its own name, so
/// test a single reservation with a bitwise AND rather than ==.
/// </summary>
public enum GuildMemberHouseState { NONE = 0, RESERVATION_EXPELLED = 1, RESERVATION_LEAVE = 1<<1, RESERVATION_EXPELLED_AND_LEAVE = RESERVATION_EXPELLED | RESERVATION_LEAVE }

enum GuildMemberListRequestResult { NONE_GUILD_INDEX = 1 };

/// <summary>
/// GMP_WAITING is -1, GMP_MEMBER 0, GMP_MASTER 1 and GMP_SUB_MASTER 2, so a check such as position
/// &gt;= GMP_MASTER also passes sub-masters.
/// </summary>
public enum GuildMemberPosition { GMP_WAITING = -1, GMP_MEMBER, GMP_MASTER, GMP_SUB_MASTER }

enum GuildPositionChangeResult { NONE_GUILD_PERMISSIONS = 1, NONE_GUILD_MEMBER = 2, NONT_CANT_CHANGE = 3 }

/// <summary>
/// MAX is 2, the count of real open types, which makes it usable as an array length or loop bound.
/// </summary>
public enum GuildPostsWindowOpenType { GRWOT_GUILD, GRWOT_GUILD_WAR, MAX }
/// <summary>
/// GPWT_BEFORE is 0, GPWT_LATEST 1 and GPWT_AFTER 2; a board's key packs the tab with the post
/// index as index * 4 + tab.
/// </summary>
public enum GuildPostsWindowTabType { GPWT_BEFORE, GPWT_LATEST = 1, GPWT_AFTER = 2 }

enum GuildRegisterRequestAgreeResult { CANCEL_REGISTER = 1, MEMBER_COUNT_OVER = 2, ALREADY_GUILD_MEMBER = 3 }

/// <summary>
/// The two flags are 1 and 2, so both together would be 3, a value with no name.
/// </summary>
public enum GuildRegisterRequestCancelFlag { GRCF_GUILD = 1, GRCR_OWNER = 2 };

/// <summary>
/// Unlike most result enums here, 1 means success; the others follow implicitly, ending at
/// NOT_GUILD = 7.
/// </summary>
enum GuildRegisterRequestResult { REGISTER_OK = 1, ALREADY_GUILD_MEMBER, ALREADY_GUILD_REQUEST, REGISTER_USER_COUNT_OVER, REGISTER_GUILD_COUNT_OVER, MEMBER_COUNT_OVER, NOT_GUILD }

public enum GuildRegisterRequestType { FREE, AGREE, INVITATION }

enum GuildTabButtonType { GTBT_TAB1, GTBT_TAB2, GTBT_TAB3, GTBT_TAB4, GTBT_TAB5 }

enum GuildTodayAttendanceResult { NONE_GUILD_MEMBER = 1, ALREADY_TODAY_ATTENDANCE = 2 }

enum GuildTodayRewardResult { NONE_GUILD_MEMBER = 1, ALREADY_TODAY_REWARD = 2 };

enum GuildTypeChangeResult { NONE_GUILD_PERMISSIONS = 1, };

enum GuildUnmakeMasterResult { GUMR_ALREADY_CHANGE = 1, GUMR_REMAIN_TIME = 2 }

/// <summary>
/// GWST_CLOSE is 0, so an unset field reads as closed.
/// </summary>
public enum GuildWarGlobalStateType { GWST_CLOSE, GWST_OPEN };

/// <summary>
/// NONE is 0, then GWMT_SERCHING 1, GWMT_MATCH 2 and GWMT_PREPARE 3.
/// </summary>
public enum GuildWarMatchType { NONE, GWMT_SERCHING, GWMT_MATCH, GWMT_PREPARE }

public enum GuildwarBattleEndRequestResult { GBER_XIGNCODE_ERROR = 1, GBER_ALREADY = 2 }

enum GuildwarBattleHistoryInitesult { NONE = 0, INIT = 1 }

enum GuildwarBattleHistoryMoreResult { NONE = 0, MORE_LOG = 1 }

enum GuildwarBattleHistoryRequestResult { GBHRR_NOT_FIND_GUILDINFO = 1 }

/// <summary>
/// Counts from 1: user info 1, redis 2, attack count 3, already won 4, global close 5, point zero
/// 6, total attack count zero 7.
/// </summary>
enum GuildwarBattleJoinRequestResult { GBJRR_NOT_FIND_USERINFO = 1, GBJRR_NOT_FIND_REDIS, GBJRR_ENOUGH_ATTACK_COUNT, GBJRR_ALREADY_ATTACK_WIN, GBJRR_GUILD_GLOBAL_CLOSE, GBJRR_REMAIN_POINT_ZERO, GBJRR_REMAIN_TOTAL_ATTACK_COUNT_ZERO };

/// <summary>
/// WIN 1, LOSE 2, DROW 3, then MATCH_FAIL_MODE1 to MODE5 run 4 to 8; 9 and 10 have no name and
/// NO_ENTRY_WIN restarts at 11 (LOSE 12, DROW 13). GBRS_INVALID is the same value as NONE, 0.
/// </summary>
public enum GuildwarBattleResultState { NONE = 0, GBRS_WIN = 1, GBRS_LOSE, GBRS_DROW, GBRS_MATCH_FAIL_MODE1, GBRS_MATCH_FAIL_MODE2, GBRS_MATCH_FAIL_MODE3, GBRS_MATCH_FAIL_MODE4, GBRS_MATCH_FAIL_MODE5, GBRS_NO_ENTRY_WIN = 11, GBRS_NO_ENTRY_LOSE, GBRS_NO_ENTRY_DROW, GBRS_INVALID = NONE }

/// <summary>
/// Shares GuildwarBattleJoinRequestResult's codes 4 to 7, but here 1 is the attack-count case and 2
/// the user-info case, the reverse order of the join enum.
/// </summary>
public enum GuildwarBattleStartRequestResult { GBSRR_NOT_ENOUGH_ATTACK_COUNT = 1, GBSRR_NOT_FIND_USERINFO, GBSRR_NOT_SERCHING_ENEMYDECK, GBSRR_ALREADY_ATTACK_WIN, GBSRR_GUILD_GLOBAL_CLOSE, GBSRR_REMAIN_POINT_ZERO, GBSRR_REMAIN_TOTAL_ATTACK_COUNT_ZERO };

public enum GuildwarCreateObjectRequestResult { GCORR_NONE_GUILD = 1, GCORR_NOTMATCH_OBJECT_MEMBER_COUNT = 2, GCORR_ALREADY_OBJECT = 3, GCORR_GUILD_WAR_CLOSE = 4 };

public enum GuildwarDailyRewardRequestResult { ALREADY_REWARD = 1, GDRRR_NOT_FIND_USERINFO }

enum GuildwarDateInfoRequestResult { GDIRR_NOT_FIND_GUILD_INFO = 1, GDIRR_NOT_FIND_SEASON_INFO }

enum GuildwarDeckListRequestResult { GDLRR_FAIL = 1 };

enum GuildwarJoinApplyRequestResult { GJARR_NONE_GUILD_INDEX = 1, GJARR_NOT_MATCH_MEMBERCOUNT = 2, GJARR_NONE_PERMISSION = 3,GJARR_ALREADY_JOIN = 4, GJARR_SELECTMEMBERS_NOT_GUILD_MEMBER = 5, GJARR_JOIN_FAIL_CLOSE = 6, GJARR_JOIN_FAIL_LASTDAY = 7, GJARR_NOT_GUILD_MEMBER = 8 };

enum GuildwarJoinCancelRequestResult { GJCRR_NONE_GUILD_INDEX = 1, GJCRR_ALREDY_MATCH = 2, GJCRR_GUILD_WAR_STATE_CLOSE = 3 };

enum GuildwarLobbyInfoRequestResult { GLIRR_NONE_GUILD_INDEX = 1 };

/// <summary>
/// GMCRR_NONE is 3, not 0, because it follows GMCRR_SERCHING = 1 and GMCRR_FAIL_MATCHING = 2.
/// </summary>
enum GuildwarMatchingCheckRequestResult { GMCRR_SERCHING = 1, GMCRR_FAIL_MATCHING, GMCRR_NONE }

public enum GuildwarObjectExceptionMsgType { GOEMT_NONE_GUILDMEMBER, GOEMT_NOT_FIND_GUILDINFO, GOEMT_NOT_MATCH_GUILDMEMBER }

/// <summary>
/// Grades are 1 to 3, so default(GuildwarObjectGradeType) is 0 and matches no grade.
/// </summary>
public enum GuildwarObjectGradeType { GOGT_GRADE1 = 1, GOGT_GRADE2, GOGT_GRADE3 }

public enum GuildwarObjectRequestResult { GORR_NONE_OBJECT = 1, GORR_NONE_GUILD = 2 };

public enum GuildwarPrevResultRequestResult { GPRRR_NONE = 1 }

public enum GuildwarSeasonRewardRequestResult { ALREADY_REWARD = 1, ENOUGH_JOIN_COUNT = 2, NOT_FIND_USERINFO = 3, NOT_FIND_GUILDINFO = 4 };

/// <summary>
/// MAX is 2, one past GCT_ENEMY.
/// </summary>
public enum GuildwarsCastleType { GCT_OWNER, GCT_ENEMY, MAX };

/// <summary>
/// Buy failures run 1 to 4; HotdealPackageShopBuyRequestResult below uses the same numbers in the
/// same order.
/// </summary>
enum HotDealShopBuyRequestResult { HDSBR_BE_NOT_ENOUGH = 1, HDSBR_BE_NOT_GOODS, HDSBR3_BE_NOT_GOODS_COUNT, HDSBR4_TIME_OUT_HOTDEAL };

enum HotDealShopRequestResult { HDSR_NONE_SHOP = 1 }

enum HotdealPackageShopBuyRequestResult { HDPSBR_BE_NOT_ENOUGH = 1, HDPSBR_BE_NOT_GOODS, HDPSBR3_BE_NOT_GOODS_COUNT, HDPSBR4_TIME_OUT_HOTDEAL };

enum HotdealPackageShopRequestResult { HDPSR_NONE_SHOP = 1 }

/// <summary>
/// NEW is written as NONE + 1, giving 1; DEADLINE follows at 2.
/// </summary>
public enum HotdealPackageState { NONE, NEW = NONE + 1, DEADLINE }

/// <summary>
/// MAX is 3, the number of title parts.
/// </summary>
public enum HotdealPackageTitleArray { HPTA_FRONT, HPTA_MID, HPTA_LAST, MAX }

public enum IllustrationTabType { ITT_MAIN_LOBBY, ITT_USER_INFO }

/// <summary>
/// Stored in a byte. IIT_MAX is 4 and IIT_NORMAL follows it at 5, so a loop bounded by IIT_MAX
/// never reaches IIT_NORMAL.
/// </summary>
public enum InvenItemType : byte { IIT_CHARACTER, IIT_EQUIPMENT, IIT_ITEM, IIT_SOUL_ITEM, IIT_MAX, IIT_NORMAL }

/// <summary>
/// IMT_NORMAL is IMT_NONE, 0; IMT_EQUIP_MOUNT is the highest value at 5.
/// </summary>
public enum InvenManagementType { IMT_NONE, IMT_SELL, IMT_DISASSEMBLE, IMT_LOCK, IMT_FAVORITE, IMT_EQUIP_MOUNT, IMT_NORMAL = IMT_NONE }

enum InventoryOpenResult { IOR_NOT_ENOUGH = 1, IOR_INVENTORY_MAX };

/// <summary>
/// NONE (-1) is an issue with nothing to show; IAOT_DOT 0, IAOT_NEW 1, IAOT_TIME_OPEN 2 and IAOT_BACKGROUND 3 are the
/// lobby marks' codes (TotalIssueButton). IAOT_UNACTIVE is IAOT_DOT: the issue mark that the mission and mail buttons look for.
/// </summary>
public enum IssueActiveObjectType { NONE = -1, IAOT_DOT, IAOT_NEW, IAOT_TIME_OPEN, IAOT_BACKGROUND, IAOT_UNACTIVE = IAOT_DOT };

public enum IssueCampaignStageNew { ICSN_NONE, ICSN_OLD, ICSN_NEW }

enum IssueManagerFindType { NONE, UNIQUE, STAR_NONE, STAR_UNIQUE, TOTAL }

/// <summary>
/// The implicit run ends at IT_COLLECTION_NEW_STORY = 65; IT_BATTLE_HISTORY_NEW jumps to 100, so 66
/// to 99 have no name and IT_MAX is 101, the size any array indexed by IssueType needs.
/// </summary>
public enum IssueType { IT_NEW_CHAR, IT_CHAR_EVOLUTION, IT_CHAR_AWAKEN, IT_CHAR_SKILLUP, IT_CHAR_COMBINATION, IT_DAY_MISSION_REWARD, IT_ACHIEVEMENT_MISSION_REWARD, IT_NEW_ADD_FRIEND, IT_OTHER_REQUEST_FRIEND, IT_MAIL, IT_ARCHIVE, IT_NOT_USE_1, IT_ARENA_OPEN, IT_NEW_RUNE_MODE_STAGE, IT_NEW_GROWTH_MODE_STAGE, IT_NEW_EVENT_MODE_STAGE, IT_SCOUT_SHOP_BUY, IT_TIME_RETENTION, IT_ITEM_LEADERFRAME, IT_NEW_RUNE, IT_CHAR_COMBINATION_RESOUECE, IT_EVENT_MODE_OPEN, IT_ARCHIVE_NEW_ACTIVE_RESOURCE, IT_NEW_MAIL, IT_DUEL_WEEK_REWARD, IT_LEVELUP_PACKAGE_REWARD1, IT_LEVELUP_PACKAGE_REWARD2, IT_FRIEND_KAKAO_NEW, IT_NEW_BATTLE_CHAR, IT_CHAR_EVENT_MISSION_REWARD, IT_NEW_CHAR_SCOUT, IT_GUILD_WAITMEMBER, IT_TERRITORY_HISTORY_REWARD, IT_TERRITORY_RETURN, IT_ABLE_GUILD_BATTLE_MATCH, IT_ABLE_GUILD_BATTLE, IT_EVENT_SCOUT_RATE_UP, IT_GUILD_REWARD, IT_GUILD_ABLE_ATTENDANCE, IT_GUILD_ABLE_ATTENDANCE_REWARD, IT_GUILD_CHANGE_NOTI, IT_GUILD_INVITATION,	IT_NOTICE_NEW, IT_WORLDBOSS_MODE_OPEN, IT_DAY_MEMORY_PACKAGE_FREE_REWARD, IT_COSTUME_SHOP_BUY, IT_NEWSTAR_DUEL_WEEK_REWARD, IT_NEWSTAR_DUEL_BAN_CHAR, IT_UPDATE_EVENT_NOTICE, IT_NEW_SOUL_ITEM, IT_PARTY_RAID_REWARD, IT_SOUL_ITEM_ISSUE, IT_LOBBY_CHARINVEN_BUTTON, IT_LOBBY_CHALLENGE_BACKGROUND_BATTLE, IT_LOBBY_CHALLENGE_BACKGROUND_BATTLE_ISSUE, IT_SPECIAL_MISSION_CLEAR, IT_GUILD_POST_NEW, IT_RECOVERY_REWARD, IT_WEEK_MISSION_REWARD, IT_WORLD_BOSS_LOBBY_POINT_REFRESH, IT_ARENA_TOURNAMENT_CHEER, IT_ARENA_TOURNAMENT_CHEER_COMPLETE_REWARD, IT_ARENA_TOURNAMENT_CHEER_HIT_REWARD, IT_INGAME_ALARM, IT_COLLECTION_REWARD, IT_COLLECTION_NEW_STORY, IT_BATTLE_HISTORY_NEW=100, IT_MAX };

/// <summary>
/// NONE 0, PLUS 1 and MINUS 2 are set explicitly and match their implicit order.
/// </summary>
public enum IssueUpdateStateType { NONE = 0,	PLUS = 1,	MINUS = 2 };

public enum IssueUpdateType { IUT_CHAR_UPDATE, IUT_RESOURCE_UPDATE, IUT_DECK_CHANGE, IUT_CHAR_MAX_LEVEL, IUT_CHAR_STATE_UPDATE, IUT_SOUL_ITEM_UPDATE, IUT_SKILL_TRANSMISSION }

public enum ItemCategoryType { ICT_RANDOMBOX, ICT_RESOURCES, ICT_ALL }

enum ItemInvenResourceUseResult { IIRUR_NONE_ITEM = 1 };

public enum ItemInvenState : byte { IIS_NORMAL, IIS_NEW }

/// <summary>
/// Explicit 1 to 3; IUCUIR_OVER_LENGTH is the last code.
/// </summary>
enum ItemUseChangeUserIdResult { IUCUIR_NONE_ITEM = 1, IUCUIR_ALREADY_ID=2, IUCUIR_OVER_LENGTH = 3 }

/// <summary>
/// KBPUW_COUNT is 2, the number of entries before it.
/// </summary>
public enum KeyBoardPopUpWindow { KBPUW_NONE, KBPUW_PASSWORD, KBPUW_COUNT }

/// <summary>
/// Implicit 0 to 7, from MainTitle to Dodge, so an array with one slot per label needs eight
/// entries.
/// </summary>
enum LabelListArray { MainTitle, Warning, MagicValue, Health, Deffence, CriticalRate, CriticalEffectRate, Dodge }

/// <summary>
/// AL_NONE is -1 and KOREAN_DEFAULT 0; LT_MAX is 5, and CHINESE (6) and INDONESIAN (7) come after
/// it, so a loop bounded by LT_MAX skips both.
/// </summary>
public enum LanguegeType { AL_NONE = -1, KOREAN_DEFAULT, ENGLISH, JAPANESE, CHINES_TRADITIONAL, THAI, LT_MAX, CHINESE, INDONESIAN };

enum LeaderFrameChangeRequestResult { NONE_INVEN_LEADER_FRAME = 1 };

/// <summary>
/// Values run from LT_SPLASH 0 to LT_LOADING 8. The later names are aliases: LOBBY and
/// LT_LOBBY_SCENE are 6, INGAME and LT_BATTLE are 7, and LOADING is 8.
/// </summary>
public enum LevelType { LT_SPLASH, LT_REGAME, LT_LOGIN, LT_PATCH, LT_LOGO, LT_PROLOG, LT_LOBBY, LT_BATTLE_VIEW, LT_LOADING, LOBBY = LT_LOBBY, LT_LOBBY_SCENE = LT_LOBBY, INGAME = LT_BATTLE_VIEW, LT_BATTLE = LT_BATTLE_VIEW, LOADING = LT_LOADING }

public enum LevelupPackageRewardButtonState { LPRBS_LIMIT_LEVEL, LPRBS_REQUIRE_PURCHASE, LPRBS_GET_REREWARD, LPRBS_COMPLETE }

public enum LevelupPackageRewardButtonType { LPRBT_FREE, LPRBT_CASH }

/// <summary>
/// LRS_ALL is 3, the same as LRS_FREE | LRS_CASH (1 | 2), though the enum has no [Flags] attribute.
/// </summary>
public enum LevelupRewardState { LRS_NONE, LRS_FREE, LRS_CASH, LRS_ALL }

/// <summary>
/// The aliases share a slot of IssueManager's NEW flags: LBT_EVENT_CAMPAIGN LBT_CHALLENGE's (the event dungeon is
/// in the challenge menu) and LBT_EVENT_MENU LBT_FESTIVAL's (the event menu), flags no reader reads back but the
/// saved list, which needs them below MAX; LBT_MINI_MAP LBT_CAMPAIGN's, read by CampaignModeSeasonChangeButtonLink's NEW check.
/// </summary>
public enum LobbyButtonType { LBT_CHARINVENTORY, LBT_SCOUT_SHOP, LBT_RUNE, LBT_MISSION, LBT_MAIL, LBT_FRIEND, LBT_NORMAL_SHOP, LBT_PVP, LBT_CHALLENGE, LBT_TERM_PACKAGE, LBT_ROULETTE, LBT_HOTDEAL, LBT_CAMPAIGN, LBT_SOULITEM, LBT_GUILD, LBT_BAG, LBT_FESTIVAL, MAX, LBT_EVENT_CAMPAIGN = LBT_CHALLENGE, LBT_EVENT_MENU = LBT_FESTIVAL, LBT_MINI_MAP = LBT_CAMPAIGN }

enum LobbyEventAlarmMsgType { LEAMT_ARENA_INVITE }

/// <summary>
/// The only member is 1, so 0 has no name.
/// </summary>
public enum LobbyEventAlarmType { LEAT_ARENA_FRIENDLY_MATCH = 1 };

/// <summary>
/// All values are implicit, from LWT_NONE 0 to LWT_CAMPAIGN_SEASON2 17 (LWT_GUILD is 7,
/// LWT_GUILDWAR 12); adding a member mid-list shifts every later number.
/// </summary>
public enum LobbyWindowType
{
	LWT_NONE,

	LWT_SHOP,

	LWT_INVENTORY,

	LWT_WORLD_WAR,

	LWT_TERROTPRIAL_EXPANSION,

	LWT_ESCORT_BATTLE,

	LWT_CAMPAIGN_SEASON1,

	LWT_GUILD,

	LWT_ARENA,

	LWT_SPECIAL,

	LWT_DUEL_MAIN,

	LWT_DEVIL_CASTLE,

	LWT_GUILDWAR,

	LWT_WORLD_BOSS,

	LWT_NEW_STAR_DUEL_MAIN,

	LWT_PARTY_RAID,

	LWT_ARENA_TOURNAMENT,

	LWT_CAMPAIGN_SEASON2,
}

public enum LocaleFontType { LFT_DEFAULT, LFT_FONT1, LFT_FONT2, LFT_FONT3 }

enum LogGridItemButtonObject { LGIBO_REVENGBUTTON, LGIBO_BATTLEREVIEWBUTTON, LGIBO_CHARINFOBUTTON }

/// <summary>
/// NEW_USER 1, INIT_DATA 2 and BLOCK_USER 3 are implicit; 4 has no name, and the explicit codes
/// resume at 5.
/// </summary>
enum LoginRequestResult { RESULT_NEW_USER = 1, RESULT_INIT_DATA, RESULT_BLOCK_USER, RESULT_SERVER_MAINTENANCE = 5, RESULT_BLOCK_AREA = 6, RESULT_BLOCK_ROOT_DEVICE = 7 };

public enum LogoMsgType { NONE, MT_BLOCK_USER, MT_LEAVE_RESERVATION, MT_BLOCK_AREA, MT_BLOCK_ROOT_DEVICE }

enum MailInvenRecvResult { NONE_MAIL = 1 };

enum MailInvenRecvResultAll { NONE_MAIL = 1 };

/// <summary>
/// With [Flags], DISABLE_ALL (1) and DISABLE_BACKBUTTON (2) combine into 3, whose ToString is
/// "DISABLE_ALL, DISABLE_BACKBUTTON".
/// </summary>
[Flags]
public enum MainInfoState { NONE = 0, DISABLE_ALL = 1, DISABLE_BACKBUTTON = 1 << 1 };

enum MainQuestGuideRewardType {MQGRT_REAWRD1, MQGRT_REAWRD2, MQGRT_REAWRD3, MAX }

public enum MaintenanceElement { ME_NONE, ME_ALL_MAINTENANCE, ME_SYSOP }

enum ManagementItemType { MT_ManagementMember, MT_WaitMembers, MT_ChangeMaster }

/// <summary>
/// MT_MEMBER is an alias of MT_MYMEMBER, 0.
/// </summary>
public enum ManagementType { MT_MYMEMBER, MT_WAITMEMBER, MT_MEMBER = MT_MYMEMBER }

/// <summary>
/// Markets count from 1, so 0 names none.
/// </summary>
public enum MarketInfoType { MIT_APPSTORE = 1, MIT_PLAYSTORE, MIT_ONESTORE }

/// <summary>
/// Value_Request is 256.
/// </summary>
public enum MaxArenaRankingValue { Value_Start = 0, Value_Request = 256 }

/// <summary>
/// Value_Half and Value_Request are both 250, so they compare equal, and .NET does not say which
/// name ToString returns for 250.
/// </summary>
public enum MaxDuelRankingValue { Value_Start = 0, Value_Half = 250, Value_Request = 250 }
/// <summary>
/// Same layout as MaxDuelRankingValue, with both names at 250.
/// </summary>
public enum MaxNewStarDuelRankingValue { Value_Start = 0, Value_Half = 250, Value_Request = 250 }

public enum MissionDisplayState { MDS_DISABLE, MDS_ENABLE }

/// <summary>
/// Three values with two names each: MIS_COMPLETE is MIS_GOTREWARD 0, MIS_NOTYET is MIS_GOING 1 and
/// MIS_SUCCESS is MIS_CLEAR 2.
/// </summary>
public enum MissionInvenState { MIS_GOTREWARD, MIS_GOING, MIS_CLEAR, MIS_COMPLETE = MIS_GOTREWARD, MIS_NOTYET = MIS_GOING, MIS_SUCCESS = MIS_CLEAR }

/// <summary>
/// ENMPTY takes 18, after MSC_WIN_ACCUMUL_TERRITORIAL_BATTLE at 17; removing it would move
/// MSC_SEND_FRIENDSHIP_POINT and every later member down by one.
/// </summary>
public enum MissionSuccessCondition { MSC_LOGIN, MSC_SUCCESS_CAMPAIGN_SEASON1, MSC_HAS_CHARACTER_CARD, MSC_HAS_RESOURCE, MSC_HAS_OBJECT, MSC_HAS_RANDOM_CARD, MSC_ACC_LEVELUP_USE_RESOURCE, MSC_ACC_EQUIP_UPGRADE, MSC_ACC_SKILLUP, MSC_HAS_CHARACTER_BY_STAR, MSC_ACHIEVE_USER_LEVEL, MSC_COMBINATION_ACCUMUL, MSC_AWAKEN_ACCUMUL, MSC_EVOLVED_ACCUMUL, MSC_GET_ACCUMUL_CHARACTER_CARD, MSC_LEVELUP_ACCUMUL_MERC, MSC_USE_ACCUMUL_EQUIPMENT, MSC_WIN_ACCUMUL_TERRITORIAL_BATTLE, ENMPTY, MSC_SEND_FRIENDSHIP_POINT, MSC_KILL_ACCUMUL_ENEMY_MERC, MSC_HAS_CURRENCY, MSC_ACC_TERRITORY_LOOTING_RESOURCES, MSC_ACC_TERRITORY_LOOTING_SUCCESS, MSC_ACC_FIREND_CHAR_USE_START_BATTLE, MSC_SELL_CHARACTER_ACCUMUL, MSC_DISASSEMBLE_EQUIPMENT_ACCUMUL, MSC_SELL_EQUIPMENT_ACCUMUL, MSC_CHANGE_DECK, MSC_ARENA_TEAR_ADVENCEMENT, MSC_ACC_GUILD_WAR_PARTICIPATION, MSC_ACC_ADD_FRIEND, MSC_ACC_CAMPAIGN_SEASON1_WIN, MSC_ACC_TERRITORY_ATTACK, MSC_BATTLE_ENTER_CHARTYPE, MSC_ACC_CAMPAIGN_SEASON1_WIN_STAR_COUNT, MSC_GUILD_ATTENDANCE, MSC_ACC_RUNE_DUNGEON_WIN, MSC_TARGET_RUNE_DUNGEON_WIN, MSC_ACC_GROWTH_DUNGEON_WIN, MSC_TARGET_GROWTH_DUNGEON_WIN, MSC_ACC_ARENA_PVP_END, MSC_HAS_THANKS_POINT, MSC_HAS_CHARACTER_BY_TYPE, MSC_HAS_RUNE_BY_STAR, MSC_HAS_RUNE_BY_TYPE, MSC_ACC_RUNE_UPGRADE_FAIL, MSC_ACC_RUNE_UPGRADE_SUCCESS, MSC_ACCOUNT_CREATION_DAY, MSC_TARGET_ARENA_PVE_WIN, MSC_ACC_ARENA_PVP_PVE_START, MSC_ACC_BATTLE_ALL_LIVE_WIN, MSC_ACC_DAY_MISSION_COMPLETE, MSC_USE_ACCUMUL_RESOURCE, MSC_ACT_GUIDE, MSC_ACC_DUEL_CLEAR, MSC_DUEL_RATING, MSC_REVIEW_WINDOW_SHOW, MSC_ACC_CAMPAIGN_ALL_SEASON_WIN_STAR_COUNT, MSC_ACT_WEB_EVENT, MSC_ACT_WRITE_POST, MSC_ACC_EQUIP_ENCHANT, MSC_ACC_EQUIP_ENCHANT_COUNT_RECHARGE, MSC_ACC_EQUIP_ENCHANT_BY_STAR, MSC_TARGET_DEVIL_CASTLE_WIN, MSC_DEVIL_CASTLE_SPECIAL_TERMS_ALL_CLEAR, MSC_GUILD_WAR_RANK, MSC_ACC_RUNE_SMELTING_SUCCESS, MSC_ACC_TERRITORY_EXTRACTION_COMPLETE, MSC_ACC_TERRITORY_DEFENCE_SUCCESS, MSC_ACC_WORLDBOSS_TOTAL_POINT, MSC_TARGET_FINISH_WORLDBOSS, MSC_HAS_SYNTHESIS_BY_STAR, MSC_ACC_NEW_STAR_DUEL_CLEAR, MSC_NEW_STAR_DUEL_RATING, MSC_ACC_SKILL_TRANSMISSION, MSC_ACC_PARTY_RAID_CLEAR, MSC_ACC_SOUL_ITME_UPGRADE_SUCCESS, MSC_WORLDBOSS_START_COUNT, MSC_PARTY_RAID_START_COUNT, MSC_SOUL_ITEM_LEVELUP_USE_RESOURCE, MSC_ACC_RUNE_OPTION_SMELTING_SUCCESS, MSC_ACC_RUNE_SYNTHESIS_SUCCESS, MSC_WEEK_MISSION, MSC_DUEL_WEEK_RANK, MSC_NEW_WEEK_RANK, MSC_GUILD_WAR_ATTACK_WIN, MSC_GUILD_WAR_WEEK_RANK, MSC_ARENA_TOURNAMENT_ADVANCE, MSC_SUCCESS_CAMPAIGN_SEASON2, MSC_ACC_CAMPAIGN_SEASON2_WIN, MSC_ACC_CAMPAIGN_SEASON2_WIN_STAR_COUNT, MSC_ACC_TOTAL_CAMPAIGN_WIN }

/// <summary>
/// MT_WHOLE is -1, MT_ONE_DAY 0 up to MT_QUEST_SEASON2 5, and MT_MAX 6. Every alias follows MT_MAX
/// and only reuses earlier values, so MT_MAX stays the count of real terms.
/// </summary>
public enum MissionTerm { MT_WHOLE = -1, MT_ONE_DAY, MT_ACHIEVEMENT, MT_QUEST, MT_CHAR_MISSION_EVENT, MT_WEEK_MISSION, MT_QUEST_SEASON2, MT_MAX, DAY = MT_ONE_DAY, MISSION_TERM_DAILY = MT_ONE_DAY, THANKS_DAY = MT_ONE_DAY, IATPB_DAY = MT_ONE_DAY, MISSION_TERM_ACHIEVEVEMNT = MT_ACHIEVEMENT, MAIN = MT_QUEST, WEEK = MT_WEEK_MISSION, MISSION_TERM_WEEK = MT_WEEK_MISSION, MAIN_SEASON_2 = MT_QUEST_SEASON2 }

/// <summary>
/// Explicit values 0 to 5 that match the implicit order.
/// </summary>
public enum MsgBoxType { MSG_BASE = 0, MSG_OK = 1, MSG_YESNO = 2, MSG_TIMECLOSE = 3, MSG_SHADOW_OK = 4, MSG_QUIT = 5 }

public enum MsgCommandType { MCT_NONE, MCT_OK, MCT_X, MCT_UIBAIR }

/// <summary>
/// NSDBLT_MAX is 3, one past NSDBLT_NEXT_2WEEK.
/// </summary>
public enum NewStarDuelBanListCondition { NSDBLT_CURRENT, NSDBLT_NEXT_WEEK, NSDBLT_NEXT_2WEEK, NSDBLT_MAX }

public enum NewStarDuelHistoryTab { NSDHT_DEFENSE, NSDHT_ATTACK }

/// <summary>
/// NSDRS_NONE is 0, so a default result is neither a win nor a loss.
/// </summary>
public enum NewStarDuelResultState { NSDRS_NONE = 0, NSDRS_WIN, NSDRS_LOSE }

enum NewStarDuelWeekRankingRewardResult { ALREADY_WEEK_REWARD = 1 };

enum NewbieIDRequestResult { RESULT_ALREADY_ID = 1 };

/// <summary>
/// NS_PROLOG is 1, so NS_CLEAR is 5; the two prologue steps follow at 6 and 7. NS_NONE, which the
/// prologue's last step sets, is NS_CLEAR: the state the lobby reads as done (ConstValue.TUTORIAL_STATE_END).
/// </summary>
public enum NewbieState { NS_PROLOG = 1, NS_NICKNAME, NS_MENT, NS_BONUS, NS_CLEAR, NS_MAIN_PROLOUGE, NS_DUNGEON_PROLOUGE, NS_NONE = NS_CLEAR };

public enum NguiButtonState { NBS_NORMAL, NBS_DISABLE, NBS_OFF }

/// <summary>
/// NC_OK is 0, so default(NickCheck) reads as a passing check; NC_BLOCK_NICK is 3.
/// </summary>
public enum NickCheck 
{
	NC_OK,			// 문제 없음
	NC_KOR_JAMO,	// 빈 글자가 있음.
	NC_SPECIAL_STRING,	//특수 문자가 있음.
	NC_BLOCK_NICK
};
