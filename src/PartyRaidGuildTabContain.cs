/*
 * Guild tab of the party raid list. When selected without a guild, it shows empty text 6535 and
 * initialises the grid for the guild type with no request. With a guild, it requests the guild
 * party list and initialises the grid when the request completes. Refresh repeats the request, and
 * UnSelectWindow does nothing.
 */
using UnityEngine;

public class PartyRaidGuildTabContain : MonoBehaviour {
    public GameObject _objectItemGrid;
    public GameObject _objectEmptyText;
    
    public void OnClickRefresh()
    {
        RequestGuildPartyDataList();
    }
    
    private void SelectWindow()
    {
        if(!GuildManager.IsGuild()) {
            _objectEmptyText.SetActive(true);
            _objectEmptyText.SendMessage("SetText", LocalTextData.GetLocalText(6535));
            _objectItemGrid.SendMessage("Initialize", GameUtil.ParseInt(PartyRaidInfoType.PRIT_GUILD));
            return;
        }

        RequestGuildPartyDataList();
    }
    
    private void RequestGuildPartyDataList() {
        WebServerModule.instance.Request(new PartyRaidDataListRequest(0, true, OnCompletePartyListRequest));
    }
    
    private void OnCompletePartyListRequest() {
        _objectItemGrid.SendMessage("Initialize", GameUtil.ParseInt(PartyRaidInfoType.PRIT_GUILD));
    }
    
    private void UnSelectWindow()
    {
        
    }
}
