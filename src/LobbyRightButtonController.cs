/*
 * Lays out lobby buttons on the right in wrapped columns and keeps their visibility in step with
 * game data. Slots in _objectSortButtonList have fixed roles by index: 0 hot deal shop, 1 buff, 2
 * to 4 festival packages, 5 hot deal package. Two coroutines poll hot deal state every second, the
 * package slots follow FestivalData, and each visibility change re-runs SortButtonList, which
 * places only active buttons.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/** @ingroup DGUI_CLASS
 * @class LobbyRightButtonController
 * @brief ì¤ë¥¸ìª½ì ì´ë ¤ë¼ ë²í¼ê´ë¦¬ 
 * @~korean
 * ì¤ë¥¸ìª½ì ì´ë ¤ë¼ ë²í¼ê´ë¦¬
 */
public class LobbyRightButtonController : MonoBehaviour {
	public List<GameObject> _objectSortButtonList;
	
	public GameObject _objectNewbieHoneyTip;
	
	public GameObject _objectShopWindow;

	/** Event Banner @~*/
	public GameObject _objectEventBanner;

	/** HotDeal Event Table Index @~*/
	public int _firstPackageIndex;
	
	/** Package Event Table Index @~*/
	public int _eventPackageIndex1;
	
	/** Package Event Table Index @~*/
	public int _eventPackageIndex2;

	public float _heightDisatnace = -80;
	public float _widthDisatnace = -80;
	
	public int _lineMaxIndex = 3;

	/// <summary>
	/// The coroutines started in OnEnable run their first pass at once and may call SortButtonList;
	/// this flag makes those calls return early until every check is done, so the layout is built
	/// once from the final state.
	/// </summary>
	private bool _isEnableProcess;

	private void OnEnable() {
		_isEnableProcess = false;
		StartCoroutine("CheckHotDealProcess");
		StartCoroutine("CheckHotDealPackageProcess");
		CheckEnableNewbieHoneyTip();

		CheckFirstPackage();
		
		_isEnableProcess = true;
		SortButtonList();

		_objectEventBanner.SendMessage("SetBanner");
	}

	private void CheckEnableNewbieHoneyTip() {
		if(GameDefaultData.Data._newbieHoneyTipCampaignStage < UserCampaignManager.GetStageNumber()) {
			_objectNewbieHoneyTip.SetActive(false);
		}
	}
	
	/** 
	 * @name SortButtonList @~korean
	 * @brief Sort Button List @~
	 */
	private void SortButtonList() {
		if(!_isEnableProcess) {
			return;
		}

		int _lineIndex = 0;
		int _rowIndex = 0;
		// Always walks six slots, so the list needs at least six entries.
		for(int i = 0, loop = 6; i < loop; ++i) {
			if(_objectSortButtonList[i].activeSelf) {
				Transform _posTransform = _objectSortButtonList[i].transform;
				// Example with the defaults -80, -80 and 3 per column: active buttons go to (0,0),
				// (0,-80), (0,-160), then (-80,0); hidden buttons take no place.
				_posTransform.localPosition = new Vector3(_rowIndex * _widthDisatnace, _lineIndex * _heightDisatnace, 0);
				
				++_lineIndex;
				if(_lineIndex == _lineMaxIndex) {
					_lineIndex = 0;
					++_rowIndex;
				}
			}
		}
	}

	/** 
	 * @name CheckActiveButton @~korean
	 * @brief Active Button Check @~
	 */
	private void CheckActiveButton(int _buttonType) {
		// Takes an int that is cast to RightButtonType; MAX refreshes all three package slots, and
		// any other value changes nothing but still re-sorts.
		switch ((RightButtonType)_buttonType) {
		case RightButtonType.RBT_FIRST_PACKAGE:
			CheckFirstPackage();
		break;

		case RightButtonType.RBT_EVENT_PACKAGE:
			CheckEventPackage();
		break;

		case RightButtonType.RBT_EVENT_PACKAGE_2:
			CheckEventPackage2();
		break;
			
		case RightButtonType.MAX:
			CheckFirstPackage();
			CheckEventPackage();
			CheckEventPackage2();
		break;
		}
		SortButtonList();
	}

	private void CheckFirstPackage() {
		if(_objectSortButtonList[2] != null) {
			_objectSortButtonList[2].SetActive(IsActivePackage(_firstPackageIndex));
		}
	}
	
	private void CheckEventPackage() {
		if(_objectSortButtonList[3] != null) {
			_objectSortButtonList[3].SetActive(IsActivePackage(_eventPackageIndex1));
		}
	}
	
	private void CheckEventPackage2() {
		if(_objectSortButtonList[4] != null) {
			_objectSortButtonList[4].SetActive(IsActivePackage(_eventPackageIndex2));
		}
	}
	
	/**	@param _packageIndex
	 */
	private bool IsActivePackage(int _packageIndex) {
		return FestivalData.IsFestivalDisplay(_packageIndex);		
	}

	/// <summary>
	/// Polls once per second. When the shop is closed, an open shop window is told to close its hot
	/// deal and the button is hidden; when open, the button is shown and enabled only once the
	/// stage number exceeds the UI ban hot deal limit. Sorting runs only on an actual change.
	/// </summary>
	private IEnumerator CheckHotDealProcess() {

		while(true) {
			if(!HotDealManager.IsHotDealShopOpen()) {
				bool _isShopOpen = _objectShopWindow.activeSelf;
				if(_isShopOpen) {
					_objectShopWindow.SendMessage("CheckCloseHotDeal");
				}

				if(_objectSortButtonList[0].activeSelf) {
					_objectSortButtonList[0].SetActive(false);
					SortButtonList();
				}
			}
			else {
				if(!_objectSortButtonList[0].activeSelf) {
					_objectSortButtonList[0].SetActive(true);
					
					bool _isEnable = false;
					if(UIBanData.GetUiBanBaicList()._hotDealLimitCampaignStage < UserCampaignManager.GetStageNumber()) {
						_isEnable = true;
					}
					
					_objectSortButtonList[0].SendMessage("SetButtonState", _isEnable);
					SortButtonList();
				}
			}
			yield return new WaitForSeconds(1);
		}
	}

	private IEnumerator CheckHotDealPackageProcess() {

		while(true) {
			if(!HotDealManager.IsOpenAbleHotDealPackage()) {
				if(_objectSortButtonList[5].activeSelf) {
					_objectSortButtonList[5].SetActive(false);
					SortButtonList();
				}
			}
			else {
				if(!_objectSortButtonList[5].activeSelf) {
					_objectSortButtonList[5].SetActive(true);
					SortButtonList();
				}
			}
			yield return new WaitForSeconds(1);
		}
	}

	private void UpdateBuff() {
		// Sums event count, buff count and today's week-mission count; any positive total shows
		// slot 1 and forwards UpdateBuff to it.
		int _count = EventDateManager.GetEventCountByEventType(3, 1) + UseItemInvenManager.GetBuffCount(3) + MissionData.GetWeekMissionToDayCount();
		if(_count > 0) {
			_objectSortButtonList[1].SetActive(true);
			_objectSortButtonList[1].SendMessage("UpdateBuff");
		}
		else {
			_objectSortButtonList[1].SetActive(false);
		}
		SortButtonList();
	}
}
