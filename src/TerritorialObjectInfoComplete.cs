/*
 * Panel for a finished extraction: SetInfo stores the inventory entry, turns the reward effects on
 * and fills the loot count and the experience text. Its return and re-extract buttons each send a
 * server request carrying the entry and the expansion object, and both share one callback that
 * tells the expansion the reward was handled.
 */
using UnityEngine;

public class TerritorialObjectInfoComplete : MonoBehaviour 
{
	public GameObject _objectExpansion;

	public GameObject _objectLootingInfo;
	public GameObject _objectExpInfo;

	public GameObject _objectLeftEffect;
	public GameObject _objectRightEffect;

	TerritoryInvenBasic _territoryInvenBasic;

	/*******************Event Button Func*******************/

	/// <summary>
	/// 이벤트 버튼 : 회수
	/// </summary>

	public void OnClickReturn()
	{
		//websever를 돌려서 응답 완료시 결과창으로 이동하도록 사용하는 기능이므로 문제 생기지 않도록
		WebServerModule.instance.Request(
			new TerritoryReturnRequest
			(
				_territoryInvenBasic, _objectExpansion, OnReturnRewardComplete
				));
	}

	/// <summary>
	/// 이벤트 버튼 : 재채굴
	/// </summary>
	
	public void OnClickReExtraction()
	{
		// Uses the same completion callback as the return button, so the expansion gets
		// OnReturnRewardComplete either way.
		WebServerModule.instance.Request(
			new TerritoryExtractionRetryRequest
			(
				_territoryInvenBasic, _objectExpansion, OnReturnRewardComplete
				));
	}

	/*******************Event Call Back*******************/

	void OnReturnRewardComplete()
	{
		_objectExpansion.SendMessage("OnReturnRewardComplete", _territoryInvenBasic);
	}

	/***********************************************/
	void SetInfo(TerritoryInvenBasic _invenBasic)
	{
		// A null entry leaves the previous data and effect state untouched.
		if(_invenBasic == null)
		{
			return;
		}

		_territoryInvenBasic = _invenBasic;

		SetRewardEffect(true);

		SetLootingInfo();
		SetExpInfo();
	}

	void SetRewardEffect(bool _isSet)
	{
		_objectLeftEffect.SetActive(_isSet);
		_objectRightEffect.SetActive(_isSet);
	}

	void SetLootingInfo()
	{
		_objectLootingInfo.SendMessage("SetText", LocalTextData.GetLocalText(2618).Replace("@" ,_territoryInvenBasic.GetLootCount().ToString()));
	}

	void SetExpInfo()
	{
		// Experience is sampled with 0 as the second argument, while the extraction panel passes
		// the remaining seconds.
		_objectExpInfo.SendMessage("SetText", 
		                           LocalTextData.GetLocalText(2615).Replace( "@" , TerritorialData.GetRewardExpSampling(_territoryInvenBasic.GetObjectBasic(), 0).ToString() ) );
	}

	void OnDisable()
	{
		// Effects are switched off on hide so the next SetInfo starts from a clean state.
		SetRewardEffect(false);
	}
}
