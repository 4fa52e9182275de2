/*
 * On SelectWindow it fills the guild war season labels and opens the reward and rank sub tab
 * windows. When disabled it closes them, unless the app is quitting or
 * LoadingManager.IsNotChangeLevel reports true.
 */
using UnityEngine;

public class GuildwarRankContain : MonoBehaviour 
{
	public GameObject _objectDateInfoSort;
	public UILabel _labelSeason;	   //시즌 선택 	       요일 반복
	public UILabel _labelSeasonCount;//시즌 요일				요일
	public UILabel _labelSeasonTotalDate;//시즌 날짜	20.02.02 ~ 20.02.02

	public GameObject _objectGuildwarRewardSmallTabWindow;
     public GameObject _objectGuildwarRankSmallTabWindow;


     /// <summary>
     /// Tab indexes sent to the two sub tab windows each time they open.
     /// </summary>
     private int _rewardSamllTabIndex;
     private int _rankSamllTabIndex;
	private bool _isApplicationQuit = false;

     private void OnApplicationQuit()
     {
          _isApplicationQuit = true;
     }

     private void OnDisable()
     {
          if (_isApplicationQuit)
          {
               return;
          }

          if (LoadingManager.IsNotChangeLevel())
          {
               return;
          }

          UnSelectWindow();
     }

     /// <summary>
     /// Season 0 gets a fixed text; otherwise the '@' in the template is replaced by the season
     /// number, so season 3 puts 3 there.
     /// </summary>
     private void SelectWindow()
	{
		//시즌 표시
		if(GuildWarManager.GetSeason() != 0)
		{
			string _labelSeasonText = LocalTextData.GetLocalText(3028);
			_labelSeason.text = _labelSeasonText.Replace("@", GuildWarManager.GetSeason().ToString());
		}
		else
		{
			_labelSeason.text = LocalTextData.GetLocalText(2899);
		}
		
		//시즌 요일
		string _seasonCountText = LocalTextData.GetLocalText(3029);
		_labelSeasonCount.text = _seasonCountText.Replace("@", GuildWarManager.GetSeasonDay().ToString());

		//시즌 총 기간
		_labelSeasonTotalDate.text = LocalTextData.GetLocalText(3105);
		

		//리스트들... 창열기

		_objectDateInfoSort.SendMessage("Sort");
		// Sort goes out before the sub windows open, and each is told to select its stored tab.
		_objectGuildwarRewardSmallTabWindow.SetActive(true);
		_objectGuildwarRewardSmallTabWindow.SendMessage("SelectTabIndex", _rewardSamllTabIndex);
          _objectGuildwarRankSmallTabWindow.SetActive(true);
          _objectGuildwarRankSmallTabWindow.SendMessage("SelectTabIndex", _rankSamllTabIndex);
	}

	private void UnSelectWindow()
	{
		_objectGuildwarRewardSmallTabWindow.SetActive(false);
          _objectGuildwarRankSmallTabWindow.SetActive(false);
	}
}
