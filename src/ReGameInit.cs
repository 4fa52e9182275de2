/*
 * Resets the game's static data and managers, then sends the player on to the login scene. A
 * static flag makes the first Awake in a process only set itself, so the long reset chain runs
 * only on later Awakes, when tables and managers already hold state from an earlier session. Start
 * runs every time. It checks the device tier, destroys the objects on the shared do-not-destroy
 * list and resets that list. It then reads the market type from a prefab and loads the login scene
 * one frame later.
 */
using UnityEngine;
using System.Collections;

public class ReGameInit : MonoBehaviour
{
    /// <summary>
    /// Static, so it survives scene loads for the life of the process; it is false only until the
    /// first Awake has run.
    /// </summary>
    private static bool _reGame = false;

    void Awake()
    {
        // On the first wake nothing has been loaded yet, so there is nothing to reset and only the
        // flag is set.
        if (_reGame == false)
        {
            _reGame = true;
            return;
        }

        GameUtil.Log("ReGame Init");

        AppLocaleData.ReGameInit();
        AppPatchTextData.ReGameInit();

        AppURLData.ReGameInit();
        ArenaBattleInfoData.ReGameInit();
        AttendanceRewardData.ReGameInit();
        BackgroundBattleInfoData.ReGameInit();
        BackgroundMapData.ReGameInit();
        BattleDeckData.ReGameInit();
        BattleDeckFormationData.ReGameInit();
        BattleDeckGeneratorData.ReGameInit();
        BattleScriptData.ReGameInit();
        BuffInfoData.ReGameInit();
        BanBuffInfoData.ReGameInit();
        CampaignModeData.ReGameInit();
        CharBalanceData.ReGameInit();
        CharCombinationData.ReGameInit();
        CharDeckSetData.ReGameInit();
        CharDeckInfoData.ReGameInit();
        CharDictionaryData.ReGameInit();
        CharGetPlaceData.ReGameInit();
        CharInfoData.ReGameInit();
        CharSkillTransmissionData.ReGameInit();
        CharSynthesisData.ReGameInit();
        CharValueData.ReGameInit();
        ChatInfoData.ReGameInit();
        ContinuousAttendanceData.ReGameInit();
        DeckFormationData.ReGameInit();
        DevilCastleData.ReGameInit();
        DuelModeData.ReGameInit();
        ElementResourceData.ReGameInit();
        EquipmentInfoData.ReGameInit();
        EscortBattleInfoData.ReGameInit();
        EventData.ReGameInit();
        FestivalData.ReGameInit();
        FriendDummyData.ReGameInit();
        FriendInfoData.ReGameInit();
        GameDefaultData.ReGameInit();
        GuideData.ReGameInit();
        GuildInfoData.ReGameInit();
        LevelupPackageData.ReGameInit();
        LoadingTipData.ReGameInit();
        LocalTextData.ReGameInit();
        MailInfoData.ReGameInit();
        MileageData.ReGameInit();
        MissionData.ReGameInit();
        MissionMileageData.ReGameInit();
        ModePlayLimitData.ReGameInit();
        NewbieContentsData.ReGameInit();
        PackageInfoData.ReGameInit();
        PreLoadData.ReGameInit();
        PrologSetData.ReGameInit();
        PrologTextData.ReGameInit();
        RandomBoxData.ReGameInit();
        ResourcesData.ReGameInit();
        SelectItemBoxData.ReGameInit();
        ShopGoodsData.ReGameInit();
        SimulationData.ReGameInit();
        SkillInfoData.ReGameInit();
        SoulItemInfoData.ReGameInit();
        SoulItemDictionaryData.ReGameInit();
        SoundExtendData.ReGameInit();
        CharacterVoiceData.ReGameInit();
        SpecialModeData.ReGameInit();
        StoryData.ReGameInit();
        TerritorialData.ReGameInit();
        TimeRetentionData.ReGameInit();
        TrackEventInfoData.ReGameInit();
        TutorialData.ReGameInit();
        CostumeData.ReGameInit();
        UIBanData.ReGameInit();
        UserLevelupInfoData.ReGameInit();
        WorldBossData.ReGameInit();
        NewStarDuelData.ReGameInit();
        PartyRaidData.ReGameInit();

        UpdateEventNoticeData.ReGameInit();

        ArenaTournamentData.ReGameInit();
        BattleHistoryData.ReGameInit();

        NotificationData.ReGameInit();

        StoryBookTextData.ReGameInit();
        StoryBookNovelData.ReGameInit();
        StoryBookrRelationshipsData.ReGameInit();
        StoryBookData.ReGameInit();

        SubStoryData.ReGameInit();

        UserDataManager.ReGameInit();
        PlatformManager.ReGameInit();
        HotDealManager.ReGameInit();
        SpecialModeManager.ReGameInit();
        // Soul item and character inventories are reset by clearing their collection character
        // lists rather than through a ReGameInit call.
        SoulItemInvenManager.ClearCollectionCharList();

        ArenaManager.ReGameInit();
        ArenaObserverManager.ReGameInit();
        EscortBattleManager.ReGameInit();
        TerritorialHistoryManager.ReGameInit();
        MailManager.ReGameInit();
        GuildManager.ReGameInit();

        GlobalDateManager.ReGameInit();
        EventDateManager.ReGameInit();
        ShopBuyLimitManager.ReGameInit();
        FriendManager.ReGameInit();
        GamePlayerInfoManager.ReGameInit();
        IssueManager.ReGameInit();
        ReviewPostsManager.ReGameInit();
        UserCampaignManager.ReGameInit();
        MissionManager.ReGameInit();
        NoticeManager.ReGameInit();
        DuelModeManager.ReGameInit();
        DuelHistoryManager.ReGameInit();
        PackageManager.ReGameInit();
        AppsflyerTrackingManager.ReGameInit();
        UseItemInvenManager.ReGameInit();
        TerritorialManager.ReGameInit();
        GuildWarManager.ReGameInit();
        GuildwarMapManager.ReGameInit();
        CharInvenManager.ClearCollectionCharList();
        ModeTopRankingManager.ReGameInit();
        CostumeInvenManager.Clear();
        DevilCastleManager.Clear();
        PopularCharManager.Clear();
        WorldBossManager.ReGameInit();
        NewStarDuelManager.ReGameInit();
        NewStarDuelHistoryManager.ReGameInit();

        PartyRaidManager.ReGameInit();

        ArenaTournamentManager.ReGameInit();
        BattleHistoryManager.ReGameInit();

        ShopDiscountManager.ReGameInit();

        SkillDictionaryBasicData.ReGameInit();

        ResourceManager.ReGameInit();

        // Releases a screen lock that battle repeat may have left on, so it does not carry over
        // into the new session.
        BattleRepeatManager.SetScreenLock(false);

        BugCheckManager.ReGameInit();

        CharGroupData.ReGameInit();

        WeekBoostData.ReGameInit();

        // These four are instance singletons, reached only if an instance currently exists;
        // Unity's object truth test is false for a missing or destroyed object, so the call is
        // skipped then.
        if (PurchaseManager.Instance)
        {
            PurchaseManager.Instance.ReGameInit();
        }

        if (BillingManager.Instance)
        {
            BillingManager.Instance.ReGameInit();
        }

        if (CharacterLoadingManager.instance)
        {
            CharacterLoadingManager.instance.ReGameInit();
        }

        if (BackgroundBattleManager.Instance)
        {
            BackgroundBattleManager.Instance.ReGameInit();
        }

        RecoveryRewardManager.Clear();

        AssetBundles.AssetBundleManager.ReGameInit();

        // The lobby's default window is set back to LWT_NONE along with the rest of the session
        // state.
        LobbyDefaultWindow.SetDefaultWindow(LobbyWindowType.LWT_NONE);
    }

