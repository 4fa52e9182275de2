/*
 * Sets up the battle start button for the current battle mode: the cost icon and count, count
 * colors that depend on whether the player can afford the cost, the title and possession labels,
 * and a disabled title when play is not possible. SetButton picks the first matching mode and then
 * starts CheckMovementChange. That coroutine polls the player's movement every second and reruns
 * SetButton when the value changes. SetBattleStartEvent plays the currency effect with the same
 * icon and cost that SetButton shows for the paying modes.
 */
using UnityEngine;
using System.Collections;

public class BattleReadyExtendStartButton : MonoBehaviour
{
    public GameObject       _objectIcon;
    public GameObject       _objectCount;
    public GameObject       _objectStartText;
    public GameObject       _objectCurrencyEffect;

    public GameObject       _objectDisableTitle;
    public BoxCollider      _boxCollider;

    public UILabel          _labelTitle;
    public UILabel          _labelPossesion;

    public Color            _normalColorTop;
    public Color            _normalColorBot;

    public Color            _emptyColorTop;
    public Color            _emptyColorBot;

    /// <summary>
    /// Sprite paths sent through ChangeSpriteByPath and reused by the currency effect; campaign and
    /// special modes share one path.
    /// </summary>
    private readonly string TERRITORY_CURRENCY = "TerritorialGUI1*currency_territorial";
    private readonly string CAMPAIGN_CURRENCY = "GUI1*icon_hoof";
    private readonly string SPECIALMODE_CURRENCY = "GUI1*icon_hoof";
    private readonly string EMPTY_IMG = "GUI1*tab_normal";
    
    void OnDisable()
    {
        // Stops the movement poller while disabled; it only restarts when SetButton runs again.
        StopAllCoroutines();
    }

