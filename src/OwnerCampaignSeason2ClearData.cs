/*
 * Season-1 counterpart of the campaign clear list: stores each stage record from the reply under
 * season 1, then refreshes that season's new-stage markers.
 */
using System;

public class OwnerCampaignSeason2ClearData : WebRequestBasic
{
    /// <summary>
    /// Season index 1, passed to every store and marker call below.
    /// </summary>
    private int _seasonNum = 1;

    public OwnerCampaignSeason2ClearData(WebRequestBasic.RequestCompleteDelegate _onDelegate) : base("userCampaignSeason2List", _onDelegate)
    {
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int result = Convert.ToInt32(base.GetJsonToString(_json, "result"));
        if (result == 0)
        {
            for (int i = 0; i < _json.Count; i++)
            {
                JSONObject stageJson = _json[i];
                // A child counts as a stage record only if it has campaign_level. The result field
                // and other fields are skipped.
                if (stageJson.GetField("campaign_level") != null)
                {
                    UserCampaignManager.SetStageClearData(this._seasonNum, new StageClearData(Convert.ToInt32(base.GetJsonToString(stageJson, "campaign_level")), Convert.ToInt32(base.GetJsonToString(stageJson, "campaign_number")), Convert.ToInt32(base.GetJsonToString(stageJson, "campaign_stars"))));
                }
            }
            // These calls run after the loop, so the markers reflect every stored record.
            IssueManager.LoadCampaignStageNew(this._seasonNum);
            IssueManager.CheckCampaignStageNew(this._seasonNum);
        }
        return base.RequestComplete(result);
    }
}
