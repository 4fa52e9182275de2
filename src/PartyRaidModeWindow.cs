/*
 * Main raid mode screen. Awake creates the currency button and sets up the NPC and its help text.
 * Each enable plays the raid music, resets the tab to 0 and fades out the black screen, then
 * ShowModeStory runs. ShowModeStory plays the mode story once per story code per user, tracked in
 * PlayerPrefs, then requests party history from the server. Disabling restores lobby music unless
 * LoadingManager.IsNotChangeLevel returns true. OnClickRaidInfo opens the hunt info window.
 */
using UnityEngine;


////////////////////////////////////////////////////////////////////////////////////////////////////
// class : PartyRaidModeWindow
using System;
using Random = UnityEngine.Random;
using Object = UnityEngine.Object;

public class PartyRaidModeWindow : MonoBehaviour
{
    public GameObject _objectLargeTalkWindow;
    public GameObject _objectHuntInfoWindow;
    public GameObject _objectNpcContainer;
    public Transform _transCurrencyParent;
    
    private int _currentTabIndex = 0;
    GameObject _objectCurrency;
    
    void OnEnable()
    {
        GameUtil.PlayAudio(SoundType.ST_BGM, SoundExtendData.Data._modePartyRaid);
        _currentTabIndex = 0;
        // Sent to this object's own components so that tab selection starts at 0.
        gameObject.SendMessage("CurrentSelectIndex", _currentTabIndex);
        
        BlackScene.instance.SetFadeOut(ShowModeStory);
    }
    void OnDisable()
    {
        if(LoadingManager.IsNotChangeLevel() == false)
            GameUtil.PlayAudio(SoundType.ST_BGM, SoundExtendData.Data._mainLobby);
    }
    void Awake()
    {
        _objectCurrency = Object.Instantiate(Resources.Load("Prefabs/GlobalGUI/Button - Currency", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
        Transform _tfCurrency = _objectCurrency.transform;
        _tfCurrency.parent = _transCurrencyParent;
        _tfCurrency.localScale = Vector3.one;
        _tfCurrency.localPosition = Vector3.zero;
        _objectCurrency.SetActive(true);
        _objectCurrency.SendMessage("SetCurrencyElementType", GameUtil.ParseInt(18));
        
        _objectNpcContainer.SendMessage("SetNpc");
        _objectNpcContainer.SendMessage("SetHelpText", PartyRaidData.Data._partyTabNpcText);
    }
    void ShowModeStory()
    {
        int storyCode = PartyRaidData.GetModeStoryCode();
        // The key includes the user index, so each user has their own record. GetInt returns 0 for
        // a missing key, and a different stored code triggers the story again.
        int isLook = PlayerPrefs.GetInt("_partyraid_story_" + UserDataManager.UserData.GetUserIndex());
        if (isLook != storyCode)
        {
            StoryDataBasic basic = StoryData.GetStoryDataBasicByCode(storyCode);
            // Without story data, it skips straight to the history request.
            if (basic == null)
            {
                RequestHistoryData();
                return;
            }
                
            _objectLargeTalkWindow.SetActive(true);
            // The talk window receives this object and the method name RequestHistoryData.
            _objectLargeTalkWindow.SendMessage("SetTalkValue", new LargeTalkValue(basic.GetStartTalkList(), gameObject, "RequestHistoryData", true, false));
            
            // Saved as soon as the story starts, so closing it early still counts as seen.
            PlayerPrefs.SetInt("_partyraid_story_" + UserDataManager.UserData.GetUserIndex(), storyCode);
            PlayerPrefs.Save();
        }

        RequestHistoryData();
    }
	void RequestHistoryData()
	{
        // No completion callback is passed.
        WebServerModule.instance.Request(new PartyRaidHistoryDataRequest(null, false));
	}
	void CheckCurrentParty()
	{
		if(PartyRaidManager.CurrentPartyIndex != 0u)
		{
			if(FindObjectManager.instance)
			{
				FindObjectManager.instance.SetPartyInfoWindow(PartyRaidManager.CurrentPartyIndex, 3);
			}
		}
	}
	public void OnClickRaidInfo()
	{
		_objectHuntInfoWindow.SetActive(true);
		_objectHuntInfoWindow.SendMessage("OpenWindow");
	}
}
