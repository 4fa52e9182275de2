/*
 * Drives the scout shop window: on each enable it waits briefly, fades in, places the salesman NPC
 * with an eased entry, builds the tab buttons from ShopGoodsData and fills the goods list for the
 * selected tab. Tab buttons, the banner, the top currency bar and the goods list are driven by
 * SendMessage, and they call back into this window the same way (SelectGoodsTab, ClearGoodsTab,
 * OnGoodsBuy, ScoutRateUpTimeOut). A purchase stores the chosen goods in _goodsBuyData, checks any
 * scout event the goods need, and hands the request to PurchaseManager, whose callbacks read
 * _goodsBuyData to show the draw effect and refresh buy limits.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 상점 - 모병소 윈도우 -> 히로인 소환, 일반 무기 소환, 특수 무기 소환
/// </summary>
public class ScoutShopWindow : MonoBehaviour
{
	//npc아이콘 생성 위치
	public Transform _npcParent = null;
	/// <summary>
	/// Local position the NPC is created at; InObject eases its x from this x to 0, so the default
	/// slides the NPC in from 25 units to the left.
	/// </summary>
	public Vector3 _npcPos = new Vector3(-25f, 0f, 0f);

	//상단 재화 목록
	public GameObject _objectMainInfo = null;

	//탭버튼 목록
	public GameObject[] _objectTabButtonList = null;

	//튜토리얼 버튼
	public GameObject _objectTutorialButton = null;

	//구매 목록
	public GameObject _objectGoodsList = null;

	//무기획득 이펙트
	public GameObject _objectCharScoutEffect = null;

	//상점 배너
	public GameObject _objectBanner = null;

	//우편함 마일리지 정보
	public GameObject _objectMileageInfo = null;

	//메세지 창
	public GameObject _objectMsgBox = null;

	//튜토리얼 버튼 이미지 위치
	private Transform _tranformTutorial = null;
	/// <summary>
	/// Resting local position of the tutorial button; CharScoutEffectActive restores it, or raises
	/// it by 500 on y when the state is DISABLE_ALL.
	/// </summary>
	public Vector3 _defaultTutorialPos = new Vector3(500f, 290f, 0f);

	//연출시간
	public float _inDuration = 0f;

	//구매 목록
	private List<GoodsDataBasic> _goodsList = new List<GoodsDataBasic>();

	//구매결과 아이템
	private List<RandomGoodsBasic> _buyResultGoodsList = new List<RandomGoodsBasic>();

	//판매원 이미지
	private GameObject _objectNpc = null;

	private ShopType _shopType = ShopType.ST_SCOUT;

	/// <summary>
	/// Goods being bought; set in OnGoodsBuy, read by the purchase callbacks (which do nothing
	/// while it is null), and cleared each time the shop is rebuilt.
	/// </summary>
	private GoodsDataBasic _goodsBuyData = null;

	//선택된 탭
	private int _selectGoodsTab = 0;

	//정보 버튼
	public GameObject _SortinfoText;
	public GameObject _infoDetailButtonLabel;
	
	private void Awake()
	{	
		// The shop BGM is preloaded once per instance; EnableProcess plays the same clip on every
		// enable.
		ResourceManager.PreLoadAudio(BundleType.Bgm, SoundExtendData.Data._lobbyScoutShop);

		// The detail button for the rate web page is shown only when the configured URL is neither
		// empty nor the literal "none"; OnClickPercentageURL opens that same URL.
		if (!string.IsNullOrEmpty(AppURLData.GetPercentageWebView()) && AppURLData.GetPercentageWebView() != "none")
		{
			_infoDetailButtonLabel.SetActive(true);
		}
		else
		{
			_infoDetailButtonLabel.SetActive(false);
		}
	}

	//활성화 함수
	private void OnEnable()
	{
		// FestivalManager.ShowPopup for this check is called only at the end of EnableProcess,
		// after the shop has been built.
		FestivalManager.Instance.CheckPopup(AutoPopupLocation.APL_SCOUT_SHOP, true);

		// Draw results from a previous visit are dropped on each enable.
		_buyResultGoodsList.Clear();
		
		// Started by name, so the window setup runs after a delay instead of inside OnEnable.
		StartCoroutine("EnableProcess");

		_SortinfoText.SendMessage("Sort");
	}

	private System.Collections.IEnumerator EnableProcess()
	{
		// If the object is disabled during this wait, Unity stops the coroutine and the shop is
		// not built for that visit.
		yield return new WaitForSeconds(0.25f);

		BlackScene.instance.SetFadeOut(null, 0.3f);

		//윈도우 화면 셋팅
		CreateScoutShop();

		//사운드
		GameUtil.PlayAudio(SoundType.ST_BGM, SoundExtendData.Data._lobbyScoutShop);

		FestivalManager.Instance.ShowPopup();
	}
	
	//비활성화 함수
	private void OnDisable()
	{
		// While IsNotChangeLevel returns true, disabling leaves the NPC, lists, effect and message
		// box as they are and keeps the current BGM.
		if (LoadingManager.IsNotChangeLevel())
		{
			return;
		}

		//npc 이미지 해제
		if (_objectNpc)
		{
			// The NPC is only hidden, not destroyed; SetSalesMan reuses it on the next enable.
			_objectNpc.SetActive(false);
		}

		//구매목록
		_objectGoodsList.SetActive(false);

		//튜토리얼 끄기
		_objectTutorialButton.SetActive(false);
		
		_objectCharScoutEffect.SetActive(false);

		//메세지 창
		_objectMsgBox.SetActive(false);

		if (!LoadingManager.IsNotChangeLevel())
		{
			GameUtil.PlayAudio(SoundType.ST_BGM, SoundExtendData.Data._mainLobby);
		}
		
	}
	
	//상점 화면 생성
	private void CreateScoutShop()
	{
		// Reset to the scout shop and drop any pending purchase before rebuilding; SetTabButton
		// and SetTabUseGoodsList read _shopType, so this must come first.
		_shopType = ShopType.ST_SCOUT;
		_goodsBuyData = null;

		SetSalesMan();

		//탭버튼
		SetTabButton();

		//첫번째 탭 클릭
		SelectGoodsTab(0);

		//마일리지
		SetMileageInfo();
	}

	//구매 가능 상품 탭 선택 알림
	private void CurrentSelectIndex(int _goodsTabIndex)
	{
		// Turning the tutorial button off and on again reruns its enable handling before it
		// receives the shop's default tutorial group.
		if (_objectTutorialButton != null)
		{
			//갱신
			_objectTutorialButton.SetActive(false);
			_objectTutorialButton.SetActive(true);
			//그룹 번호 넘김
			_objectTutorialButton.SendMessage("SetGroupNumber", ShopGoodsData.GetDefaultTutorialCode(ShopType.ST_SCOUT));
		}

		//버튼 라인
		for (int i = 0, iCount = _objectTabButtonList.Length; i < iCount; ++i)
		{
			if (_objectTabButtonList[i] == null)
			{
				continue;
			}

			// Only active tab buttons get the index; each shows its select line only when the
			// index equals its own tab index, and since tabs are numbered from 1, tab 0 clears
			// every line.
			if (_objectTabButtonList[i].activeSelf)
			{
				_objectTabButtonList[i].SendMessage("SelectGoodsTabIndex", _goodsTabIndex);
			}
		}

		//배너
		_objectBanner.SendMessage("SetBannerTabIndex", _goodsTabIndex);
	}

	//탭 버튼 정보
	private void SetTabButton()
	{
		// Icons and titles are read as parallel lists with the same i, so the icon list needs at
		// least as many entries as the title list.
		List<string> tabIconList = ShopGoodsData.GetTabIconList(_shopType);

		List<string> tabTitleList = ShopGoodsData.GetTabTitleListByShopType(_shopType, 0);

		int iTabCount = 0;
		for (int i = 0; i < tabTitleList.Count; ++i)
		{
			// Titles beyond the button array are dropped; returning here skips the hiding loop
			// below, as every button is already in use.
			if (iTabCount >= _objectTabButtonList.Length)
			{
				return;
			}

			_objectTabButtonList[iTabCount].SetActive(true);
			// Tabs are numbered from 1, leaving 0 for the default view: the third title becomes
			// tab 3, which SelectGoodsTab matches against _goodsTab and SetTabUseGoodsList against
			// _tabIndex 2.
			_objectTabButtonList[iTabCount].SendMessage("SetTabIndex", i + 1);
			_objectTabButtonList[iTabCount].SendMessage("SetGoodsTabIndex", i + 1);
			_objectTabButtonList[iTabCount].SendMessage("SetTitleName", tabTitleList[i]);
			_objectTabButtonList[iTabCount].SendMessage("ChangeSpriteByPath", tabIconList[i]);

			++iTabCount;
		}

		//나머지 빈칸 비활성화
		for (int i = iTabCount; i < _objectTabButtonList.Length; ++i)
		{
			_objectTabButtonList[i].SetActive(false);
		}
	}

	//카드모병 이벤트 -> 이벤트 탭 번호 목록
	private List<int> GetEventTabList()
	{
		//유지되는 enable알림 + 탭 번호
		List<int> enableEventTabList = new List<int>();

		List<EventDateData> eventList = EventDateManager.GetEventListByType((int)EventType.ET_SHOP, (int)ShopType.ST_SCOUT);

		for (int i = 0; i < eventList.Count; ++i)
		{
			EventDataBasic eventData = EventData.GetEventDataBasicByCode((int)eventList[i].GetCode());

			if (eventData == null)
			{
				continue;
			}

			if (eventData._magicValue1 != 0)
			{
				enableEventTabList.Add(Mathf.RoundToInt(eventData._magicValue1));
			}
			if (eventData._magicValue2 != 0)
			{
				enableEventTabList.Add(Mathf.RoundToInt(eventData._magicValue2));
			}			
			if (eventData._magicValue3 != 0)
			{
				enableEventTabList.Add(Mathf.RoundToInt(eventData._magicValue3));
			}
		}

		return enableEventTabList;
	}
	
	//판매원 이미지 생성
	private void SetSalesMan()
	{
		// The NPC prefab is fetched once and kept in _objectNpc; later enables go straight to the
		// fade-in.
		if (_objectNpc == null)
		{
			//상점 정보로 경로 가져옴
			string NpcPrefabsPath = ShopGoodsData.GetSaleManIconPath(_shopType);

			//npc 이미지 생성
			if (string.IsNullOrEmpty(NpcPrefabsPath))
			{
				GameUtil.Log("LargeTalkWindow -> GetNpcPrefabs() -> Error ! prefabs name is none = " + NpcPrefabsPath);
				return;
			}

			//m_log_none 없는 prefab 이 왔을때 처리
			if (NpcPrefabsPath.ToLower() == "none")
			{
				// A path of "none" in any letter case maps to the "npc_none" prefab, while an
				// empty path returns above with no NPC and no entry animation.
				NpcPrefabsPath = "npc_none";
			}

			// Created under _npcParent at _npcPos, turned 180 degrees around y.
			_objectNpc = NpcPrefabsManager.Instance.GetNpcPrefab(NpcPrefabsPath, _npcParent, _npcPos, Quaternion.Euler(new Vector3(0f, 180f, 0f)));
		}
		
		if (_objectNpc != null)
		{
			// FadeEffectRecursive is added when missing before SetColor is sent, so the NPC starts
			// at 0 and InObject raises it to 1.
			if (_objectNpc.GetComponent<FadeEffectRecursive>() == null)
			{
				_objectNpc.AddComponent<FadeEffectRecursive>();
			}
			NGUITools.SetActive(_objectNpc, true);
			_objectNpc.SendMessage("SetColor", 0f);

			float _delay = 0f;
			// Started by name with zero delay; InObject reads _npcPos and _inDuration.
			StartCoroutine("InObject", _delay);
		}
	}

	//마일리지 정보
	private void SetMileageInfo()
	{
		// Refreshes the mileage panel; called when the shop is built and again after each
		// successful purchase.
		_objectMileageInfo.SendMessage("SetData", GameUtil.ParseInt(0));
	}

	//탭 버튼 이벤트에서 구매목록 갱신 함수 호출
	private void ClearGoodsTab()
	{
		//현재 선택된 탭을 다시 갱신, 선택된 탭이 없으면 기본 탭
		SelectGoodsTab(_selectGoodsTab);
	}

	//전체, 캐릭터, 도구
	private void SelectGoodsTab(int _tab)
	{
		//같은 탭을 누르면 전체 탭
		if (_selectGoodsTab == _tab)
			_tab = 0;

		//선택 탭 저장
		_selectGoodsTab = _tab;

		// Picking the selected tab again falls back to tab 0: with tab 2 selected,
		// SelectGoodsTab(2) shows tab 0, so ClearGoodsTab, which passes the current tab, always
		// ends on tab 0.
		CurrentSelectIndex(_selectGoodsTab);

		//구매 목록
		_goodsList.Clear();

		//구매 목록 표시
		_objectGoodsList.SetActive(true);

		// Goods are filtered afresh from ShopGoodsData on each tab change; a null list leaves the
		// goods panel shown but sends it no new list.
		List<GoodsDataBasic> scoutGoodsList = ShopGoodsData.GetScoutShopGoodsList();

		if (scoutGoodsList == null)
		{
			return;
		}

		for (int i = 0; i < scoutGoodsList.Count; ++i)
		{
			// Only goods whose _goodsTab equals the tab index are kept, so tab 0 shows goods filed
			// under tab 0, not the goods of every tab.
			if (scoutGoodsList[i]._goodsTab != _tab)
			{
				continue;
			}

			// Guild, collabo and event-exchange goods are never listed in this window.
			if (scoutGoodsList[i]._displayType == (int)ShopDisplayType.SDT_GUILD ||
				scoutGoodsList[i]._displayType == (int)ShopDisplayType.SDT_COLLABO ||
				scoutGoodsList[i]._displayType == (int)ShopDisplayType.SDT_EVENT_EXCHANGE)
			{
				continue;
			}

			//예외 처리 // (타입 - 아이템 종류, 코드 - 아이템 개별 코드)
			if (ShopBuyLimitManager.IsExceptionError(scoutGoodsList[i]))
			{
				continue;
			}

			//제한 갯수
			scoutGoodsList[i]._goodsRealCount = ShopBuyLimitManager.GetLimitCount(scoutGoodsList[i]._goodsLimitCountField);

			//제한이 있고 판매수량을 모두 소진했으면 표시안함
			if (scoutGoodsList[i]._goodsLimitCountField >= (int)LimitCountDataType.LCT_SCOUT_SHOP_1 && scoutGoodsList[i]._goodsLimitCountField <= (int)LimitCountDataType.LCT_SCOUT_SHOP_40 && scoutGoodsList[i]._goodsRealCount >= scoutGoodsList[i]._goodsLimitCount)
			{
				// Reached only when the limit field lies between LCT_SCOUT_SHOP_1 and
				// LCT_SCOUT_SHOP_40 and the bought count has met the limit: with a limit of 3 and
				// 3 bought the goods are hidden, while goods with other limit fields stay listed
				// whatever their count. The bought count was written onto the shared goods object
				// just above, so the goods list sees it too.
				continue;
			}

			_goodsList.Add(scoutGoodsList[i]);
		}
		
		// The same _goodsList instance is sent each time; it is cleared and refilled on the next
		// tab change.
		_objectGoodsList.SendMessage("SetGoodsList", _goodsList);

		//아이템 사용 목록 표시
		SetTabUseGoodsList();
	}	
	
	//탭 선택시 아이템 사용 목록 표시
	private void SetTabUseGoodsList()
	{
		List<TabUseGoods> tabUseList = null;
		// Entries match when _tabIndex equals the selected tab minus 1, so tab 1 uses _tabIndex 0
		// and tab 0 looks for -1.
		tabUseList = ShopGoodsData.GetTabUseGoodsListByShopType(_shopType, 0);
		
		if (tabUseList == null)
		{
			return;
		}

		List<TabUseGoods> selectTabUseList = new List<TabUseGoods>();

		for (int i = 0; i < tabUseList.Count; ++i)
		{
			if (tabUseList[i]._tabIndex != _selectGoodsTab - 1)
			{
				continue;
			}

			selectTabUseList.Add(tabUseList[i]);
		}

		_objectMainInfo.SendMessage("ShowUnOtherCurrencyUseGoodsList", selectTabUseList);
	}

	//재화 구입
	private void OnGoodsBuy(GoodsDataBasic _goodsDataBasic)
	{
		// Mileage and event-collect goods are not bought here; they open the matching festival
		// window, and nothing happens when that festival data is missing.
		if (_goodsDataBasic._displayType == (int)ShopDisplayType.SDT_MILEAGE)
		{
			FestivalDataBasic mileageEventData = FestivalData.GetFestivalDataBasicByPackageType((int)PackageType.PT_MILEAGE);
			if (mileageEventData == null)
			{
				return;
			}

			FestivalManager.Instance.OpenWindowModal(mileageEventData._index, false);
		}
		else if (_goodsDataBasic._displayType == (int)ShopDisplayType.SDT_EVENT_COLLECT)
		{
			FestivalDataBasic collectEventData = FestivalData.GetFestivalDataBasicByPackageType((int)PackageType.PT_EVENT_COLLECT);
			if (collectEventData == null)
			{
				return;
			}

			FestivalManager.Instance.OpenWindowModal(collectEventData._index, false);
		}
		else
		{
			// Stored before the event check and the purchase, because
			// IsAbleScoutAndRateUpEventLive and the purchase callbacks read this field.
			_goodsBuyData = _goodsDataBasic;

			//모병소 이벤트 진행 중인지 확인
			uint eventIndex = 0;
			// eventIndex stays 0 for goods that need no event; a false result has already shown a
			// message and cancels the purchase.
			if (IsAbleScoutAndRateUpEventLive(_goodsBuyData, ref eventIndex))
			{
				// OnBuyOkComplete runs on success; OnMsgOk and OnMsgX are passed as the message
				// box handlers.
				PurchaseManager.Instance.OnProcess(new ShopRequestData((int)TransactionType.ST_BUY, _shopType, _goodsDataBasic, null, OnBuyOkComplete, OnMsgOk, OnMsgX, eventIndex));
			}
		}
	}

	//소환 상품 구매시 이벤트 진행중인지 체크
	private bool IsAbleScoutAndRateUpEventLive(GoodsDataBasic _goodsDataBasic, ref uint _eventIndex)
	{
		//SR 이상 이벤트 상품
		if (_goodsBuyData._goodsTab >= (int)GoodsTabType.GTT_WEAPON_UP)
		{
			// Tabs at or above GTT_WEAPON_UP need a live scout shop event whose first magic value,
			// rounded, equals the tab, and other tabs pass without touching the index. The check
			// reads _goodsBuyData, which OnGoodsBuy has just set to the same goods.
			List<EventDateData> eventDataList = EventDateManager.GetEventListByType((int)EventType.ET_SHOP, (int)ShopType.ST_SCOUT);

			for (int i = 0, iCount = eventDataList.Count; i < iCount; ++i)
			{
				EventDataBasic eventData = EventData.GetEventDataBasicByCode((int)eventDataList[i].GetCode());

				if (eventData == null)
				{
					GameUtil.Log("IsAbleScoutAndRateUpEventLive EventDataBasic is Null GoodsTab : " + _goodsBuyData._goodsTab + " EventDateData Code : " + eventDataList[i].GetCode());
					continue;
				}

				//SR 이상 이벤트 상품 확인 (상품 탭과 이벤트 상품 - 매직벨류1이 일치하는지 확인)
				if (_goodsBuyData._goodsTab != Mathf.RoundToInt(eventData._magicValue1))
				{
					continue;
				}

				// The first matching event that is live supplies the index; matching events that
				// are not live are passed over.
				if (eventDataList[i].IsLiveEvent())
				{
					_eventIndex = eventDataList[i].GetIndex();
					return true;
				}
			}

			if (FindObjectManager.instance)
			{
				// No live event matched, so text 2513 is shown if a FindObjectManager exists, and
				// the purchase is refused.
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2513), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}

			return false;
		}

		return true;
	}

	//재화 구매 성공
	private void OnBuyOkComplete()
	{
		if (_goodsBuyData == null)
		{
			return;
		}

		bool isOpenRewardPopup = true;

		// The effect popup is skipped only when the first result is not a character; a null or
		// empty result list keeps it on.
		List<RandomGoodsBasic> resultGoodsList = PurchaseManager.Instance.GetResultGoodsItem();

		if (resultGoodsList != null && resultGoodsList.Count > 0 && resultGoodsList[0]._type != (int)ElementType.ET_CHAR)
		{
			isOpenRewardPopup = false;
		}

		// Only random boxes do work here: the draw effect gets the goods and results, the currency
		// bar is told what was bought, and the weekly shop mission is counted once with the goods'
		// item code.
		switch ((ElementType)_goodsBuyData._itemType)
		{
			case ElementType.ET_RANDOM_BOX:
				{
					//뽑은 아이템 화면
					if (isOpenRewardPopup)
					{
						_objectCharScoutEffect.SetActive(true);
						_objectCharScoutEffect.SendMessage("SetGoodsData", _goodsBuyData);
						_objectCharScoutEffect.SendMessage("SetRandomGoodsBasicList", resultGoodsList);
					}

					_objectMainInfo.SendMessage("ShowUnOtherCurrencyUseGoodsBuyGoods", _goodsBuyData);

					//주간 미션 -> 상품 구매
					MissionManager.CompleteMission((int)MissionWeelkyDetail.MWD_02_SHOP_02,
						_goodsBuyData._itemCode, 1);
				}
				break;	
			case ElementType.ET_CHAR:
				{
					
				}
				break;
			case ElementType.ET_EQUIP:
				{
					
				}
				break;
			case ElementType.ET_CASH:
				{					
				}
				break;
			case ElementType.ET_DUELSWORD:
				{
				}
				break;
			case ElementType.ET_RESOURCES:
				{	
				}
				break;
			case ElementType.ET_GOLD:
				{
				}
				break;
			case ElementType.ET_JEWELRY:
				{
				}
				break;
			case ElementType.ET_ESCORTSTONE:
				{
				}
				break;
			case ElementType.ET_ENERGY:
				{					
				}
				break;
			case ElementType.ET_MOVEMENT:
				{
				}
				break;

			case ElementType.ET_MEDAL:
				{		
				}
				break;

			case ElementType.ET_HONORPOINT:
				{					
				}
				break;

			case ElementType.ET_ARENASWORD:
				{					
				}
				break;
			
			case ElementType.ET_NEWSTAR_DUELSWORD:
				{					
				}
				break;
			case ElementType.ET_FREE_SCOUT:
				{					
				}
				break;
		}
		
		// Runs for every item type, so limited goods refresh their remaining count after any
		// purchase.
		_objectGoodsList.SendMessage("UpdateBuyLimitItem");

		//우편함 마일리지 정보
		SetMileageInfo();

	}

	//재화 구매 실패
	private void OnBuyFailed()
	{
		if (_goodsBuyData == null)
			return;
		
		// The message depends on the currency paid (_buyType), not on the item type: a resource
		// shows its name plus text 237, the listed currencies use their shortage text, and other
		// types show nothing.
		ElementType iType = (ElementType)_goodsBuyData._buyType;
		switch (iType)
		{
			case ElementType.ET_RESOURCES:
				{
					ResourcesBasic resourcesBasic = ResourcesData.GetResourcesBasicByCode(_goodsBuyData._buyCode);
					if (resourcesBasic != null)
					{
						_objectMsgBox.SetActive(true);
						_objectMsgBox.SendMessage("SetMessageBox", new MessageBoxData(resourcesBasic._nameNoneBB + " " + LocalTextData.GetLocalText(237), null, MsgBoxType.MSG_TIMECLOSE, 1f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
					}
				}
				break;
			case ElementType.ET_GOLD:
			case ElementType.ET_JEWELRY:
			case ElementType.ET_ESCORTSTONE:
			case ElementType.ET_MEDAL:
			case ElementType.ET_HONORPOINT:
				{
					//판매원
					_objectMsgBox.SetActive(true);
					_objectMsgBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetCurrencyMentLack(_goodsBuyData._buyType), null, MsgBoxType.MSG_TIMECLOSE, 1f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
					
				}
				break;
		}
	}
		
	//재화 갱신 성공
	private void OnRefreshGoodsComplete()
	{
		// A successful refresh rebuilds the whole shop, which also returns to tab 0 and drops
		// _goodsBuyData.
		CreateScoutShop();
	}

	//재화 갱신 실패 (골드가 부족함)
	private void OnRefreshGoodsFailedNotEnoughGold()
	{
		//네트워크 통신중 callback 에서 window show 하는 버그 수정
		StopCoroutine("WaitForNotEnoughGold");
		// Stopping by name first leaves at most one pending message when this failure arrives more
		// than once.
		StartCoroutine("WaitForNotEnoughGold");
	}

	//메세지창 확인 버튼
	private void OnMsgOk()
	{
		
	}

	//네트워크 통신중 callback 에서 window show 하는 버그 수정
	private System.Collections.IEnumerator WaitForNotEnoughGold()
	{
		yield return null;
		
		//판매원
		_objectMsgBox.SetActive(true);
		_objectMsgBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(21), null, MsgBoxType.MSG_TIMECLOSE, 1f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
	}

	//메세지창 X 버튼
	private void OnMsgX()
	{
	}
	
	//모병 연출 비활성화 (탭 버튼)
	private void CharScoutEffectActive(MainInfoState _showType)
	{
		// The tutorial transform is cached on first use.
		if (_tranformTutorial == null)
		{
			_tranformTutorial = _objectTutorialButton.transform;
		}

		// The state is forwarded only while the currency bar is active; the tutorial button moves
		// either way.
		if (_objectMainInfo.activeSelf) 
		{
			_objectMainInfo.SendMessage("SetMainInfoState", _showType);
		}
		
		if (_showType == MainInfoState.DISABLE_ALL)
		{
			// With the default position this lifts the button to (500, 790, 0); any other state
			// puts it back at the default.
			_tranformTutorial.localPosition = _defaultTutorialPos + new Vector3(0f, 500f, 0f);
		}
		else
		{
			_tranformTutorial.localPosition = _defaultTutorialPos;
		}
	}
	
	//npc 등장 연출
	private System.Collections.IEnumerator InObject(float _delay)
	{
		Transform _t = _objectNpc.transform;

		float _time = 0f;
		float _x = 0f;
		float _startX = _npcPos.x;

		yield return new WaitForSeconds(_delay);

		while(true)
		{
			_time += Time.deltaTime;

			// Checked before interpolating, so the fraction passed on stays at or below 1.
			if (_time > _inDuration)
			{
				break;
			}

			// Eases from _startX to 0 by the elapsed fraction: with _inDuration 0.5 and 0.25 s
			// elapsed the fraction is 0.5, and the same fraction sets the NPC's color.
			_x = AnimationEaseMath.easeOutBack(_startX, 0f, _time / _inDuration );
			_t.localPosition = new Vector3(_x, _t.localPosition.y, _t.localPosition.z);

			_objectNpc.SendMessage("SetColor",_time / _inDuration);

			yield return null;
		}

		// The final values are forced, so the NPC ends at full color at local (0, 0, 0), y and z
		// included.
		_objectNpc.SendMessage("SetColor", 1f);
		_t.localPosition = Vector3.zero;
	}	
	
	//상품 시간 종료
	private void ScoutRateUpTimeOut(int _index)
	{
		// Tabs are rebuilt when timed goods expire; the goods list returns to tab 0 only when the
		// expired tab is the one selected.
		SetTabButton();

		//현재 선택된 탭의 시간이 종료
		if (_selectGoodsTab == _index)
		{
			SelectGoodsTab(0);
		}
	}
	
	public void OnClickPercentageURL()
	{
		if (WebViewManager.instance)
			WebViewManager.instance.OnOpenEvent(AppURLData.GetPercentageWebView(), WebViewType.WVT_NORMAL);
	}
}
