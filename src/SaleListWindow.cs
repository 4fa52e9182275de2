/*
 * Feeds goods lists to the sale list and shows a countdown next to the title. Each Set method
 * sends the goods to the list through InitalizeList and then starts the countdown from a given
 * number of seconds. The countdown redraws the label and re-sorts the title once per second. A
 * click passed on from the list opens a card viewer after a short delay.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using System.Collections.Generic;

public class SaleListWindow : MonoBehaviour
{
	public GameObject				_objectSaleList						= null;
	public GameObject 				_objectCharCardWindow				= null;
	public UILabel					_labelSalesText						= null;
	public GameObject				_objectTitleSort					= null;

	void OnDisable()
	{
		if(LoadingManager.IsNotChangeLevel()) return;

		_labelSalesText.text			= string.Empty;
		StopAllCoroutines();
	}

	private void SetTerritoryInvenBasic(TerritoryInvenBasic _invenBasic)
	{
		List<GoodsDataBasic> _listGoodsBasic		= ShopGoodsData.GetTavernGoodsDataArray( _invenBasic.GetObjectIndex() );
		// A null or empty list leaves the list and the label untouched. When no time remains, the
		// title is only sorted and no countdown starts.
		if(_listGoodsBasic == null || _listGoodsBasic.Count <= 0) return;

		_objectSaleList.SendMessage("InitalizeList", _listGoodsBasic);

		if(_invenBasic.GetUIRemainCompleteSeconds() > 0)
		{
			SetRemainSeconds(_invenBasic.GetUIRemainCompleteSeconds());
		}
		else
			_objectTitleSort.SendMessage("Sort");
	}

	private void SetEscortGoodsList(List<GoodsDataBasic> _escortGoodsList)
	{
		_objectSaleList.SendMessage("InitalizeList", _escortGoodsList);

		SetRemainSeconds(GlobalDateManager.GetTodayRemainSeconds());
	}

	private void SetArenaGoodsList(List<GoodsDataBasic> _arenaGoodsList)
	{
		_objectSaleList.SendMessage("InitalizeList", _arenaGoodsList);

		SetRemainSeconds(GlobalDateManager.GetTodayRemainSeconds());
	}

	// Show Character Information
	private void ShowCharCardViewer(GoodsDataBasic			_basic)
	{
		if(_basic == null) return;

		StopCoroutine("WaitForShowCharCardViewer");
		// A new request cancels the pending one, so only the last click opens a viewer.
		StartCoroutine("WaitForShowCharCardViewer", _basic);
	}

	IEnumerator WaitForShowCharCardViewer(GoodsDataBasic			_basic)
	{
		yield return new WaitForSeconds(0.1f);

		if(FindObjectManager.instance != null)
			FindObjectManager.instance.SetViewer(new ViewerCardInfo(_basic._itemType, _basic._itemCode, _basic._itemCount, 0, 0, null, null, "OnCompleteClose", false, 0));
	}

	private void SetRemainSeconds(int _seconds)
	{
		// Starting and stopping the coroutine by name lets a new countdown replace the running
		// one; a negative value is clamped to zero.
		StopCoroutine("ProcessCheckDateSeconds");
		StartCoroutine("ProcessCheckDateSeconds", Mathf.Max(0, _seconds));
	}

	IEnumerator ProcessCheckDateSeconds(int _seconds)
	{
		string _t								= LocalTextData.GetLocalText(118);	// Remain : 
		StringBuilder _sb						= new StringBuilder();
		while (true) 
		{
			// Days are dropped: 90061 seconds gives 90061 % 86400 = 3661, shown as 01:01:01. Each
			// part also gets a leading space from the " 00" format.
			int _remainHour						= _seconds % (24 * 3600) / 3600;
			int _remainMinute					= _seconds % 3600 / 60;
			int _remainSeconds					= _seconds % 60;

			_sb.Length							= 0;
			_sb.Append(_remainHour.ToString(" 00")).Append(":");
			_sb.Append(_remainMinute.ToString(" 00")).Append(":");
			_sb.Append(_remainSeconds.ToString(" 00"));

			_labelSalesText.text				= string.Format("({0} {1})", _t, _sb);

			_objectTitleSort.SendMessage("Sort");

			yield return new WaitForSeconds(1.0f);
			// The count stays at zero once it gets there, and the loop keeps running until it is
			// stopped.
			_seconds							= Mathf.Max(0, _seconds-1);
		}
	}
}
