/// <summary>
/// One unlock step of the lobby: it opens once the campaign is past _openCampaignStageNum.
/// </summary>
public class UiBanBasic
{
    public int _openCampaignStageNum;
}
