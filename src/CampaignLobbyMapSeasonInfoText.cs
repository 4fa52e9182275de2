/*
 * Shows a season's title and how many chapter and difficulty pairs have every star collected. Each
 * chapter is checked at levels 0 and 1; a pair counts as complete when its stars equal three times
 * its battle count. Both labels are rebuilt, and the object is then sent a Sort message.
 */
using UnityEngine;

public class CampaignLobbyMapSeasonInfoText : MonoBehaviour {
	
	public UILabel _labelTitle;
	public UILabel _labelStar;
	
	private void SetSeasonInfo ( int _season) {
		
		int _count = 0;
		
		int _clearCount = 0;
		
		for ( int i = 0, _listCount = CampaignModeData.Data(_season).GetCampaignSeasonModeData()._itemList.Count; i < _listCount; i++ ) {
			CampaignModeChapterBasic _chapterBasic = CampaignModeData.Data(_season).GetCampaignSeasonModeData()._itemList[i];
			
			int _allcount = 0;
			
			int _allstarcount = 0;
			
			for ( int j = 0; j < 2; j++) {
				// A chapter with 4 battles needs 12 stars at that level. Five chapters give a
				// _count of 10.
				_allcount = ( _chapterBasic._campaignModeBattleList.Count * 3  );
				_allstarcount = 0;
				
				for ( int k = 0; k < _chapterBasic._campaignModeBattleList.Count; k++ ) {
					_allstarcount += UserCampaignManager.GetStageClearStar( _season, j, _chapterBasic._campaignModeBattleList[k]._index );
				}
				
				_count++;
				
				if ( _allcount == _allstarcount ) {
					_clearCount++;
				}
			}			
		}
		
		// In the template, "@" is replaced by the season name and "#" by the season title.
		string _localstring = LocalTextData.GetLocalText(6893);
		_localstring = _localstring.Replace("@", CampaignModeData.Data(_season).GetSeasonLocalText() );
		_localstring = _localstring.Replace("#", CampaignModeData.Data(_season).GetSeasonTitleLocalText() );
		
		_labelTitle.text = _localstring;
		_labelStar.text = string.Format("{0} {1}/{2}", LocalTextData.GetLocalText(57), _clearCount.ToString() , _count.ToString() );
		
		gameObject.SendMessage("Sort");
	}
}
