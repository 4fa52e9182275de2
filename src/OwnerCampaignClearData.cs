/*
 * Loads the season-0 campaign clear records from the reply into UserCampaignManager and then
 * refreshes that season's new-stage markers.
 */
using System;

public class OwnerCampaignClearData : WebRequestBasic
{
    public OwnerCampaignClearData(WebRequestBasic.RequestCompleteDelegate _onDelegate) : base("userCampaignList", _onDelegate)
    {
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int result = Convert.ToInt32(base.GetJsonToString(_json, "result"));
        // The season is fixed at 0 here; the season-1 counterpart uses 1.
        int seasonNum = 0;
        if (result == 0)
        {
            for (int i = 0; i < _json.Count; i++)
            {
                JSONObject stageJson = _json[i];
                // Only children with campaign_level count as stage records, each giving level,
                // stage number and stars.
                if (stageJson.GetField("campaign_level") != null)
                {
                    UserCampaignManager.SetStageClearData(seasonNum, new StageClearData(Convert.ToInt32(base.GetJsonToString(stageJson, "campaign_level")), Convert.ToInt32(base.GetJsonToString(stageJson, "campaign_number")), Convert.ToInt32(base.GetJsonToString(stageJson, "campaign_stars"))));
                }
            }
            // The markers are loaded and checked after every record is stored, so they see the
            // full set.
            IssueManager.LoadCampaignStageNew(seasonNum);
            IssueManager.CheckCampaignStageNew(seasonNum);
        }
        return base.RequestComplete(result);
    }
}
