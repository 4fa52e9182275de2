/*
 * Each time the object is enabled, shows the previous season's top player for the mode chosen in
 * the inspector. The info block is hidden when ModeTopRankingManager has no record for that mode.
 */
using UnityEngine;

public class TopBeforeRankingInfo : MonoBehaviour {
	
	public GameObject _objectInfo;
	public UILabel _labelSeason;
	public UILabel _labelRank;
	public UILabel _labelName;
	public BattleModeType _battleModeType;
	
	private void OnEnable()
	{
		ModeBeforeSeasonTopBasic beforeSeasonTopBasic = ModeTopRankingManager.GetModeBeforeSeasonTopInfoByModeType((int)_battleModeType);
		if(beforeSeasonTopBasic == null)
		{
			_objectInfo.SetActive(false);
			return;
		}
		
		SetInfo(beforeSeasonTopBasic);
	}
	
	private void SetInfo(ModeBeforeSeasonTopBasic _basic)
	{
		_objectInfo.SetActive(true);
		
		int localString = 1981;
		int defaultString = 11020;
		
		// Guild war records use their own season and rank text ids; in both cases the season
		// number fills "@".
		if(_basic._modeType == (int)BattleModeType.BMT_GUILD_WAR)
		{
			localString = 1982;
			defaultString = 1905;
		}
		
		_labelSeason.text = LocalTextData.GetLocalText( localString ).Replace( "@" , _basic._season.ToString() );
		_labelRank.text = LocalTextData.GetLocalText( defaultString );
		_labelName.text = _basic._name;
		
		_objectInfo.SendMessage("Sort");
	}
}
