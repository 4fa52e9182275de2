/*
 * Holds the sound resource names for lobby, mode, battle, deck, rune and UI events, loaded from
 * the "SoundFileData" XML into one shared SoundFileBasic instance. SoundExtendData.Data loads that
 * instance on first access and caches it in a static field, and ReGameInit drops the cache so the
 * next read loads again. GetSoundEffectByRuneGrade maps a rune sub-option grade to one of four of
 * those fields. Fields initialised to "none" start with that value, while the rest start as null
 * until the loaded data sets them.
 */
using System.Xml.Serialization;

public class SoundFileBasic
{
    /// <summary>
    /// The "none" initialisers give a defined value to fields the data may leave out. It is the
    /// same value GetSoundEffectByRuneGrade returns for an unknown grade.
    /// </summary>
    public string _lobbySoulItemShop = "none";
    public string _lobbyCostumeShop = "none";
    public string _mainLobby;
    public string _modeCampaign;
    public string _modeCampaignSeason2;
    public string _modeEscort;
    public string _modeTerritorial;
    public string _modeDuelMain = "none";
    public string _modeDuelDeckSetting = "none";
    public string _modeNewStarDuelMain = "none";
    public string _modeNewStarDuelDeckSetting = "none";
    public string _modeArena;
    public string _modeRune;
    public string _modeEvent;
    public string _modeGrowth;
    public string _modeDevilCastle;
    public string _battleResultWinBGM = "none";
    public string _battleResultLoseBGM = "none";
    public string _modeGuildwarLobby = "none";
    public string _modeGuildwarDeckSetting = "none";
    public string _modeGuildwarLobbyMap = "none";
    public string _modeWorldBoss = "none";
    public string _modePartyRaid = "none";
    public string _modeArenaTournament = "none";
    public string _modeArenaTournamentWaitRoom = "none";
    public string _touchDisable = "none";
    public string _lobbyScoutShop;
    public string _randomBoxOpen;
    public string _randomBoxCardAction;
    public string _arenaMatchingOK;
    public string _arenaMatchingFail;
    public string _arenaGradeUp;
    public string _arenaGradeDown;
    public string _arenaWeekReward;
    public string _arenaWeekChange;
    public string _arenaMyTurn1;
    public string _arenaMyTurn2;
    public string _arenaMyTurn3;
    public string _arenaMyTurnWarning;
    public string _duelGradeUp;
    public string _duelGradeDown;
    public string _duelWeekReward;
    public string _duelWeekChange;
    public string _duelMatchEffect;
    public string _levelupSuccess;
    public string _levelupBigSuccess;
    public string _levelupSuperSuccess;
    public string _skillupSuccess;
    public string _characterInvenSlotAdd = "none";
    public string _runeSell;
    public string _runeDisassemble;
    public string _runeDetach;
    public string _runeEquip;
    public string _runeUpgrade;
    public string _runeUpgradeSuccess;
    public string _runeUpgradeFailed;
    public string _runeOptionTouch;
    public string _runeUpgradeSubGradeS;
    public string _runeUpgradeSubGradeA;
    public string _runeUpgradeSubGradeB;
    public string _runeUpgradeSubGradeC;
    public string _runeSmeltSuccess;
    public string _runeSmeltFailed;
    public string _runeEnchant = "none";
    public string _runeEnchantResult = "none";
    public string _runeEnchantCountCharge = "none";
    public string _characterLock = "none";
    public string _characterUnLock = "none";
    public string _characterSetLeader = "none";
    public string _userLikePoint = "none";
    public string _charSell;
    public string _eventAlarm = "none";
    public string _rewardGet = "none";
    public string _uiRouletteWheel;
    public string _uiRouletteRewardGet;
    public string _lobbyEventAlarm = "none";
    public string _characterFavoritesOn = "none";
    public string _characterFavoritesOff = "none";
    public string _battleResultWin = "none";
    public string _battleResultLose = "none";
    public string _battleViewLoading = "none";
    public string _deckChangeCharacter = "none";
    public string _deckDragCharacter = "none";
    public string _deckOutCharacter = "none";
    public string _deckAddCharacter = "none";
    public string _deckOrderSequence = "none";
    public string _deckChangeSequence = "none";
    public string _deckDragSequence = "none";
    public string _deckCustomBatch = "none";
    public string _battleResultExpAdd = "none";
    public string _battleRoundOver = "none";
    public string _battleRoundExtendOver = "none";
    public string _battleWaveOver = "none";
    public string _battleArenaEnemyGiveUp = "none";
    public string _arenaTournamentAlarm = "none";
    public string _runeGrowthupSuccess = "none";
    public string _runeOptionSmeltSuccess = "none";
    public string _uiScoutAction = "none";
    public string _uiScoutSkip = "none";
    public string _uiScoutResult = "none";
    public string _uiScoutCardAction = "none";
    public string _campaignHardLevel = "none";
    public string _uiSoulItemSkip = "none";
    public string _uiSoulItemResult = "none";
    public string _uiShopSoulItemAction = "none";
    public string _soulItemLevelupSuccess = "none";
    public string _uiHotdealPackageOpen = "none";
    public SoundFileBasic()
    {

    }
}
/// <summary>
/// Static access point that owns the single cached SoundFileBasic. The lazy load in Data has no
/// locking, so concurrent first reads could each call LoadXML.
/// </summary>
public static class SoundExtendData
{
    /// <summary>
    /// Null means not loaded yet, and Data fills it on demand.
    /// </summary>
    private static SoundFileBasic _soundFileBasic = null;

    /// <summary>
    /// Clearing the cache makes the next Data read load the XML again, so values read after this
    /// come from a new load rather than the earlier instance.
    /// </summary>
    public static void ReGameInit()
    {
        _soundFileBasic = null;
    }
    public static SoundFileBasic Data
    {
        get
        {
            // If LoadXML returns null or an object of another type, the as cast leaves the field
            // null. Every later read then tries the load again instead of caching the failure.
            if (_soundFileBasic == null)
            {
                _soundFileBasic = XmlManager.LoadXML("SoundFileData", typeof(SoundFileBasic)) as SoundFileBasic;
            }
            return _soundFileBasic;
        }
    }
    /// <summary>
    /// Casts the raw grade to EquipSubOptionGrade and returns the matching _runeUpgradeSubGrade
    /// field. For example, a value that casts to ESOG_B returns Data._runeUpgradeSubGradeB, which
    /// also triggers the lazy load. Any value outside the four listed grades falls through to
    /// "none".
    /// </summary>
    public static string GetSoundEffectByRuneGrade(int _grade)
    {
        switch ((EquipSubOptionGrade)_grade)
        {
            case EquipSubOptionGrade.ESOG_S: return Data._runeUpgradeSubGradeS;
            case EquipSubOptionGrade.ESOG_A: return Data._runeUpgradeSubGradeA;
            case EquipSubOptionGrade.ESOG_B: return Data._runeUpgradeSubGradeB;
            case EquipSubOptionGrade.ESOG_C: return Data._runeUpgradeSubGradeC;
        }
        return "none";
    }
}