    private void SetButton()
    {
        // These resets come first because several branches below disable the collider, show the
        // disabled title or replace the title text.
        if(_boxCollider != null)
        {
            _boxCollider.enabled = true;
        }

        if(_objectDisableTitle != null)
        {
            _objectDisableTitle.SetActive(false);
        }

        _labelTitle.text = LocalTextData.GetLocalText(10188);

		// Modes are checked in order and the first match wins; if none matches, only the resets,
		// Sort and the poller run.
		if(BattlePlayManager.IsCampaignBattleModeAllSeason() == true)
		{
			CampaignModeBattleBasic campaignModeBattleBasic = BattlePlayManager.GetCampaignModeBattleBasic();
			if(campaignModeBattleBasic == null)
			{
				// Hides the button, but the possession label below is still set and polling still
				// starts.
				gameObject.SetActive(false);
			}
			else
			{
				// The cost depends on the chapter level selected for this season.
				int _movementCount = campaignModeBattleBasic.GetMovement( UserCampaignManager.GetSelectChapterLevel(campaignModeBattleBasic._seasonType) );
				
	            _objectIcon.SendMessage("ChangeSpriteByPath", CAMPAIGN_CURRENCY);
	            _objectCount.SendMessage("SetText", string.Format("{0}", _movementCount));

	            _labelTitle.gameObject.SetActive(true);

	            // Normal gradient when affordable; for example, a cost of 6 with 10 owned is
	            // normal, and a cost of 12 uses the empty colors.
	            if(_movementCount <= UserDataManager.UserData.GetMovement())
	            {
	                _objectCount.SendMessage("SetTextTopGradation", _normalColorTop);
	                _objectCount.SendMessage("SetTextBottomGradation", _normalColorBot);
	            }
	            else
	            {
	                _objectCount.SendMessage("SetTextTopGradation", _emptyColorTop);
	                _objectCount.SendMessage("SetTextBottomGradation", _emptyColorBot);
	            }
			}

            _labelPossesion.text = LocalTextData.GetLocalText(222) + " " + UserDataManager.UserData.GetMovement().ToString();
		}
		else if(BattlePlayManager.IsTerritorialExpansion() == true)
		{
            TerritoryInvenBasic territoryInvenBasic = BattlePlayManager.GetTerritoryInvenBasic();
            if(territoryInvenBasic == null)
            {
                gameObject.SetActive(false);
            }

            _objectIcon.SendMessage("ChangeSpriteByPath", TERRITORY_CURRENCY);
		    // Territorial battles always cost one.
		    _objectCount.SendMessage("SetText", "1");

            _labelTitle.gameObject.SetActive(true);
		    _labelPossesion.gameObject.SetActive(true);
		    // Shows today's territory clear count directly after the caption, with no space as
		    // used in the campaign branch.
		    _labelPossesion.text = string.Format("{0}{1}", LocalTextData.GetLocalText(222), UserDataManager.DailyData.GetTerritoryClearCount());
		}
        else if(BattlePlayManager.IsSpecialRuneMode() == true || BattlePlayManager.IsSpecialEventMode() == true)
        {
            SpecialModeBattleBasic specialModeBattleBasic = BattlePlayManager.GetSpecialModeBattleBasic();
            if(specialModeBattleBasic == null)
            {
                gameObject.SetActive(false);
            }
            else
            {
				// Special modes use a flat movement cost with no chapter level.
				int _movementCount = specialModeBattleBasic._movement;
				
	            _objectIcon.SendMessage("ChangeSpriteByPath", SPECIALMODE_CURRENCY);
	            _objectCount.SendMessage("SetText", string.Format("{0}", _movementCount));

	            if(_movementCount <= UserDataManager.UserData.GetMovement())
	            {
	                _objectCount.SendMessage("SetTextTopGradation", _normalColorTop);
	                _objectCount.SendMessage("SetTextBottomGradation", _normalColorBot);
	            }
	            else
	            {
	                _objectCount.SendMessage("SetTextTopGradation", _emptyColorTop);
	                _objectCount.SendMessage("SetTextBottomGradation", _emptyColorBot);
	            }
            }

            _labelPossesion.text = LocalTextData.GetLocalText(222) + " " + UserDataManager.UserData.GetMovement().ToString();
        }
        else if(BattlePlayManager.IsSpecialGrowthMode() == true)
        {
            // Growth mode has three states: wins left shows the count with a blank icon, a reserve
            // count offers a purchase with its price, and otherwise the disabled title is shown.
            if(UserDataManager.DailyData.GetGrowthModeWinLimitCount() > 0)
            {
                _objectCount.SetActive(false);
                _objectIcon.SetActive(true);
                _objectIcon.SendMessage("ChangeSpriteByPath", EMPTY_IMG);
                _objectIcon.SendMessage("MakePixelPerfect");
                
                _labelPossesion.gameObject.SetActive(true);
                // The "@" in the localized text is replaced by the remaining win count.
                _labelPossesion.text = LocalTextData.GetLocalText(2440).Replace("@", UserDataManager.DailyData.GetGrowthModeWinLimitCount().ToString());
            }
            else if(UserDataManager.DailyData.GetGrowthModeWinLimitReserveCount() > 0)
            {
                _labelPossesion.gameObject.SetActive(false);
                _labelTitle.gameObject.SetActive(true);
                _labelTitle.text = LocalTextData.GetLocalText(2445);

                _objectIcon.SetActive(true);
                _objectCount.SetActive(true);
                // The purchase price icon and amount come from the play limit data.
                _objectIcon.SendMessage("ChangeSpriteByPath", ElementResourceData.GetElementResourceIconPath(ModePlayLimitData.Data._growthModePlayCountInitBuyType, ModePlayLimitData.Data._growthModePlayCountInitBuyCode));
                _objectCount.SendMessage("SetText", string.Format("{0}", ModePlayLimitData.Data._growthModePlayCountInitBuyCount));
            }
            else
            {
                _objectIcon.SetActive(false);
                _objectCount.SetActive(false);
                _labelTitle.gameObject.SetActive(false);
                _labelPossesion.gameObject.SetActive(false);
                
                if(_objectDisableTitle != null)
                {
                    _objectDisableTitle.SetActive(true);
                    _objectDisableTitle.SendMessage("SetText", LocalTextData.GetLocalText(2443));
                }
            }
        }
        else if(BattlePlayManager.IsEscortMode() == true)
        {
            _objectIcon.SetActive(false);
            _objectCount.SetActive(false);
            // Centers the start text, since neither icon nor count is shown.
            _objectStartText.transform.localPosition = Vector3.zero;
            
            _labelPossesion.text = LocalTextData.GetLocalText(222) + " " + UserDataManager.UserData.GetMovement().ToString();
        }
        else if( BattlePlayManager.IsDevilCastleMode() == true )
        {
            _objectIcon.SetActive(false);
            _objectCount.SetActive(false);
            
            _labelPossesion.gameObject.SetActive(false);
            _labelTitle.gameObject.SetActive(true);
        }
        else if(BattlePlayManager.IsGuildWar() == true)
        {
            _objectCount.SetActive(false);
            
            _labelTitle.gameObject.SetActive(true);
            
            _objectIcon.SetActive(true);
            _objectIcon.SendMessage("ChangeSpriteByPath", EMPTY_IMG);
            _objectIcon.SendMessage("MakePixelPerfect");
            
            string sendText = LocalTextData.GetLocalText(3096);
            // Remaining attacks equal the guild allowance minus the owner's attacks, floored at
            // zero; 3 allowed and 5 used gives 0.
            var remainCount = Mathf.Max(0, (GuildInfoData.GetGuildBattleModeData()._guildBattleMembersAttackCount - GuildwarMapManager.GetAttackCountByOwner()));
            
            sendText = sendText.Replace("@", remainCount.ToString());

            _labelPossesion.gameObject.SetActive(true);
            _labelPossesion.text = sendText;
        }
        else if(BattlePlayManager.IsWorldBossMode() == true)
        {
            int remainPlayCount = WorldBossManager.UserInfo.DailyPlayCount;

            // A defeated boss takes precedence over any remaining play count.
            if(WorldBossManager.BossInfo.CurrentHealth <= 0)
            {
                _objectIcon.SetActive(false);
                _objectCount.SetActive(false);
                
                _labelTitle.gameObject.SetActive(false);
                _labelPossesion.gameObject.SetActive(true);

                _labelPossesion.text = LocalTextData.GetLocalText(2787);
            }
            else if(remainPlayCount > 0)
            {
                _objectCount.SetActive(false);
                
                _labelTitle.gameObject.SetActive(true);
                
                _objectIcon.SetActive(true);
                _objectIcon.SendMessage("ChangeSpriteByPath", EMPTY_IMG);
                _objectIcon.SendMessage("MakePixelPerfect");
                
                _labelPossesion.gameObject.SetActive(true);
                _labelPossesion.text = LocalTextData.GetLocalText(2779).Replace("@", remainPlayCount.ToString());
            }
            else
            {
                _objectIcon.SetActive(false);
                _objectCount.SetActive(false);
                
                _labelTitle.gameObject.SetActive(false);
                _labelPossesion.gameObject.SetActive(false);

                // This branch requires _objectDisableTitle to be assigned.
                _objectDisableTitle.SetActive(true);
                _objectDisableTitle.SendMessage("SetText", LocalTextData.GetLocalText(2443));
                // SetSelected is delivered by name to the components on this GameObject.
                gameObject.SendMessage("SetSelected", false);
            }
        }
        else if(BattlePlayManager.IsPartyRaidMode() == true)
        {
            PartyInvenBasic partyInvenBasic = BattlePlayManager.GetPartyInvenBasic();
            if(partyInvenBasic == null)
            {
                gameObject.SetActive(false);
                return;
            }
            
            // The button is playable only when the party's current wave equals the wave the UI
            // shows.
            if(partyInvenBasic.CurrentWave == PartyRaidManager.CurrentUIDisplayWave)
            {
                _objectIcon.SetActive(true);
                _objectIcon.SendMessage("ChangeSpriteByPath", ElementResourceData.GetElementResourceIconPath(18, 0));

                // The AP cost defaults to 1 when the battle or level data is missing.
                int ap = 1;
                PartyRaidBattleBasic pb = PartyRaidData.GetPartyRaidBattleBasicByIndex(partyInvenBasic.DungeonIndex);
                if(pb != null)
                {
                    PartyRaidBattleLevelBasic plb = pb.GetPartyRaidBattleLevelBasic(partyInvenBasic.DungeonLevel);
                    if(plb != null)
                    {
                        ap = plb._usePartyRaidAp;
                    }
                }
                
                _objectCount.SetActive(true);
                _objectCount.SendMessage("SetText", ap.ToString());

                _labelTitle.gameObject.SetActive(true);
                // The possession text is still written even though the label is hidden.
                _labelPossesion.gameObject.SetActive(false);
                _labelPossesion.text = string.Format("{0}{1}", LocalTextData.GetLocalText(222), UserDataManager.DailyData.GetPartyRaidPlayCount());
                gameObject.SendMessage("SetSelected", true);
            }
            else
            {
                _objectIcon.SetActive(false);
                _objectCount.SetActive(false);
                
                _labelTitle.gameObject.SetActive(false);
                _labelPossesion.gameObject.SetActive(false);

                _objectDisableTitle.SetActive(true);
                _objectDisableTitle.SendMessage("SetText", LocalTextData.GetLocalText(6683));
                
                if(_boxCollider != null)
                {
                    // Blocks presses; the next SetButton call enables the collider again.
                    _boxCollider.enabled = false;
                }

                gameObject.SendMessage("SetSelected", false);
            }
        }
        else if( BattlePlayManager.IsWorldBossTrainingMode() == true )
        {
            _objectIcon.SetActive( false );
            _objectCount.SetActive( false );
            
            _labelPossesion.gameObject.SetActive( false );
            _labelTitle.gameObject.SetActive( true );
            gameObject.SendMessage( "SetSelected", true );
        }

        // Lets components on this object re-lay out after the visibility changes.
        gameObject.SendMessage("Sort");
        // Stopping first keeps a single poller, started with the movement value at this moment.
        StopAllCoroutines();
        StartCoroutine("CheckMovementChange", UserDataManager.UserData.GetMovement());
    }

