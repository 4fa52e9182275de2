/*
 * Applies the player's season-0 campaign progress after a successful reply. It reinitialises
 * campaign state and stores the reached stage number for each of the three difficulty slots. It
 * then reloads the season's locally saved story, chapter and last-play state and runs the
 * hard-mode open check.
 */
using System;

public class OwnerCampaignData : WebRequestBasic
{
    /// <summary>
    /// This field is never assigned, so it stays 0 and every call below targets season 0.
    /// </summary>
    private int _seasonNum;

    public OwnerCampaignData(WebRequestBasic.RequestCompleteDelegate _onDelegate) : base("userCampaignData", _onDelegate)
    {
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int result = Convert.ToInt32(base.GetJsonToString(_json, "result"));
        if (result == 0)
        {
            // These two calls run before any per-season write. Only this season-0 request makes
            // them; the season-1 data request skips them.
            UserCampaignManager.ReGameInit();
            UserCampaignManager.LoadLastSelectModeSeason();
            // campaign_level1 to campaign_level3 map to difficulty slots 0 to 2.
            UserCampaignManager.SetStageNumber(this._seasonNum, 0, Convert.ToInt32(base.GetJsonToString(_json, "campaign_level1")));
            UserCampaignManager.SetStageNumber(this._seasonNum, 1, Convert.ToInt32(base.GetJsonToString(_json, "campaign_level2")));
            UserCampaignManager.SetStageNumber(this._seasonNum, 2, Convert.ToInt32(base.GetJsonToString(_json, "campaign_level3")));
            UserCampaignManager.LoadCampaignStoryPrefs(this._seasonNum);
            UserCampaignManager.LoadChapterStatePrefs(this._seasonNum);
            UserCampaignManager.LoadLastPlayStagePrefs(this._seasonNum);
            UserCampaignManager.CheckNewHardOpen(this._seasonNum, false);
        }
        return base.RequestComplete(result);
    }
}
