/*
 * Runs the soul item shop screen: on enable it waits briefly, fades in, builds the tab buttons,
 * brings in the salesman NPC and loads the default tab, then switches the background music.
 * Selecting a tab filters the shop's goods into a list shown by the goods list object and tells
 * the main info panel which extra currencies that tab uses. Buying sends two display types to
 * their selection windows and everything else through PurchaseManager, whose success callback
 * plays the buy effect, records the mission and refreshes the goods. Other objects reach its
 * handlers through SendMessage by method name.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class SoulItemShopWindow : MonoBehaviour 
{
	public Vector3 _npcPos = new Vector3(0.0f, 0.0f, 0.0f);

	/// <summary>
	/// The tutorial button's normal position; CharSoulItemEffectActive moves it 500 units up from
	/// here to hide it.
	/// </summary>
	public Vector3 _defaultTutorialPos = new Vector3(500.0f, 290.0f, 0.0f);
	
	public GameObject _objectSixDevilStarSoulItemSelectWindow;
	public GameObject _objectDominusOctoSoulItemSelectWindow;
	public Transform _npcParent;
	public GameObject _objectMainInfo;
	public GameObject _objectTabButtonList;
	public GameObject _objectTutorialButton;
	public GameObject _objectGoodsList;
	public GameObject _objectSoulItemBuyEffect;
	private Transform _tranformTutorial;
	public float _inDuration;

	private GameObject _objectNpc;
	/// <summary>
	/// Set only for a regular purchase; OnBuyOkComplete and OnBuyFailed return early while it is
	/// null.
	/// </summary>
	private GoodsDataBasic _goodsBuyData;
	private int _selectGoodsTab;
	/// <summary>
	/// The same list instance is sent to the goods list, which keeps it, so Clear and Add here also
	/// change what that object holds.
	/// </summary>
	private List<GoodsDataBasic> _goodsList = new List<GoodsDataBasic>();

	void Awake()
	{
		ResourceManager.PreLoadAudio(BundleType.Bgm, SoundExtendData.Data._lobbySoulItemShop);
	}

	void OnEnable()
	{
		StartCoroutine("EnableProcess");
	}

	IEnumerator EnableProcess()
	{
		yield return new WaitForSeconds(0.25f);

		BlackScene.instance.SetFadeOut(null, 0.3f);
		CreateSoulItemShop();

		GameUtil.PlayAudio(SoundType.ST_BGM, SoundExtendData.Data._lobbySoulItemShop);
	}

	void OnDisable()
	{
		// Cleanup and the switch back to lobby music only run when IsNotChangeLevel returns false.
		if(LoadingManager.IsNotChangeLevel())
		{
			return;
		}

		if(_objectNpc)
		{
			_objectNpc.SetActive(false);
		}
		_objectGoodsList.SetActive(false);
		_objectTutorialButton.SetActive(false);
		_objectSoulItemBuyEffect.SetActive(false);
		
		if(LoadingManager.IsNotChangeLevel() == false)
		{
			GameUtil.PlayAudio(SoundType.ST_BGM, SoundExtendData.Data._mainLobby);
		}
	}

	void CreateSoulItemShop()
	{
		// Resetting this makes purchase callbacks that arrive after reopening return early.
		_goodsBuyData = null;

		_objectTabButtonList.SetActive(true);
		_objectTabButtonList.SendMessage("SetSoulItemTabButton");
		SetSalesMan();
		// Because SelectGoodsTab toggles, this still lands on STT_NONE when STT_NONE is already
		// selected.
		SelectGoodsTab((int)ShopTabType.STT_NONE);
	}

	void CurrentSelectIndex(int _goodsTabIndex)
	{
		if(_objectTutorialButton != null)
		{
			_objectTutorialButton.SetActive(true);
		}
		_objectTabButtonList.SendMessage("CurrentSelectIndex", _goodsTabIndex);
	}

	void SetSalesMan()
	{
		// The NPC is created once and reused on later visits; an empty path leaves no NPC and
		// skips the slide-in.
		if( _objectNpc == null)
		{
			string strNpcPath = ShopGoodsData.GetSaleManIconPath(ShopType.ST_SOULITEM);

			if( string.IsNullOrEmpty(strNpcPath) )
			{
				GameUtil.Log("LargeTalkWindow -> GetNpcPrefabs() -> Error ! prefabs name is none = " + strNpcPath);
				return;
			}

			// A path of "none" in any letter case maps to the npc_none prefab.
			if( strNpcPath.ToLower() == "none" )
			{
				strNpcPath = "npc_none";
			}
			
			_objectNpc = NpcPrefabsManager.Instance.GetNpcPrefab( strNpcPath, _npcParent, _npcPos, Quaternion.Euler(new Vector3(0, 180, 0)));
		}

		if(_objectNpc != null)
		{
			if(_objectNpc.GetComponent<FadeEffectRecursive>() == null)
			{
				_objectNpc.AddComponent<FadeEffectRecursive>();	
			}
			NGUITools.SetActive(_objectNpc, true);

			// Starts at colour value 0; InObject raises it to 1 while sliding the NPC in.
			_objectNpc.SendMessage("SetColor", 0.0f);
			float _objectNpcInDelay = 0.0f;
			StartCoroutine("InObject", _objectNpcInDelay);
		}
	}
	
	/// <summary>
	/// Passing the current tab makes SelectGoodsTab treat it as a reselection, so the tab is turned
	/// off to STT_NONE.
	/// </summary>
	void ClearGoodsTab()
	{
		SelectGoodsTab(_selectGoodsTab);
	}
	
	void SelectGoodsTab(int _tab)
	{
		// Selecting the current tab again deselects it: choosing tab 2 twice leaves STT_NONE.
		if(_selectGoodsTab == _tab)
		{
			_tab = (int)ShopTabType.STT_NONE;
		}

		_selectGoodsTab = _tab;
		CurrentSelectIndex(_selectGoodsTab);

		_goodsList.Clear();
		_objectGoodsList.SetActive(true);
		_objectSoulItemBuyEffect.SetActive(false);
		List<GoodsDataBasic>  _listDataBasic = ShopGoodsData.GetSoulItemShopGoodsList();
		
		if(_listDataBasic == null)
		{
			return;
		}
		
		for(int i = 0  ; i < _listDataBasic.Count ; ++i)
		{
			if(_listDataBasic[i]._goodsTab != _tab)
			{
				continue;
			}
			
			// Only the plain display type and the two selection-window types are listed; other
			// display types in the tab are left out.
			if(_listDataBasic[i]._displayType == (int)GoodsDisplayType.GDT_NONE || _listDataBasic[i]._displayType == (int)GoodsDisplayType.GDT_DMINUSOCTO || _listDataBasic[i]._displayType == (int)GoodsDisplayType.GDT_SIXDEVILSTAR)
			{
				_goodsList.Add(_listDataBasic[i]);
			}
		}

		_objectGoodsList.SendMessage("SetGoodsList", _goodsList);
		
		SetTabUseGoodsList();
	}

	void SetTabUseGoodsList()
	{
		List<TabUseGoods> _tabUseList = null;

		_tabUseList = ShopGoodsData.GetTabUseGoodsListByShopType(ShopType.ST_SOULITEM, (int)ShopTabMainType.STMT_SOULITEM);

		if(_tabUseList == null)
		{
			return;
		}

		List<TabUseGoods> _showList = new List<TabUseGoods>();
		for(int i = 0  ; i < _tabUseList.Count ; ++i)
		{
			// Only entries for the current tab go to the main info panel; an empty list is still
			// sent.
			if(_tabUseList[i]._tabIndex != _selectGoodsTab)
			{
				continue;
			}

			_showList.Add(_tabUseList[i]);
		}

		_objectMainInfo.SendMessage("ShowUnOtherCurrencyUseGoodsList", _showList);
	}

	void OnGoodsBuy(GoodsDataBasic _goodsDataBasic)
	{
		// These two display types open a selection window with the goods index instead of buying
		// directly, and leave _goodsBuyData unchanged.
		if(_goodsDataBasic._displayType == (int)GoodsDisplayType.GDT_SIXDEVILSTAR)
		{
			_objectSixDevilStarSoulItemSelectWindow.SetActive(true);
			_objectSixDevilStarSoulItemSelectWindow.SendMessage("SetData", _goodsDataBasic._index);
		}
		else if(_goodsDataBasic._displayType == (int)GoodsDisplayType.GDT_DMINUSOCTO)
		{
			_objectDominusOctoSoulItemSelectWindow.SetActive(true);
			_objectDominusOctoSoulItemSelectWindow.SendMessage("SetData", _goodsDataBasic._index);
		}
		else
		{
			_goodsBuyData = _goodsDataBasic;
			// OnBuyOkComplete is passed as the success callback for this request.
			PurchaseManager.Instance.OnProcess(new ShopRequestData(0, ShopType.ST_SOULITEM, _goodsDataBasic, gameObject, OnBuyOkComplete, null, null, 0));
		}
	}
	
	void OnBuyOkComplete()
	{
		if(_goodsBuyData == null)
		{
			return;
		}

		// The granted items come from PurchaseManager's latest result and are handed to the buy
		// effect together with the purchased goods.
		List<RandomGoodsBasic> _resultList = PurchaseManager.Instance.GetResultGoodsItem();
		SetBuyEffect(new SoulItemBuyEffectData(_goodsBuyData, SoulItemBuyEffectType.SIBET_NORMAL, _resultList));

		_objectMainInfo.SendMessage("ShowUnOtherCurrencyUseGoodsBuyGoods", _goodsBuyData);
		// Counts one soul item shop mission step for the bought item code.
		MissionManager.CompleteMission(MissionConditionType.MCT_SOULITEMSHOP, _goodsBuyData._itemCode, 1);

		_objectGoodsList.SendMessage("UpdateItemList");
	}
	
	void FailBuyResult()
	{
		_objectGoodsList.SendMessage("UpdateItemList");
	}

	void SetBuyEffect(SoulItemBuyEffectData _effectData)
	{
		_objectSoulItemBuyEffect.SetActive(true);
		_objectSoulItemBuyEffect.SendMessage("SetSoulItemBuyEffectData", _effectData);
	}

	void OnBuyFailed()
	{
		if(_goodsBuyData == null)
		{
			return;
		}

		// Only resource and currency costs produce a shortage message; any other buy type shows
		// nothing.
		switch((ElementType)_goodsBuyData._buyType)
		{
			case ElementType.ET_RESOURCES:
			{
				ResourcesBasic _basic = ResourcesData.GetResourcesBasicByCode(_goodsBuyData._buyCode);
				if(_basic != null && FindObjectManager.instance != null)
				{
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(_basic._nameNoneBB + " " + LocalTextData.GetLocalText(237) , null, MsgBoxType.MSG_TIMECLOSE, 1, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				}
				break;
			}
			case ElementType.ET_GOLD:
			case ElementType.ET_JEWELRY:
			case ElementType.ET_ESCORTSTONE:
			case ElementType.ET_MEDAL:
			case ElementType.ET_HONORPOINT:
		    case ElementType.ET_MONSTER_HORN:
			{
				if(FindObjectManager.instance != null)
				{
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetCurrencyMentLack(_goodsBuyData._buyType), null, MsgBoxType.MSG_TIMECLOSE, 1, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				}
				break;
			}
		}
	}

	void CharSoulItemEffectActive(MainInfoState _showType)
	{
		// The tutorial transform is cached on first use.
		if(_tranformTutorial == null)
		{
			_tranformTutorial = _objectTutorialButton.transform;
		}	

		if(_objectMainInfo.activeSelf)
		{
			_objectMainInfo.SendMessage("SetMainInfoState", _showType);
		}
		
		if(_showType == MainInfoState.DISABLE_ALL)
		{
			// DISABLE_ALL pushes the tutorial button 500 units above its default, e.g. from (500,
			// 290) to (500, 790); any other state puts it back.
			_tranformTutorial.localPosition = _defaultTutorialPos + new Vector3(0.0f, 500.0f, 0.0f);
		}
		else
		{
			_tranformTutorial.localPosition = _defaultTutorialPos;
		}
	}

	/// <summary>
	/// Slides the NPC over _inDuration seconds on an ease-out-back curve from _npcPos.x to 0,
	/// raising its colour value in step with elapsed time, e.g. 0.5 at half the duration.
	/// </summary>
	IEnumerator InObject(float _delay)
	{
		Transform _t = _objectNpc.transform;

		float _time = 0.0f;
		float _outX = 0.0f;
		float _x;
		float _startX = _npcPos.x;

		yield return new WaitForSeconds(_delay);
		while(true)
		{
			_time += Time.deltaTime;
			if(_time > _inDuration)
			{
				break;
			}

			_x = AnimationEaseMath.easeOutBack(_startX, _outX, _time / _inDuration);
			_t.localPosition = new Vector3(_x, _t.localPosition.y, _t.localPosition.z);
			_objectNpc.SendMessage("SetColor", _time / _inDuration);
		
			yield return null;
		}

		// The loop exits on the frame that passes the duration without drawing it, so the final
		// colour and position are set here.
		_objectNpc.SendMessage("SetColor", 1.0f);
		_t.localPosition = Vector3.zero;;
	}
}
