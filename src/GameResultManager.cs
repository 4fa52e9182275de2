/*
 * Ends a battle and turns its outcome into a result screen and reward list. The setters store the
 * turn count, the owner team's death count, the last-died character and the result type. These
 * must be set before SetGameEnd, because the later steps read them. SetGameEnd runs only once. It
 * switches the battle into the result state and then either plays a slow-motion camera beat or
 * goes straight to PlayEndProcess. PlayEndProcess either shows a history-replay end panel or picks
 * a mode-specific server request whose completion delegate is PlayResultReward. PlayResultReward
 * fills a GameResultRewardData through WinReward, LoseReward or GameEndReward, builds a
 * ResultData, sends it as "BattleResultReward" and records mission progress. The arena give-up
 * methods are a separate, shorter path to the same result screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameResultManager : MonoBehaviour
{
    /// <summary>
    /// Halts any ProcessEndEffect or PlayEndProcess coroutine still running when this component is
    /// destroyed, so no further camera or result messages come from it.
    /// </summary>
    private void OnDestroy()
    {
        base.StopAllCoroutines();
    }

    /// <summary>
    /// PlayEndProcess sends this value in the territory, campaign and special-mode requests, and
    /// PlayResultReward stores it in ResultData. If it is never set, both see 0.
    /// </summary>
    private void SetAllTurnCount(int _turnCount)
    {
        this._allTurnCount = _turnCount;
    }

    /// <summary>
    /// Only the territory and campaign requests read this. PlayResultReward takes its own death
    /// count from BattlePlayManager.GetOwnerDieCount() instead.
    /// </summary>
    private void SetOwnerTeamDieCount(int _dieCount)
    {
        this._ownerTeamDieCount = _dieCount;
    }

    /// <summary>
    /// When this is non-null, ProcessEndEffect points the camera at this transform. When it is
    /// null, the effect zooms without retargeting.
    /// </summary>
    private void SetLastDied(Transform _trans)
    {
        this._transformDiedChar = _trans;
    }

    /// <summary>
    /// PlayResultReward compares this against blue win, red win and game end to decide win or loss.
    /// The server requests receive it cast to int.
    /// </summary>
    private void SetResultType(ResultType _result)
    {
        this._resultType = _result;
    }

    /// <summary>
    /// Once _gameEnd is latched it is never cleared in this class, so any later call returns at
    /// once. Any setter values changed after that point have no effect on the result already in
    /// progress.
    /// </summary>
    private void SetGameEnd(bool _isEndEffect)
    {
        if (this._gameEnd)
        {
            return;
        }
        BugCheckManager.CheckLastSendDeck((BattleModeType)BattlePlayManager.GetBattleModeType(), BattlePlayManager.GetOwnerBattleCharList());
        // The latch is set before the coroutines start, so a second call made during the end
        // effect cannot start a second result flow.
        this._gameEnd = true;
        // The star count is captured once, here. The server requests clamp it with Mathf.Max(0,
        // …), so a value of -1 is sent as 0, but the "BattleResultStar" message gets the raw
        // value.
        this._resultStar = BattlePlayManager.GetResultStar();
        BattlePlayManager.IsApplicationPause = false;
        BattlePlayManager.SetBattlePlayStateType(BattlePlayStateType.BPST_BATTLE_RESULT);
        UIDisableManager.SetBattlResult();
        // With the effect, the result flow starts only after ProcessEndEffect finishes its two
        // waits. Without it, PlayEndProcess starts straight away.
        if (_isEndEffect)
        {
            this.PlayEndEffect(true);
        }
        else
        {
            base.StartCoroutine("PlayEndProcess");
        }
    }

    /// <summary>
    /// The string form of StartCoroutine passes a single argument through. With false, only the
    /// camera and slow-motion beat plays, and nothing after it starts PlayEndProcess.
    /// </summary>
    private void PlayEndEffect(bool _isGameEnd)
    {
        base.StartCoroutine("ProcessEndEffect", _isGameEnd);
    }

    private IEnumerator ProcessEndEffect(bool _isGameEnd)
    {
        if (this._transformDiedChar != null)
        {
            // The offset is zeroed before retargeting so the camera centres exactly on the died
            // character rather than on an offset from it.
            base.gameObject.SendMessage("SetOffset", Vector3.zero);
            base.gameObject.SendMessage("SetTargetGameEndEffect", this._transformDiedChar);
        }
        // Passes 0.3 to the camera's MoveOrthographicSize handler on this GameObject, then waits
        // 0.05 seconds at normal time scale before focusing the result.
        base.gameObject.SendMessage("MoveOrthographicSize", 0.3f);
        yield return new WaitForSeconds(0.05f);
        base.gameObject.SendMessage("SetFocusResult");
        if (_isGameEnd)
        {
            GameSettingManager.DiviceVibration();
        }
        // WaitForSeconds counts scaled time, so the 0.4-second wait below lasts about 0.8 real
        // seconds at a time scale of 0.5.
        Time.timeScale = 0.5f;
        yield return new WaitForSeconds(0.4f);
        // Normal speed is restored before the camera target is cleared and the zoom is undone, so
        // the rest of the game does not stay slowed.
        Time.timeScale = 1f;
        base.gameObject.SendMessage("SetTargetNull");
        base.gameObject.SendMessage("MoveOrthographicSizeUp");
        // The result flow is chained here so it follows the end effect rather than running
        // alongside it.
        if (_isGameEnd)
        {
            base.StartCoroutine("PlayEndProcess");
        }
        yield break;
    }

    /// <summary>
    /// Tears down the battle UI, waits half a second, then routes to either the replay end panel or
    /// a per-mode clear request.
    /// </summary>
    private IEnumerator PlayEndProcess()
    {
        // Each widget is told to hide only if it is currently active in the hierarchy.
        if (this._objectWidgetMain.activeInHierarchy)
        {
            this._objectWidgetMain.SendMessage("SetHide");
        }
        if (this._objectWidgetCharGrid.activeInHierarchy)
        {
            this._objectWidgetCharGrid.SendMessage("SetHide");
        }
        base.gameObject.SendMessage("StartBlindOut");
        base.gameObject.SendMessage("OnInActiveObject");
        yield return new WaitForSeconds(0.5f);
        // History replays get a fixed end panel instead of a result flow. No request is sent, no
        // stars are shown, and PlayResultReward is never reached on this path.
        if (BattlePlayManager.IsDuelBattleHistoryMode() || BattlePlayManager.IsTerritorialHistory() || BattlePlayManager.IsNewStarDuelHistoryMode() || BattlePlayManager.IsArenaHistory())
        {
            GameObject historyEndObject = Instantiate<GameObject>(Resources.Load("Prefabs/DuelGUI/HistoryBattleEnd", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
            Transform historyEndTransform = historyEndObject.transform;
            // Setting Transform.parent keeps the world pose the prefab was instantiated with. The
            // next two lines reset it to unit scale at the parent's origin.
            historyEndTransform.parent = this._transformHistoryResultParent;
            historyEndTransform.localScale = Vector3.one;
            historyEndTransform.localPosition = Vector3.zero;
            historyEndObject.SetActive(true);
        }
        else
        {
            // The star and step messages go out before any request is sent, so the result screen
            // starts while the server reply is still pending.
            base.gameObject.SendMessage("BattleResultStar", this._resultStar);
            base.gameObject.SendMessage("SetGameResultStep", GameResultStepManagerState.GRSM_BATTLE_SCRIPT_S);
            // The first mode test that matches picks the request, so the order of these branches
            // decides which request goes out. Every request is given PlayResultReward as its
            // completion delegate. The last four branches build the result at once, with no
            // request.
            if (BattlePlayManager.IsTerritorialExpansion())
            {
                WebServerModule.instance.Request(new TerritoryBattleResult((int)this._resultType, Mathf.Max(0, this._resultStar), this._allTurnCount, this._ownerTeamDieCount, new WebRequestBasic.RequestCompleteDelegate(this.PlayResultReward)));
            }
            else if (BattlePlayManager.IsCampaignSeason1BattleMode())
            {
                WebServerModule.instance.Request(new OwnerCampaignStageClear((int)this._resultType, Mathf.Max(0, this._resultStar), this._allTurnCount, this._ownerTeamDieCount, new WebRequestBasic.RequestCompleteDelegate(this.PlayResultReward)));
            }
            else if (BattlePlayManager.IsCampaignSeason2BattleMode())
            {
                WebServerModule.instance.Request(new OwnerCampaignSeason2StageClear((int)this._resultType, Mathf.Max(0, this._resultStar), this._allTurnCount, this._ownerTeamDieCount, new WebRequestBasic.RequestCompleteDelegate(this.PlayResultReward)));
            }
            else if (BattlePlayManager.IsEscortMode())
            {
                // escortHealth stays 0 on a loss or when the owner data or escort target is
                // missing. On a win it is at least 1, so a current health of 0.4 truncates to 0
                // and is raised to 1.
                int escortHealth = 0;
                BattlePlayData ownerPlayData = BattlePlayManager.GetOwnerPlayData();
                if (ownerPlayData != null)
                {
                    BattleCharData escortTargetChar = ownerPlayData.GetEscortTargetChar();
                    if (escortTargetChar != null)
                    {
                        // A win means the winning colour matches the owner's team. For example,
                        // RESULT_RED_WIN with an owner on TEAM_BLUE leaves escortHealth at 0.
                        if ((this._resultType == ResultType.RESULT_BLUE_WIN && ownerPlayData.GetTeam() == TeamType.TEAM_BLUE) || (this._resultType == ResultType.RESULT_RED_WIN && ownerPlayData.GetTeam() == TeamType.TEAM_RED))
                        {
                            escortHealth = Mathf.Max(1, (int)escortTargetChar.GetCurrentHealth());
                        }
                    }
                }
                WebServerModule.instance.Request(new EscortBattleClear((int)this._resultType, escortHealth, new WebRequestBasic.RequestCompleteDelegate(this.PlayResultReward)));
            }
            else if (BattlePlayManager.IsSpecialRuneMode())
            {
                WebServerModule.instance.Request(new OwnerRuneModeBattleClear((int)this._resultType, this._allTurnCount, new WebRequestBasic.RequestCompleteDelegate(this.PlayResultReward)));
            }
            else if (BattlePlayManager.IsSpecialEventMode())
            {
                WebServerModule.instance.Request(new OwnerEventModeBattleClear((int)this._resultType, this._allTurnCount, new WebRequestBasic.RequestCompleteDelegate(this.PlayResultReward)));
            }
            else if (BattlePlayManager.IsSpecialGrowthMode())
            {
                WebServerModule.instance.Request(new OwnerGrowthModeBattleClear((int)this._resultType, this._allTurnCount, new WebRequestBasic.RequestCompleteDelegate(this.PlayResultReward)));
            }
            else if (BattlePlayManager.IsArenaBattleMode())
            {
                WebServerModule.instance.Request(new OwnerArenaBattleClear((int)this._resultType, base.gameObject, new WebRequestBasic.RequestCompleteDelegate(this.PlayResultReward)));
            }
            else if (BattlePlayManager.IsArenaFriendlyMode())
            {
                WebServerModule.instance.Request(new ArenaFriendlyBattleClearRequest((int)this._resultType, base.gameObject, new WebRequestBasic.RequestCompleteDelegate(this.PlayResultReward)));
            }
            else if (BattlePlayManager.IsArenaTournamentMode())
            {
                WebServerModule.instance.Request(new ArenaTournamentBattleClearRequest((int)this._resultType, base.gameObject, new WebRequestBasic.RequestCompleteDelegate(this.PlayResultReward)));
            }
            else if (BattlePlayManager.IsDuelBattlePlayMode())
            {
                WebServerModule.instance.Request(new OwnerDuelModeClear((int)this._resultType, base.gameObject, new WebRequestBasic.RequestCompleteDelegate(this.PlayResultReward)));
            }
            else if (BattlePlayManager.IsDevilCastleMode())
            {
                // The devil castle request sends the three special-term values and the clear score
                // from the battle's clear data, but no turn or death counts.
                DevilCastleClearData devilCastleClearData = BattlePlayManager.GetDevilCastleClearData();
                WebServerModule.instance.Request(new DevilCastleStageClearRequest((int)this._resultType, devilCastleClearData._specialTerms1, devilCastleClearData._specialTerms2, devilCastleClearData._specialTerms3, devilCastleClearData._clearScore, new WebRequestBasic.RequestCompleteDelegate(this.PlayResultReward)));
            }
            else if (BattlePlayManager.IsGuildWar())
            {
                WebServerModule.instance.Request(new GuildwarBattleEndRequest((int)this._resultType, Mathf.Max(0, this._resultStar), base.gameObject, BattlePlayManager.GetGuildwarCastleBasic(), new WebRequestBasic.RequestCompleteDelegate(this.PlayResultReward)));
            }
            else if (BattlePlayManager.IsWorldBossMode())
            {
                // The world boss request carries no result fields, only the completion delegate.
                WebServerModule.instance.Request(new WorldBossBattleClearRequest(new WebRequestBasic.RequestCompleteDelegate(this.PlayResultReward)));
            }
            else if (BattlePlayManager.IsNewStarDuelPlayMode())
            {
                WebServerModule.instance.Request(new OwnerNewStarDuelClearRequest((int)this._resultType, base.gameObject, new WebRequestBasic.RequestCompleteDelegate(this.PlayResultReward)));
            }
            else if (BattlePlayManager.IsPartyRaidMode())
            {
                WebServerModule.instance.Request(new PartyRaidBattleClearRequest((int)this._resultType, new WebRequestBasic.RequestCompleteDelegate(this.PlayResultReward)));
            }
            else if (BattlePlayManager.IsWorldBossTrainingMode())
            {
                // Training sends nothing to the server. The currency in ResultData is zeroed
                // locally so no gold or other currency appears in the rewards.
                BattlePlayManager.ResultData.SetCurrency(0, 0U, 0, 0, 0);
                this.PlayResultReward();
            }
            else if (BattlePlayManager.IsArenaTournamentObserverMode())
            {
                // Observers get their result set locally and no request is sent.
                BattlePlayManager.ResultData.SetObserverResult();
                this.PlayResultReward();
            }
            else
            {
                // Any mode not matched above builds its rewards at once from whatever
                // BattlePlayManager.ResultData already holds.
                this.PlayResultReward();
            }
        }
        yield break;
    }

    /// <summary>
    /// Fills _data for the owner's win in the first matching mode. Modes with no branch here, and
    /// fields a branch does not set, keep their defaults, which leaves them out of the reward list
    /// later.
    /// </summary>
    private void WinReward(GameResultRewardData _data)
    {
        if (BattlePlayManager.IsSimulationMode())
        {
            // Simulation replaces the box list with one local entry: a random box with code 1 and
            // count 1. PlayResultReward shows it only if RandomBoxData resolves code 1.
            _data._resultBoxList = new List<RandomGoodsBasic>();
            RandomGoodsBasic randomGoodsBasic = new RandomGoodsBasic();
            randomGoodsBasic._code = 1;
            randomGoodsBasic._count = 1;
            randomGoodsBasic._type = (int)ElementType.ET_RANDOM_BOX;
            _data._resultBoxList.Add(randomGoodsBasic);
        }
        else if (BattlePlayManager.IsTerritorialExpansion())
        {
            _data._resultBoxList = BattlePlayManager.ResultData.GetGoodsBasicList();
            _data._resultLootingCount = BattlePlayManager.ResultData.GetRewardLootingCount();
        }
        else if (BattlePlayManager.IsEscortMode() && BattlePlayManager.GetEscortBattlePointBasic() != null)
        {
            // Escort gold is computed on the client rather than read from ResultData.
            float escortRewardGoldValue = EscortBattleInfoData.Info._rewardGoldValue;
            float escortRewardGoldConstant = EscortBattleInfoData.Info._rewardGoldConstant;
            float createValue = EscortBattleManager.GetCreateValue();
            float rewardMultiply = BattlePlayManager.GetEscortBattlePointBasic()._rewardMultiply;
            // The formula is gold = value × createValue^constant × multiply, truncated. For
            // example, value 100, createValue 2, constant 1.5 and multiply 1.2 give 100 × 2.828 ×
            // 1.2 ≈ 339.4, which becomes 339.
            _data._resultGold = (int)(escortRewardGoldValue * Mathf.Pow(createValue, escortRewardGoldConstant) * rewardMultiply);
        }
        else if (BattlePlayManager.IsCampaignSeason1BattleMode())
        {
            _data._resultGold = BattlePlayManager.ResultData.GetGold();
            _data._resultExp = BattlePlayManager.ResultData.GetUserExp();
            _data._resultBoxList = BattlePlayManager.ResultData.GetGoodsBasicList();
            // Each campaign season reports one progress step to a different mission id on a win.
            MissionManager.CompleteMission(32, 0, 1);
        }
        else if (BattlePlayManager.IsCampaignSeason2BattleMode())
        {
            _data._resultGold = BattlePlayManager.ResultData.GetGold();
            _data._resultExp = BattlePlayManager.ResultData.GetUserExp();
            _data._resultBoxList = BattlePlayManager.ResultData.GetGoodsBasicList();
            MissionManager.CompleteMission(90, 0, 1);
        }
        else if (BattlePlayManager.IsArenaBattleMode())
        {
            _data._resultGold = BattlePlayManager.ResultData.GetGold();
            _data._resultHonorPoint = BattlePlayManager.ResultData.GetHoner();
            _data._resultJewelry = BattlePlayManager.ResultData.GetJewelry();
            _data._resultBoxList = BattlePlayManager.ResultData.GetGoodsBasicList();
        }
        else if (BattlePlayManager.IsSpecialTotalMode())
        {
            _data._resultExp = BattlePlayManager.ResultData.GetUserExp();
            _data._resultGold = BattlePlayManager.ResultData.GetGold();
            _data._resultBoxList = BattlePlayManager.ResultData.GetGoodsBasicList();
        }
        else if (BattlePlayManager.IsDuelBattlePlayMode() || BattlePlayManager.IsNewStarDuelPlayMode())
        {
            _data._resultHonorPoint = BattlePlayManager.ResultData.GetHoner();
            _data._resultBoxList = BattlePlayManager.ResultData.GetGoodsBasicList();
            // The honour gained is also added to the local user data here, so the displayed total
            // changes without waiting for another refresh.
            UserDataManager.UserData.AddHonorPointByClient(_data._resultHonorPoint);
        }
        else if (BattlePlayManager.IsDevilCastleMode())
        {
            _data._resultExp = BattlePlayManager.ResultData.GetUserExp();
            _data._resultBoxList = BattlePlayManager.ResultData.GetGoodsBasicList();
        }
        else if (BattlePlayManager.IsGuildWar())
        {
            _data._resultGuildExp = BattlePlayManager.ResultData.GetGuildExp();
            _data._resultBattlePoint = BattlePlayManager.ResultData.GetGuildwarPoint();
        }
        else if (BattlePlayManager.IsWorldBossMode())
        {
            _data._resultGold = BattlePlayManager.ResultData.GetGold();
            _data._resultBoxList = BattlePlayManager.ResultData.GetGoodsBasicList();
        }
        else if (BattlePlayManager.IsArenaTournamentMode())
        {
            _data._resultBoxList = BattlePlayManager.ResultData.GetGoodsBasicList();
        }
    }

    /// <summary>
    /// Mirrors WinReward for losses. Campaign losses still pay gold, experience and boxes, and
    /// arena and duel losses apply honour locally. Escort, territory, special-rune and
    /// special-event losses add nothing.
    /// </summary>
    private void LoseReward(GameResultRewardData _data)
    {
        if (BattlePlayManager.IsCampaignBattleModeAllSeason())
        {
            _data._resultGold = BattlePlayManager.ResultData.GetGold();
            _data._resultExp = BattlePlayManager.ResultData.GetUserExp();
            _data._resultBoxList = BattlePlayManager.ResultData.GetGoodsBasicList();
        }
        else if (BattlePlayManager.IsArenaBattleMode())
        {
            _data._resultHonorPoint = BattlePlayManager.ResultData.GetHoner();
            _data._resultBoxList = BattlePlayManager.ResultData.GetGoodsBasicList();
            UserDataManager.UserData.AddHonorPointByClient(_data._resultHonorPoint);
        }
        else if (BattlePlayManager.IsSpecialTotalMode())
        {
            _data._resultBoxList = BattlePlayManager.ResultData.GetGoodsBasicList();
        }
        else if (BattlePlayManager.IsDuelBattlePlayMode() || BattlePlayManager.IsNewStarDuelPlayMode())
        {
            _data._resultHonorPoint = BattlePlayManager.ResultData.GetHoner();
            _data._resultBoxList = BattlePlayManager.ResultData.GetGoodsBasicList();
            UserDataManager.UserData.AddHonorPointByClient(_data._resultHonorPoint);
        }
        else if (BattlePlayManager.IsGuildWar())
        {
            _data._resultGuildExp = BattlePlayManager.ResultData.GetGuildExp();
            _data._resultBattlePoint = BattlePlayManager.ResultData.GetGuildwarPoint();
        }
        else if (BattlePlayManager.IsWorldBossMode())
        {
            _data._resultGold = BattlePlayManager.ResultData.GetGold();
            _data._resultBoxList = BattlePlayManager.ResultData.GetGoodsBasicList();
        }
        else if (BattlePlayManager.IsArenaTournamentMode())
        {
            _data._resultBoxList = BattlePlayManager.ResultData.GetGoodsBasicList();
        }
    }

    /// <summary>
    /// Used only for RESULT_GAME_END, which counts as a win in PlayResultReward. Only world boss
    /// mode gets any rewards from it.
    /// </summary>
    private void GameEndReward(GameResultRewardData _data)
    {
        if (BattlePlayManager.IsWorldBossMode())
        {
            _data._resultGold = BattlePlayManager.ResultData.GetGold();
            _data._resultBoxList = BattlePlayManager.ResultData.GetGoodsBasicList();
        }
    }

    /// <summary>
    /// Runs as the request completion delegate, or directly for modes with no request. It decides
    /// win or loss by comparing _resultType with the owner's team. Any result type other than the
    /// three handled leaves isWin false and the reward data at its defaults.
    /// </summary>
    private void PlayResultReward()
    {
        int ownerDieCount = BattlePlayManager.GetOwnerDieCount();
        // enemyDiedCount is how many characters the other side lost; it counts toward campaign missions on
        // both wins and losses.
        int enemyDiedCount = 0;
        // enemyDiedCount is taken from the opposing team whichever side won. RESULT_GAME_END
        // leaves it at 0.
        GameResultRewardData gameResultRewardData = new GameResultRewardData();
        bool isWin = false;
        if (this._resultType == ResultType.RESULT_BLUE_WIN)
        {
            if (BattlePlayManager.GetOwnerTeam() == TeamType.TEAM_BLUE)
            {
                isWin = true;
                enemyDiedCount = BattlePlayManager.GetDiedChar(TeamType.TEAM_RED);
                this.WinReward(gameResultRewardData);
            }
            else
            {
                enemyDiedCount = BattlePlayManager.GetDiedChar(TeamType.TEAM_BLUE);
                this.LoseReward(gameResultRewardData);
            }
        }
        else if (this._resultType == ResultType.RESULT_RED_WIN)
        {
            if (BattlePlayManager.GetOwnerTeam() == TeamType.TEAM_RED)
            {
                isWin = true;
                enemyDiedCount = BattlePlayManager.GetDiedChar(TeamType.TEAM_BLUE);
                this.WinReward(gameResultRewardData);
            }
            else
            {
                enemyDiedCount = BattlePlayManager.GetDiedChar(TeamType.TEAM_RED);
                this.LoseReward(gameResultRewardData);
            }
        }
        else if (this._resultType == ResultType.RESULT_GAME_END)
        {
            isWin = true;
            this.GameEndReward(gameResultRewardData);
        }
        // This mission counts only wins in which none of the owner's characters died, using the
        // count from BattlePlayManager rather than _ownerTeamDieCount.
        if (isWin && ownerDieCount == 0)
        {
            MissionManager.CompleteMission(51, 0, 1);
        }
        // Each entry in the owner team's character type list reports one step of mission 34, win
        // or lose. A type listed twice reports twice.
        List<int> battleCharTypeList = BattlePlayManager.GetBattleCharTypeList(BattlePlayManager.GetOwnerTeam());
        for (int i = 0; i < battleCharTypeList.Count; i++)
        {
            MissionManager.CompleteMission(34, battleCharTypeList[i], 1);
        }
        // The turn count, owner death count and raw star value are stored as they are. Only the
        // server requests clamp the stars.
        ResultData resultData = new ResultData(isWin, this._allTurnCount, ownerDieCount, this._resultStar);
        if (BattlePlayManager.IsArenaBattleMode())
        {
            resultData.AddReward(new GameRewardItem((int)ElementType.ET_EX_ARENA_TIER, ArenaManager.GetIncreaseRating(), 0, LocalTextData.GetLocalText(1406)));
        }
        if (BattlePlayManager.IsDuelBattlePlayMode())
        {
            resultData.AddReward(new GameRewardItem((int)ElementType.ET_EX_DUEL_TIER, DuelModeManager.GetIncreaseRating(), 0, LocalTextData.GetLocalText(1406)));
        }
        // Guild war items are added only for a blue win. The owner's team is not checked here.
        if (BattlePlayManager.IsGuildWar() && this._resultType == ResultType.RESULT_BLUE_WIN)
        {
            resultData.AddReward(new GameRewardItem((int)ElementType.ET_EX_GUILD_EXP, gameResultRewardData._resultGuildExp, 0, LocalTextData.GetLocalText(2994)));
            resultData.AddReward(new GameRewardItem((int)ElementType.ET_EX_GUILD_BATTLE_POINT, gameResultRewardData._resultBattlePoint, 0, LocalTextData.GetLocalText(3065)));
        }
        if (BattlePlayManager.IsDevilCastleMode())
        {
            // The devil castle score item is always added with a value of 0.
            resultData.AddReward(new GameRewardItem((int)ElementType.ET_EX_DEVIL_CASTLE_SCORE, 0, 0, LocalTextData.GetLocalText(3135)));
        }
        if (BattlePlayManager.IsTerritorialExpansion() && gameResultRewardData._resultLootingCount > 0)
        {
            resultData.AddReward(new GameRewardItem((int)ElementType.ET_RESOURCES, gameResultRewardData._resultLootingCount, TerritorialData.GetBasicList()._rewardResourceCode, LocalTextData.GetLocalText(2649)));
        }
        if (BattlePlayManager.IsNewStarDuelPlayMode())
        {
            resultData.AddReward(new GameRewardItem((int)ElementType.ET_EX_NEW_STAR_DUEL_TIER, NewStarDuelManager.GetIncreaseRating(), 0, LocalTextData.GetLocalText(1406)));
        }
        // Experience is held as an unsigned value and is cast to int for the reward item. Zero
        // experience adds no item.
        if (gameResultRewardData._resultExp > 0U)
        {
            resultData.AddReward(new GameRewardItem((int)ElementType.ET_EXP, (int)gameResultRewardData._resultExp, 0, LocalTextData.GetLocalText(1620)));
        }
        // Gold, honour and jewelry share one label text, and arena mode uses a different text from
        // every other mode.
        int index = BattlePlayManager.IsArenaBattleMode() ? 1876 : 1624;
        if (gameResultRewardData._resultGold > 0)
        {
            resultData.AddReward(new GameRewardItem((int)ElementType.ET_GOLD, gameResultRewardData._resultGold, 0, LocalTextData.GetLocalText(index)));
        }
        if (gameResultRewardData._resultHonorPoint > 0)
        {
            resultData.AddReward(new GameRewardItem((int)ElementType.ET_HONORPOINT, gameResultRewardData._resultHonorPoint, 0, LocalTextData.GetLocalText(index)));
        }
        if (gameResultRewardData._resultJewelry > 0)
        {
            resultData.AddReward(new GameRewardItem((int)ElementType.ET_JEWELRY, gameResultRewardData._resultJewelry, 0, LocalTextData.GetLocalText(index)));
        }
        // Only random-box entries whose code resolves to a RandomBoxBasic become items, each with
        // a count of 0 and the box's display name. All other entry types are skipped here.
        if (gameResultRewardData._resultBoxList.Count > 0)
        {
            int j = 0;
            int count = gameResultRewardData._resultBoxList.Count;
            while (j < count)
            {
                if (gameResultRewardData._resultBoxList[j]._type == (int)ElementType.ET_RANDOM_BOX)
                {
                    RandomBoxBasic randomBoxBasic = RandomBoxData.GetRandomBoxBasic(gameResultRewardData._resultBoxList[j]._code);
                    if (randomBoxBasic != null)
                    {
                        resultData.AddReward(new GameRewardItem(gameResultRewardData._resultBoxList[j]._type, 0, gameResultRewardData._resultBoxList[j]._code, randomBoxBasic._nameNoneBB));
                    }
                }
                j++;
            }
        }
        // World boss mode shows the point item only when the clear message type is WBBCMT_NONE,
        // while training mode always shows it.
        if (BattlePlayManager.IsWorldBossMode())
        {
            if (WorldBossManager.BattleClearMsgType == WorldBossBattleClearMsgType.WBBCMT_NONE)
            {
                resultData.AddReward(new GameRewardItem((int)ElementType.ET_EX_WORLD_BOSS_POINT, 0, 0, LocalTextData.GetLocalText(2762)));
            }
        }
        else if (BattlePlayManager.IsWorldBossTrainingMode())
        {
            resultData.AddReward(new GameRewardItem((int)ElementType.ET_EX_WORLD_BOSS_POINT, 0, 0, LocalTextData.GetLocalText(2762)));
        }
        // The reward list is sent at this point. The arena tournament items below are added to the
        // same ResultData object after this send.
        base.gameObject.SendMessage("BattleResultReward", resultData);
        if (BattlePlayManager.IsTerritorialExpansion())
        {
            TerritoryInvenBasic territoryInvenBasic = BattlePlayManager.GetTerritoryInvenBasic();
            if (territoryInvenBasic != null)
            {
                BattlePlayManager.GetBattleRecordData().SetBattleWinner(this._resultType);
                BattlePlayManager.GetBattleRecordData().SetBattleTerritoryObjectIndex(territoryInvenBasic.GetObjectIndex());
            }
        }
        else if (BattlePlayManager.IsCampaignBattleModeAllSeason())
        {
            // Campaign modes report every enemy death toward mission 20, on a win or a loss, and
            // skip the call when no enemies died.
            if (enemyDiedCount > 0)
            {
                MissionManager.CompleteMission(20, 0, enemyDiedCount);
            }
        }
        else if (BattlePlayManager.IsSpecialRuneMode())
        {
            if (isWin)
            {
                MissionManager.CompleteMission(37, 0, 1);
                // The second mission call is keyed by the special mode battle's index, so each
                // special stage tracks its wins separately. The same pattern applies to growth
                // mode below.
                MissionManager.CompleteMission(38, BattlePlayManager.GetSpecialModeBattleBasic()._index, 1);
            }
        }
        else if (BattlePlayManager.IsSpecialGrowthMode())
        {
            if (isWin)
            {
                MissionManager.CompleteMission(39, 0, 1);
                MissionManager.CompleteMission(40, BattlePlayManager.GetSpecialModeBattleBasic()._index, 1);
            }
        }
        else if (BattlePlayManager.IsArenaTournamentMode())
        {
            int titleWinCount = ArenaTournamentManager.ArenaTournamentInfo.WinCount;
            string titleText = string.Empty;
            // At or above one less than the maximum win count, the final title text is used with
            // the unadjusted WinCount. Below that, a win lowers the count by one before the title
            // lookup. For example, with a maximum of 5 and a WinCount of 3 on a win, 3 < 4, so the
            // lookup uses 2.
            if (titleWinCount >= ArenaTournamentData.GetMaxWinCount() - 1)
            {
                titleText = LocalTextData.GetLocalText(1941).Replace("@", ArenaTournamentData.GetResultTitleByWinCount(ArenaTournamentManager.ArenaTournamentInfo.WinCount));
            }
            else
            {
                if ((BattlePlayManager.GetOwnerTeam() == TeamType.TEAM_BLUE && this._resultType == ResultType.RESULT_BLUE_WIN) || (BattlePlayManager.GetOwnerTeam() == TeamType.TEAM_RED && this._resultType == ResultType.RESULT_RED_WIN))
                {
                    titleWinCount--;
                }
                titleText = LocalTextData.GetLocalText(1914).Replace("@", ArenaTournamentData.GetResultTitleByWinCount(titleWinCount));
            }
            // Unlike the general box loop above, this adds every tournament entry whatever its
            // type, keeps its count, and labels it with the title text.
            int k = 0;
            int count2 = gameResultRewardData._resultBoxList.Count;
            while (k < count2)
            {
                resultData.AddReward(new GameRewardItem(gameResultRewardData._resultBoxList[k]._type, gameResultRewardData._resultBoxList[k]._count, gameResultRewardData._resultBoxList[k]._code, titleText));
                k++;
            }
        }
        BattleSummaryManager.SortList();
        this.CheckNewAlramList();
    }

    /// <summary>
    /// When UserDataManager flags it, sends a ConnectEventCheck request with no completion
    /// delegate, so nothing here waits for or reacts to its reply.
    /// </summary>
    private void CheckNewAlramList()
    {
        if (UserDataManager.IsConnectEventCheck())
        {
            WebServerModule.instance.Request(new ConnectEventCheck(true, null));
        }
    }

    /// <summary>
    /// The teardown for an arena opponent who gives up. It repeats PlayEndProcess's UI steps with
    /// no half-second wait and no server request. It does not set _gameEnd, so SetGameEnd can still
    /// run afterwards.
    /// </summary>
    private void GameEndArenaEnemyGiveUp()
    {
        base.gameObject.SendMessage("SetEnemyGiveUpGameEnd");
        BattlePlayManager.IsApplicationPause = false;
        BattlePlayManager.SetBattlePlayStateType(BattlePlayStateType.BPST_BATTLE_RESULT);
        UIDisableManager.SetBattlResult();
        if (this._objectWidgetMain.activeInHierarchy)
        {
            this._objectWidgetMain.SendMessage("SetHide");
        }
        if (this._objectWidgetCharGrid.activeInHierarchy)
        {
            this._objectWidgetCharGrid.SendMessage("SetHide");
        }
        base.gameObject.SendMessage("StartBlindOut");
        base.gameObject.SendMessage("OnInActiveObject");
        // The star message is sent with GameUtil.ParseInt(0) instead of _resultStar.
        base.gameObject.SendMessage("BattleResultStar", GameUtil.ParseInt(0));
        base.gameObject.SendMessage("SetGameResultStep", GameResultStepManagerState.GRSM_BATTLE_SCRIPT_S);
    }

    /// <summary>
    /// A reduced PlayResultReward for the give-up path. It needs _resultType set first, and a
    /// result that is neither blue win nor red win counts as a loss. It records no mission progress
    /// and handles only arena and arena tournament modes.
    /// </summary>
    private void ArenaEnemyGiveUpResultReward()
    {
        GameResultRewardData gameResultRewardData = new GameResultRewardData();
        bool isWin = false;
        if (this._resultType == ResultType.RESULT_BLUE_WIN)
        {
            if (BattlePlayManager.GetOwnerTeam() == TeamType.TEAM_BLUE)
            {
                isWin = true;
                this.WinReward(gameResultRewardData);
            }
            else
            {
                this.LoseReward(gameResultRewardData);
            }
        }
        else if (this._resultType == ResultType.RESULT_RED_WIN)
        {
            if (BattlePlayManager.GetOwnerTeam() == TeamType.TEAM_RED)
            {
                isWin = true;
                this.WinReward(gameResultRewardData);
            }
            else
            {
                this.LoseReward(gameResultRewardData);
            }
        }
        // The turn count, death count and stars are all 0, because a give-up result does not use
        // the battle's own statistics.
        ResultData resultData = new ResultData(isWin, 0, 0, 0);
        if (BattlePlayManager.IsArenaBattleMode())
        {
            resultData.AddReward(new GameRewardItem((int)ElementType.ET_EX_ARENA_TIER, ArenaManager.GetIncreaseRating(), 0, LocalTextData.GetLocalText(1406)));
            if (gameResultRewardData._resultGold > 0)
            {
                resultData.AddReward(new GameRewardItem((int)ElementType.ET_GOLD, gameResultRewardData._resultGold, 0, LocalTextData.GetLocalText(1876)));
            }
            if (gameResultRewardData._resultHonorPoint > 0)
            {
                resultData.AddReward(new GameRewardItem((int)ElementType.ET_HONORPOINT, gameResultRewardData._resultHonorPoint, 0, LocalTextData.GetLocalText(1876)));
            }
            if (gameResultRewardData._resultJewelry > 0)
            {
                resultData.AddReward(new GameRewardItem((int)ElementType.ET_JEWELRY, gameResultRewardData._resultJewelry, 0, LocalTextData.GetLocalText(1876)));
            }
            if (gameResultRewardData._resultBoxList.Count > 0)
            {
                int i = 0;
                int count = gameResultRewardData._resultBoxList.Count;
                while (i < count)
                {
                    if (gameResultRewardData._resultBoxList[i]._type == (int)ElementType.ET_RANDOM_BOX)
                    {
                        RandomBoxBasic randomBoxBasic = RandomBoxData.GetRandomBoxBasic(gameResultRewardData._resultBoxList[i]._code);
                        if (randomBoxBasic != null)
                        {
                            resultData.AddReward(new GameRewardItem(gameResultRewardData._resultBoxList[i]._type, 0, gameResultRewardData._resultBoxList[i]._code, randomBoxBasic._nameNoneBB));
                        }
                    }
                    i++;
                }
            }
        }
        else if (BattlePlayManager.IsArenaTournamentMode())
        {
            int titleWinCount = ArenaTournamentManager.ArenaTournamentInfo.WinCount;
            string titleText = string.Empty;
            if (titleWinCount >= ArenaTournamentData.GetMaxWinCount() - 1)
            {
                titleText = LocalTextData.GetLocalText(1941).Replace("@", ArenaTournamentData.GetResultTitleByWinCount(ArenaTournamentManager.ArenaTournamentInfo.WinCount));
            }
            else
            {
                if ((BattlePlayManager.GetOwnerTeam() == TeamType.TEAM_BLUE && this._resultType == ResultType.RESULT_BLUE_WIN) || (BattlePlayManager.GetOwnerTeam() == TeamType.TEAM_RED && this._resultType == ResultType.RESULT_RED_WIN))
                {
                    titleWinCount--;
                }
                titleText = LocalTextData.GetLocalText(1914).Replace("@", ArenaTournamentData.GetResultTitleByWinCount(titleWinCount));
            }
            int j = 0;
            int count2 = gameResultRewardData._resultBoxList.Count;
            while (j < count2)
            {
                resultData.AddReward(new GameRewardItem(gameResultRewardData._resultBoxList[j]._type, gameResultRewardData._resultBoxList[j]._count, gameResultRewardData._resultBoxList[j]._code, titleText));
                j++;
            }
        }
        base.gameObject.SendMessage("BattleResultReward", resultData);
        BattleSummaryManager.SortList();
        this.CheckNewAlramList();
    }

    /// <summary>
    /// Hidden at battle end, but only if it is active at that time.
    /// </summary>
    public GameObject _objectWidgetMain;

    public GameObject _objectWidgetCharGrid;

    /// <summary>
    /// The parent transform for the history-replay end panel, which is positioned at the parent's
    /// local origin with unit scale.
    /// </summary>
    public Transform _transformHistoryResultParent;

    private int _allTurnCount;

    private int _ownerTeamDieCount;

    /// <summary>
    /// Captured once in SetGameEnd and used by both the star message and the server requests.
    /// </summary>
    private int _resultStar;

    private ResultType _resultType;

    /// <summary>
    /// The one-shot latch that keeps SetGameEnd from starting a second result flow.
    /// </summary>
    private bool _gameEnd;

    private Transform _transformDiedChar;
}