    // Use this for initialization
    void Start()
    {
        // 저가형 Device 체크
        GameUtil.CheckLowendDevice();
        GameUtil.CheckLowendMemoryDevice();

        // Objects on the do-not-destroy list outlive scene loads, so each one is destroyed here
        // and the list is then reset by InitDontDestroyObjectList.
        ArrayList _objectList = GameUtil.GetDontDestroyObjectList();
        foreach (GameObject _object in _objectList)
        {
            Destroy(_object);
        }

        GameUtil.InitDontDestroyObjectList();

        CreateMarketType();

        // Started by name, and OnDestroy stops it if this object is destroyed before the scene
        // load begins.
        StartCoroutine("StartLoginScene");
    }

    /// <summary>
    /// Loads the MarketInfo prefab from Resources and stores its market type on UserDataManager. If
    /// the prefab or its MarketInfo component is missing, it logs a warning and leaves MarketType
    /// unchanged.
    /// </summary>
    void CreateMarketType()
    {
        GameObject _resourceMarketInfo = Resources.Load("Prefabs/System/MarketInfo", typeof(GameObject)) as GameObject;
        if (null == _resourceMarketInfo)
        {
            Debug.LogWarning("CreateMarketType - None GameObject");
            return;
        }

        MarketInfo _marketInfo = _resourceMarketInfo.GetComponent<MarketInfo>();
        if (null == _marketInfo)
        {
            Debug.LogWarning("CreateMarketType - None Componet");
            return;
        }

        // The component's raw field is cast straight to MarketInfoType, so its value has to match
        // one of that enum's members.
        UserDataManager.MarketType = (MarketInfoType)_marketInfo._marketInfo;

        Debug.Log("CreateMarketType : " + UserDataManager.MarketType.ToString());
    }

    void OnDestroy()
    {
        StopAllCoroutines();
    }

    IEnumerator StartLoginScene()
    {
        // Waits one frame: Unity carries out Destroy calls at the end of the frame, so the objects
        // destroyed in Start are gone before the font is set and the login scene loads.
        yield return null;
        AppLocaleData.SetDefaultFontInfo();

        LoadingManager.LoadLevelDirect((int)SceneList.Login, string.Empty);
    }
}
