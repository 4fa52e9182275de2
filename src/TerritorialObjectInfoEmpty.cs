/*
 * Panel for an object with no extraction running: SetInfo fills the duration and expected reward
 * text and the experience text, and the defence button asks the expansion view to allocate
 * defenders for this entry.
 */
using UnityEngine;


public class TerritorialObjectInfoEmpty : MonoBehaviour 
{
	public GameObject _objectExpansion;

	public GameObject _objectInfo;
	public GameObject _objectExpInfo;



	TerritoryInvenBasic _territoryInvenBasic;

	/*******************Event Button Func*******************/
	
	/// <summary>
	/// 이벤트 버튼 : 방어
	/// </summary>

	public void OnClickDefence()
	{
		// Ignores clicks until SetInfo has stored an entry.
		if(_territoryInvenBasic == null)
			return;
		
		_objectExpansion.SendMessage("OnDefenceAllocate", _territoryInvenBasic);

	}

	/***********************************************/
	void SetInfo(TerritoryInvenBasic _invenBasic)
	{
		if(_invenBasic == null)
		{
			return;
		}

		_territoryInvenBasic = _invenBasic;

		TerritorialObjectBasic _objectBasic = _territoryInvenBasic.GetObjectBasic();

		if(_objectBasic == null)
		{
			return;
		}

		int _rewardCount = TerritorialData.GetRewardResourceSampling(_territoryInvenBasic, false, true);
		int _rewardExp = TerritorialData.GetRewardExpSampling(_objectBasic, 0);

		// "@" gets the success duration in whole hours, truncated: 7200 seconds gives 2, 5400
		// gives 1.5, shown as 1; "#" gets the sampled reward count.
		_objectInfo.SendMessage("SetText",LocalTextData.GetLocalText (336).Replace("@" , ((int)(_objectBasic._successSeconds / 3600.0f)).ToString()).Replace("#", _rewardCount.ToString()));
		_objectExpInfo.SendMessage("SetText", 				LocalTextData.GetLocalText(2615).Replace( "@" , _rewardExp.ToString() ) );

	}
}
