/*
 * Applies season-1 campaign progress: stores the reached stage number for the three difficulty
 * slots and reloads the season's locally saved story, chapter and last-play state. Unlike the
 * season-0 data request, it does not reinitialise campaign state first.
 */
using System;

public class OwnerCampaignSeason2Data : WebRequestBasic
{
    private int _seasonNum = 1;

    public OwnerCampaignSeason2Data(WebRequestBasic.RequestCompleteDelegate _onDelegate) : base("userCampaignSeason2Data", _onDelegate)
    {
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int result = Convert.ToInt32(base.GetJsonToString(_json, "result"));
        if (result == 0)
        {
            // Slots 0, 1 and 2 take campaign_level1, campaign_level2 and campaign_level3.
            UserCampaignManager.SetStageNumber(this._seasonNum, 0, Convert.ToInt32(base.GetJsonToString(_json, "campaign_level1")));
            UserCampaignManager.SetStageNumber(this._seasonNum, 1, Convert.ToInt32(base.GetJsonToString(_json, "campaign_level2")));
            UserCampaignManager.SetStageNumber(this._seasonNum, 2, Convert.ToInt32(base.GetJsonToString(_json, "campaign_level3")));
            UserCampaignManager.LoadCampaignStoryPrefs(this._seasonNum);
            UserCampaignManager.LoadChapterStatePrefs(this._seasonNum);
            UserCampaignManager.LoadLastPlayStagePrefs(this._seasonNum);
            // The hard-mode open check runs last, with false, after the season's progress and
            // saved state are loaded.
            UserCampaignManager.CheckNewHardOpen(this._seasonNum, false);
        }
        return base.RequestComplete(result);
    }
}
