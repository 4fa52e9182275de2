/*
 * History tab of the party raid screens. Awake writes help text 6526 with the reward hour in place
 * of "@". Selecting the tab or pressing refresh requests history data, after which the grid is
 * initialised for the history type.
 */
using UnityEngine;

public class PartyRaidHistoryTabContain : MonoBehaviour {
    public GameObject _objectItemGrid;
    public GameObject _objectHelpText;
    
    private void Awake()
    {
        _objectHelpText.SendMessage("SetText", LocalTextData.GetLocalText(6526).Replace("@", PartyRaidData.Data._getRewardHour.ToString()));
    }
    
    public void OnClickRefresh()
    {
        RequestHistoryDataRequest();
    }
    
    private void RequestHistoryDataRequest() {
        WebServerModule.instance.Request(new PartyRaidHistoryDataRequest(OnCompletePartyListRequest, false));
    }
    
    private void OnCompletePartyListRequest() {
        _objectItemGrid.SendMessage("Initialize", GameUtil.ParseInt(PartyRaidInfoType.PRIT_HISTORY));
    }
    
    private void SelectWindow()
    {
        RequestHistoryDataRequest();
    }
    
    private void UnSelectWindow()
    {
        
    }
}
