using UnityEngine;


public class StoryModeTabWindow : MonoBehaviour
{
	public GameObject _objectSeason2TabButton = null;


	/// <summary>
	/// Read once in Awake; a value of 1 shows the season 2 tab.
	/// </summary>
	int _seasonOpenPlag = 0;


	//-----------------------------------------------------------------------------------------
	void Awake()
	{
		//시즌2 오픈 플레그
		_seasonOpenPlag = CampaignModeData.Data((int)CampaignModeSeasonType.SEASON_2).GetCampaignSeasonModeData()._openCampaignSeason;
	}

	
	//-----------------------------------------------------------------------------------------
	void OnEnable()
	{
		//시즌2오픈 활성화 체크
		if(1 == _seasonOpenPlag)
		{
			_objectSeason2TabButton.SetActive(true);
		}
		else
		{
			_objectSeason2TabButton.SetActive(false);			
		}

        //재정렬 해주어야 새로운 제목이 붙은 스토리가 앞으로 온다.
        gameObject.SendMessage("Sort");
	}
}