    /// <summary>
    /// Only campaign, territorial, special and party raid modes play the effect; any other mode
    /// does nothing.
    /// </summary>
    private void SetBattleStartEvent()
    {
        if(BattlePlayManager.IsCampaignBattleModeAllSeason() == true)
        {
            _objectCurrencyEffect.SetActive(true);

            CampaignModeBattleBasic campaignModeBattleBasic = BattlePlayManager.GetCampaignModeBattleBasic();
            if(campaignModeBattleBasic == null)
            {
                gameObject.SetActive(false);
                return;
            }

            _objectCurrencyEffect.SendMessage("StartEffect", new BattleReadyExtendCurrencyEffectData(
                                                                CAMPAIGN_CURRENCY, 
                                                                campaignModeBattleBasic.GetMovement(UserCampaignManager.GetSelectChapterLevel(campaignModeBattleBasic._seasonType))));
        }
		else if(BattlePlayManager.IsTerritorialExpansion() == true)
		{
            TerritoryInvenBasic territoryInvenBasic = BattlePlayManager.GetTerritoryInvenBasic();
            if(territoryInvenBasic == null)
            {
                gameObject.SetActive(false);
                return;
            }

            _objectCurrencyEffect.SetActive(true);
            // Matches the fixed territorial cost of one shown by SetButton.
            _objectCurrencyEffect.SendMessage("StartEffect", new BattleReadyExtendCurrencyEffectData(TERRITORY_CURRENCY, 1));
		}
        else if(BattlePlayManager.IsSpecialRuneMode() == true || BattlePlayManager.IsSpecialEventMode() == true)
        {
            _objectCurrencyEffect.SetActive(true);

            SpecialModeBattleBasic specialModeBattleBasic = BattlePlayManager.GetSpecialModeBattleBasic();
            if(specialModeBattleBasic == null)
            {
                gameObject.SetActive(false);
                return;
            }
			
			int _movementCount = specialModeBattleBasic._movement;

            _objectCurrencyEffect.SendMessage("StartEffect", new BattleReadyExtendCurrencyEffectData(SPECIALMODE_CURRENCY, _movementCount));
        }
        else if(BattlePlayManager.IsPartyRaidMode() == true)
        {
            PartyInvenBasic partyInvenBasic = BattlePlayManager.GetPartyInvenBasic();
            if(partyInvenBasic == null)
            {
                gameObject.SetActive(false);
                return;
            }

            int ap = 1;
            PartyRaidBattleBasic pb = PartyRaidData.GetPartyRaidBattleBasicByIndex(partyInvenBasic.DungeonIndex);
            if(pb != null)
            {
                PartyRaidBattleLevelBasic plb = pb.GetPartyRaidBattleLevelBasic(partyInvenBasic.DungeonLevel);
                if(plb != null)
                {
                    ap = plb._usePartyRaidAp;
                }
            }
            
            _objectCurrencyEffect.SetActive(true);
            _objectCurrencyEffect.SendMessage("StartEffect", new BattleReadyExtendCurrencyEffectData(ElementResourceData.GetElementResourceIconPath(18, 0), ap));
        }
    }
	
	/// <summary>
	/// Polls once a second; if started at 10 and movement drops to 4, the loop exits and SetButton
	/// rebuilds the button and starts a new poller with 4.
	/// </summary>
	IEnumerator CheckMovementChange(int _movement)
	{
		while(true)
		{
			if(_movement != UserDataManager.UserData.GetMovement())
			{
				break;
			}
			
			yield return new WaitForSeconds(1.0f);
		}
		
		SetButton();
	}
}
