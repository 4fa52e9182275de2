/*
 * Runs a shop purchase from confirmation through server request to the follow-up messages.
 * OnProcess stores the request, checks the item name and the cost, and opens a yes/no box with
 * this game object passed in; cash goods first send a store check, and its callback builds that
 * box. When OnMsgOk runs, it starts platform billing for cash goods or calls OnRequest, which
 * sends a request for the shop type with OnPurchaseOkComplete as its callback. That handler reads
 * the first collected result to pick a message, updates the repeat-buy bonus counter and calls the
 * request's completion callback. All steps share one stored ShopRequestData, so a new OnProcess or
 * OnRequest replaces the data that later callbacks read.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 상점 클래스간 인터페이스 클래스
/// </summary>
public class PurchaseManager : MonoBehaviour {

	/// <summary>
	/// Lazy singleton: the first access creates a GameObject named "_PurchaseManager" and adds this
	/// component to it. Awake then keeps that object across scene loads. _instance is assigned only
	/// in this getter.
	/// </summary>
	public static PurchaseManager Instance {
        get {
            if (_instance == null)
            {
                GameObject purchaseObject = new GameObject();

                if (purchaseObject != null)
                {
                    purchaseObject.name = "_PurchaseManager";
                    _instance = purchaseObject.AddComponent<PurchaseManager>();
                }
            }

            return _instance;
        }
    }

	/// <summary>
	/// Backing field for Instance; nothing else in this class writes to it.
	/// </summary>
	private static PurchaseManager 	_instance		= null;

	/// <summary>
	/// The request being processed. The store check, confirmation, completion and failure handlers
	/// all read it, so it must stay set until the flow ends. When it is null, CheckRequestData
	/// fails.
	/// </summary>
	private ShopRequestData			_shopRequestData= null; // 상점 Request Data 
	/// <summary>
	/// Confirmation text. OnProcess and OnCompleteStoreCheck rebuild it for each purchase: a
	/// buy-after prefix followed by the guide text.
	/// </summary>
	private string					_purchaseMsg	= string.Empty;	// 구매 확인 메세지

	/// <summary>
	/// Filled from outside through AddResultGoodsItem, and cleared at the start of each OnRequest
	/// and by ReGameInit. OnPurchaseOkComplete looks only at element 0.
	/// </summary>
	private List<RandomGoodsBasic>	_buyResultGoodsList	= new List<RandomGoodsBasic>(); // 결과 아이템 리스트

	#region Init

	/// <summary>
	/// Clears per-session state. The object survives scene loads, so without this the last request
	/// and its results would carry over.
	/// </summary>
	public void ReGameInit() {

		_purchaseMsg		= string.Empty;
		_shopRequestData	= null;

		_buyResultGoodsList.Clear();
	}

	#endregion

	#region Result Goods

	public void AddResultGoodsItem(RandomGoodsBasic _basic) {

		_buyResultGoodsList.Add(_basic);
	}

	/// <summary>
	/// Returns the field itself, not a copy, so callers see any later Clear or Add.
	/// </summary>
	public List<RandomGoodsBasic> GetResultGoodsItem() {

		return _buyResultGoodsList;
	}

	#endregion

	/// <summary>
	/// Opens the shop policies URL in a normal web view.
	/// </summary>
	public void OnShopPolicies() {

		WebViewManager.instance.OnOpenEvent(AppURLData.GetShopPolicies(), WebViewType.WVT_NORMAL);
	}

	/// <summary>
	/// Entry point of a purchase. It stores the request, then either starts the cash store check or
	/// builds and shows the confirmation for an in-game currency. An empty name or cost text ends
	/// the call without a box; the cost helper has usually shown its own reason by then.
	/// </summary>
	public void OnProcess(ShopRequestData _requestData) {

		_shopRequestData = _requestData;

		if (CheckRequestData() == false) {
			return;
		}

		if (_shopRequestData._goodsDataBasic == null) {
			GameUtil.Log("goodsDataBasic is null");
			return;
		}

		// Cash goods skip the name and balance checks here. Their confirmation is built in
		// OnCompleteStoreCheck after the store check request returns.
		if (_shopRequestData._goodsDataBasic._buyType == (int)ElementType.ET_CASH) {
			WebServerModule.instance.Request(new StoreCheckRequest(OnCompleteStoreCheck));
			return;
        }

		// Empty means the item data was not found, the item type is not handled, or the inventory
		// has no room.
		string purchaseItemName = GetPurchaseItemName();

		if (string.IsNullOrEmpty(purchaseItemName)) {
			return;
		}

		// Empty means the balance is too low (a shortage box is already shown), a scout inventory
		// check failed, or the buy type is not handled.
		string useCurrency		= GetUseCurrencyName();

		if (string.IsNullOrEmpty(useCurrency)) {
			return;
		}

		int localCode			= 0;

		// Without a FindObjectManager, no message is built and no box opens, so the purchase
		// cannot go on from here.
		if (FindObjectManager.instance != null) {

			// Hot deal packages use fixed text 64019 and no buy-after prefix.
			if (_shopRequestData._goodsDataBasic._itemType == (int)ElementType.ET_EX_HOTDEAL_PACKAGE) {

				localCode		= 64019; // [%@는%#이 부족합니다.%#을 (를) 구해보세요.]
				_purchaseMsg	= string.Empty;

			} else {
				localCode		= _shopRequestData._goodsDataBasic._buyGuideMsgCode;
				_purchaseMsg	= GetStringBuyAfter(_shopRequestData._goodsDataBasic._buyMsgType);
			}

			// A zero guide code means the goods define no guide text, so the fallback text 22 is
			// used.
			if (localCode == 0) {
				localCode = 22;
			}

			string strAddMsg = string.Empty;

			if (_shopRequestData._goodsDataBasic._buyAddMsgCode != 0) {
				strAddMsg = LocalTextData.GetLocalText(_shopRequestData._goodsDataBasic._buyAddMsgCode);
			}

			// "#" is replaced by the cost text first, then "@" by the item name, and the optional
			// extra text goes last. For example, the template "@ (#)?" with item "Sword" and cost
			// "Gold 1,000" gives "Sword (Gold 1,000)?".
			_purchaseMsg += LocalTextData.GetLocalText(localCode).Replace("#", useCurrency).Replace("@", purchaseItemName) + strAddMsg;

			//# [%@를(%#)\n구매하시겠습니까 ?]
			FindObjectManager.instance.SetMessageBox(new MessageBoxData(_purchaseMsg, gameObject, MsgBoxType.MSG_YESNO, 0F, 2170, 1693));
		}
	}

	/// <summary>
	/// Callback for the cash store check. Text 2446 gets only "@" replaced, because cash goods have
	/// no cost text here. It relies on the request that OnProcess stored.
	/// </summary>
	private void OnCompleteStoreCheck() {

		string purchaseItemName = GetPurchaseItemName();

		if (string.IsNullOrEmpty(purchaseItemName)) {
			return;
		}

		if (FindObjectManager.instance != null) {

			_purchaseMsg = GetStringBuyAfter(_shopRequestData._goodsDataBasic._buyMsgType);

			//# [%@를(%#)\n구매하시겠습니까 ?]
			_purchaseMsg += LocalTextData.GetLocalText(2446).Replace("@", purchaseItemName);

			FindObjectManager.instance.SetMessageBox(new MessageBoxData(_purchaseMsg, gameObject, MsgBoxType.MSG_YESNO, 0F, 2170, 1693));
		}
	}

	/// <summary>
	/// Sends the server request that matches the shop type. Each request gets OnPurchaseOkComplete
	/// as its callback, so all shop types finish on the same path. Scout requests also pass the
	/// event index, trade requests the shop window, and costume requests the costume data and place
	/// type instead of the goods. An unknown type is only logged, and no completion callback
	/// follows.
	/// </summary>
	public void OnRequest(ShopRequestData _requestData) {

		// Makes the passed request the stored one, so the completion and failure handlers read
		// this purchase's data.
		if (_shopRequestData != _requestData) {
			_shopRequestData = _requestData;
		}

		if (CheckRequestData() == false) {
			return;
		}

		ShopType shopType 	 = _requestData._shopType;
		GoodsDataBasic _buyGd= null;
		CostumeBasic _buyCd	 = null;

		_buyGd = _requestData._goodsDataBasic;
		_buyCd = _requestData._costumeBasic;

		// Cleared before sending, so the completion handler sees only the results added for this
		// purchase.
		_buyResultGoodsList.Clear();

		switch (shopType) {
		case ShopType.ST_NORMAL		:
			WebServerModule.instance.Request(new ShopBuyRequest(_buyGd, OnPurchaseOkComplete));
            break;
		case ShopType.ST_SCOUT		:
			WebServerModule.instance.Request(new ScoutShopBuyRequest(_requestData._eventIndex, _buyGd, OnPurchaseOkComplete));
			break;
		case ShopType.ST_HOTDEAL 	:
			WebServerModule.instance.Request(new HotDealShopBuyRequest(_buyGd, OnPurchaseOkComplete));
			break;
		case ShopType.ST_TRADE		:
			WebServerModule.instance.Request(new TerritoryShopBuyRequest(_requestData._objectShopWindow, _buyGd, OnPurchaseOkComplete));
			break;
		case ShopType.ST_COSTUME	:
			WebServerModule.instance.Request(new CostumeBuyRequest(_buyCd, _requestData._costumePlaceType, OnPurchaseOkComplete));
			break;
		case ShopType.ST_SOULITEM	:
			WebServerModule.instance.Request( new SoulItemShopBuyRequest(_buyGd, OnPurchaseOkComplete));
			break;
		case ShopType.ST_HOTDEAL_PACKAGE:
			WebServerModule.instance.Request(new HotdealPackageShopBuyRequest(_buyGd, OnPurchaseOkComplete));
			break;
		default:
			GameUtil.Log("PurchaseManager - OnRequest => Error ShopType : " + shopType);
			break;
        }
	}

	/// <summary>
	/// Sends each failure type to its message handler. It needs a stored request, and failure types
	/// not listed do nothing.
	/// </summary>
	public void OnFailed(PurchaseFailedType _failedType) {

		if (CheckRequestData() == false) {
			return;
		}

		switch(_failedType) {
		case PurchaseFailedType.PFT_NOT_ENOUGH				: OnFailedNotEnough();					break;
		case PurchaseFailedType.PFT_NONE_GOODS				: OnFailedNoneGoodsItem();				break;
		case PurchaseFailedType.PFT_SALES_TIMEOUT			: OnFailedSalesTimeOut();				break;
		case PurchaseFailedType.PFT_LIMIT_COUNT				: OnFailedLimitCount();					break;
		case PurchaseFailedType.PFT_CHANGE_GOODS			: OnFailedByChangeShop();				break;
		case PurchaseFailedType.PFT_TERRITORIAL_INVASION	: OnFailedTerritoryInvasionShop();		break;
		case PurchaseFailedType.PFT_DUPLICATE_PURCHASE		: OnFailByDuplicatePurchase();			break;
		case PurchaseFailedType.PFT_COSTUME_EVENT_TIMEOVER	: OnFailByCostumEventTimeOverPurchase();			break;
		case PurchaseFailedType.PFT_COSTUME_SELLTYPE_ERROR	: OnFailByCostumSellTypeErrorPurchase();			break;
		case PurchaseFailedType.PFT_COSTUME_BUYCOUNT_ERROR	: OnFailByCostumBuyCountErrorPurchase();			break;
		case PurchaseFailedType.PFT_SHOP_DISCOUNT_TIMEOUT	: OnFailScountShopDiscountTimeOut();	break;
		}
	}

	#region Logic

	/// <summary>
	/// Keeps the object across scene loads and registers it with GameUtil's list of persistent
	/// objects.
	/// </summary>
	void Awake() {

		DontDestroyOnLoad(gameObject);
		GameUtil.AddDontDestroyObject(gameObject);
	}


	/// <summary>
	/// Passes the cancel answer to the request's optional callback. It reads _shopRequestData
	/// without a null check.
	/// </summary>
	private void OnMsgX() {

		if (_shopRequestData._onMsgX != null) {
			_shopRequestData._onMsgX();
		}
	}

	/// <summary>
	/// Runs the confirmed purchase. Cash goods look up billing data by the buy code and start the
	/// platform purchase with its store code; if that data is missing, it returns before _onMsgOk.
	/// Other goods go through OnRequest. _onMsgOk runs once the purchase has been started;
	/// completion is reported separately.
	/// </summary>
	private void OnMsgOk() {

		if (_shopRequestData._goodsDataBasic._buyType == (int)ElementType.ET_CASH) {

			BillingDataBasic billDataBasic = BillingManager.Instance.GetBillingDataBasic(_shopRequestData._goodsDataBasic._buyCode);

			if (billDataBasic == null) {
				return;
			}

			PlatformManager.Purchase(billDataBasic.GetStoreCode());
            
        } else {
			OnRequest(_shopRequestData);
		}

		if (_shopRequestData._onMsgOk != null) {
			_shopRequestData._onMsgOk();
		}
	}

	/// <summary>
	/// Handles the platform payment result. On success, cash goods with a stored request are
	/// reported to the install tracker, and the payment data goes to the server in a
	/// CheckBillingRquest. That request also finishes in OnPurchaseOkComplete. On failure, a box
	/// lists the payload, pay id, token and transaction id.
	/// </summary>
	public void OnPPlusPurchesComplete(PurchasePaymentData _purchasePaymentData) {

		if (_purchasePaymentData.IsOk()) {

			if (_shopRequestData != null && _shopRequestData._goodsDataBasic._buyType == (int)ElementType.ET_CASH) {
				AppsflyerTrackingManager.OnInAppPurchase(BillingManager.Instance.GetBillingDataBasic(_shopRequestData._goodsDataBasic._buyCode));
			}

			WebServerModule.instance.Request(new CheckBillingRquest(_purchasePaymentData, OnPurchaseOkComplete));
		} else {
			string _err		 = "billngPurchaseException _dev_payload : " + _purchasePaymentData._dev_payload + "_pay_id : " + _purchasePaymentData._pay_id + "_purchase_token : " + _purchasePaymentData._purchase_token + "_transaction_id : " + _purchasePaymentData._transaction_id;

			FindObjectManager.instance.SetMessageBox(new MessageBoxData(_err, null, MsgBoxType.MSG_SHADOW_OK, 0F, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));

		}
	}

	/// <summary>
	/// Shows the platform's failure message unchanged in a shadow OK box.
	/// </summary>
	public void OnPPlusPurchesFailed(string _msg) {

		FindObjectManager.instance.SetMessageBox(new MessageBoxData(_msg, null, MsgBoxType.MSG_SHADOW_OK, 0F, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
	}

	/// <summary>
	/// 현재 상품이 재구매 보상 중첩 가능한 상품인지 확인하 여 바 업데이트
	/// </summary>
	public void CheckCurrencyPurchaseBonus(GoodsDataBasic _goodsDataBasic, bool _isRetry = false)
	{
		// A repeat count of zero means the goods have no stacking bonus, and nothing is stored.
		// The counter is kept per goods index. Example with a repeat count of 3: the stored value
		// goes 0→1, then 1→2, then 2→3. At 3 it is reset to 0, the mail inventory is requested,
		// and text 2517 is queued.
		if( _goodsDataBasic._repeatBuyCount == 0 )
			return;

		int currentCount = PackageManager.GetCurrencyPurchaseBonus(_goodsDataBasic._index);
		++currentCount;

		PackageManager.SetCurrencyPurchaseBonus(_goodsDataBasic._index, currentCount);
		
		// 재화 중첩이 끝나면 재화 우편 수령
		if( currentCount >= _goodsDataBasic._repeatBuyCount )
		{
			PackageManager.SetCurrencyPurchaseBonus(_goodsDataBasic._index, 0);
			
			// Requests the mail inventory from the last known mail index, with no callback.
			// AfterMsgBox waits until the current box closes; a retry skips that message.
			WebServerModule.instance.Request(new MailInvenRequest(MailManager.GetLastMailIndex(), null));
			if( _isRetry == false )
				StartCoroutine("AfterMsgBox", LocalTextData.GetLocalText(2517).Replace("@", _shopRequestData._goodsDataBasic._repeatBuyCount.ToString()));
		}
	}

	/// <summary>
	/// Shared success path for every shop request and for billing checks. It plays the acquire
	/// sound and queues a result message when CheckNoSoundShopGoods allows it. Then come the scout
	/// message, the bonus counter and the request's completion callback, in that order.
	/// </summary>
	private void OnPurchaseOkComplete() {

		if (_shopRequestData == null) {
			GameUtil.Log("PurchaseManager - OnMsgOk() : _goodsPurchaseData is null");
			return;
		}

		if (CheckNoSoundShopGoods() == true) {

			PlayGetItemSound();

			// No results were collected, so only the generic text 172 is shown.
			if (_buyResultGoodsList.Count == 0) {
                GameUtil.Log("OnBuyOkComplete buy Result Count 0");
                OnPurchaseAfter(LocalTextData.GetLocalText(172));

			} else if (_shopRequestData._goodsDataBasic._buyType == (int)ElementType.ET_CASH) {

				OnPurchaseAfter(LocalTextData.GetLocalText(172));
			} else {

				// The type of the first result picks the message. Count-based currencies append
				// that result's count and a unit text. Resources use BuyAfterByResource. Types not
				// listed show nothing.
				switch ((ElementType)_buyResultGoodsList[0]._type) {
				case ElementType.ET_RESOURCES 		: BuyAfterByResource(_buyResultGoodsList[0]._code);                  											break;
				case ElementType.ET_DUELSWORD 		: OnPurchaseAfter(LocalTextData.GetLocalText(172) + "\n" + _buyResultGoodsList[0]._count.ToString() + LocalTextData.GetLocalText(2361));		break;
				case ElementType.ET_NEWSTAR_DUELSWORD:OnPurchaseAfter(LocalTextData.GetLocalText(172) + "\n" + _buyResultGoodsList[0]._count.ToString() + LocalTextData.GetLocalText(2858)); break;
				case ElementType.ET_MOVEMENT		: OnPurchaseAfter(LocalTextData.GetLocalText(172) + "\n" + _buyResultGoodsList[0]._count.ToString() + LocalTextData.GetLocalText(1618));		break;
				case ElementType.ET_RANDOM_BOX :
				case ElementType.ET_CHAR :
				case ElementType.ET_EQUIP :
				case ElementType.ET_CASH :
				case ElementType.ET_GOLD :
				case ElementType.ET_JEWELRY :
				case ElementType.ET_ESCORTSTONE :
				case ElementType.ET_ENERGY :
				case ElementType.ET_MEDAL :
				case ElementType.ET_HONORPOINT :
				case ElementType.ET_ARENASWORD :
				case ElementType.ET_COSTUME :
				case ElementType.ET_MONSTER_HORN :
				case ElementType.ET_SOUL_ITEM :
					OnPurchaseAfter(LocalTextData.GetLocalText(172));
					break;
				}
			}
		}

		// Runs whether or not a sound or message was played above. For scout purchases it is the
		// only result text.
		PurchaseCompleteAfterMSGCheck();

		// 재화 구매 후 구매가 완료 되었을 경우, 현재 상품이 재구매 보상 중첩 가능한 상품인지 체크
		CheckCurrencyPurchaseBonus(_shopRequestData._goodsDataBasic);

		if (_shopRequestData._onCompleteProcess != null) {
			_shopRequestData._onCompleteProcess();
		}
	}



    /// <summary>
    /// Scout purchases only. Buy message type 1 shows text 172, type 2 shows text 1644, and any
    /// other value shows nothing.
    /// </summary>
    private void PurchaseCompleteAfterMSGCheck() {

		if (_shopRequestData._shopType != ShopType.ST_SCOUT)
			return;

		switch (_shopRequestData._goodsDataBasic._buyMsgType)
		{
		case 1 : OnPurchaseAfter(LocalTextData.GetLocalText(172));
				break;

		case 2 : OnPurchaseAfter(LocalTextData.GetLocalText(1644));
				break;
		}
	}

	/// <summary>
	/// Returns false for the scout and soul item shops, and when the first result is a random box
	/// or a character. Otherwise it returns true, including when the result list is empty.
	/// </summary>
	private bool CheckNoSoundShopGoods() {

		if (_shopRequestData._shopType == ShopType.ST_SCOUT
			|| _shopRequestData._shopType == ShopType.ST_SOULITEM) {

			return false;
		}

		if (_buyResultGoodsList.Count == 0) {
			GameUtil.Log("_buyResultGoodsList Count is Zero");
			return true;
		}

		if (_buyResultGoodsList[0]._type == (int)ElementType.ET_RANDOM_BOX
			|| _buyResultGoodsList[0]._type == (int)ElementType.ET_CHAR) {

			return false;
		}

		return true;
	}

	/// <summary>
	/// The sound comes from the goods' item type, code and count, not from the collected results.
	/// </summary>
	private void PlayGetItemSound() {

		SoundManager.instance.PlayElementAcquireEffectSound((ElementType)_shopRequestData._goodsDataBasic._itemType, _shopRequestData._goodsDataBasic._itemCode, _shopRequestData._goodsDataBasic._itemCount);
	}



	#endregion

	#region Check Method

	/// <summary>
	/// PurchaseGoodsData를 전달 받았는지를 체크 한다.
	/// </summary>
	/// <returns>
	/// <c>true</c>PurchaseGoodsData가 있을 경우
	/// <c>false</c> PurchaseGoodsData가 없을 경우
	/// </returns>
	private bool CheckRequestData() {

		// Guard used by OnProcess, OnRequest and OnFailed so they stop when no request has been
		// stored.
		if (_shopRequestData == null) {
			GameUtil.Log("PurchaseManager : _shopRequestData is null");
			return false;
		}

		return true;
	}

	/// <summary>
	/// Checks that the bought item fits in its inventory. It is used only for scout purchases in
	/// GetUseCurrencyName. Data not found gives false with a log. A full character, equipment or
	/// soul item inventory gives false after a one-second box with text 2069. Random boxes defer to
	/// InventoryMaxCheckManager. Types not listed return true.
	/// </summary>
	private bool IsCheckInven(GoodsDataBasic _goodsDataBasic) {

		switch((ElementType)_goodsDataBasic._itemType) {

		case ElementType.ET_RANDOM_BOX :
			RandomBoxBasic _basic = RandomBoxData.GetRandomBoxBasic(_goodsDataBasic._itemCode);

			if (_basic == null) {
				GameUtil.Log("None Basic Code : " + _goodsDataBasic._itemCode + 
							" ElementType : " + (ElementType)_goodsDataBasic._itemType);
				return false;
			} else {
				if (InventoryMaxCheckManager.instance && 
					InventoryMaxCheckManager.instance.IsOpenAbleByRandomBoxBasic(_basic, false) == false) {
					return false;
				}
			}
			break;

		case ElementType.ET_CHAR :
			CharBasic _charBasic = CharInfoData.GetCharBasicByCode(_goodsDataBasic._itemCode);
			
			if (_charBasic == null) {
				GameUtil.Log("None Basic Code : " + _goodsDataBasic._itemCode + 
							" ElementType : " + (ElementType)_goodsDataBasic._itemType);
				return false;
			} else {
				// Checks room for one more character; the equipment and soul item cases below do
				// the same with a count of 1.
				if (CharInvenManager.IsCharInvenMaxCheck(1)) {
					// # [캐릭터 보관 가능 수량을 초과하여 캐릭터를 보유할 수 없습니다.]

					if (FindObjectManager.instance != null) {
						FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2069), null, MsgBoxType.MSG_TIMECLOSE, 1F, MsgCommandType.MCT_NONE, 
                            string.Empty, string.Empty, "GUI1*textbar_char1"));
					}

					return false;
				}
			}
			break;

		case ElementType.ET_EQUIP :
			EquipmentBasic _equipBasic = EquipmentInfoData.GetEquipmentByCode(_goodsDataBasic._itemCode);
			
			if (_equipBasic == null) {
				GameUtil.Log("None Basic Code : " + _goodsDataBasic._itemCode + 
							" ElementType : " + (ElementType)_goodsDataBasic._itemType);
				return false;
			} else {
				if (EquipInvenManager.IsEquipInvenMaxCheck(1)) {
					
					if (FindObjectManager.instance != null) {
						FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2069), null, MsgBoxType.MSG_TIMECLOSE, 1F, MsgCommandType.MCT_NONE, 
                            string.Empty, string.Empty, "GUI1*textbar_char1"));
					}


					return false;
				}
			}
			break;

		case ElementType.ET_SOUL_ITEM :
			SoulItemBasic _soulItemBasic = SoulItemInfoData.GetSoulItemBasicByCode(_goodsDataBasic._itemCode);
			
			if (_soulItemBasic == null) {
				GameUtil.Log("None Basic Code : " + _goodsDataBasic._itemCode + 
							" ElementType : " + (ElementType)_goodsDataBasic._itemType);
				return false;
			} else {
				if (SoulItemInvenManager.IsSoulItemInvenMaxCheck(1)) {
					
					if (FindObjectManager.instance != null) {
						FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2069), null, MsgBoxType.MSG_TIMECLOSE, 1F, MsgCommandType.MCT_NONE, 
                            string.Empty, string.Empty, "GUI1*textbar_char1"));
					}


					return false;
				}
			}
			break;

		case ElementType.ET_RESOURCES :
		case ElementType.ET_GOLD :
		case ElementType.ET_JEWELRY :
		case ElementType.ET_DUELSWORD :
		case ElementType.ET_ESCORTSTONE :
		case ElementType.ET_ENERGY :
		case ElementType.ET_MOVEMENT :
		case ElementType.ET_MEDAL :
		case ElementType.ET_HONORPOINT :
		case ElementType.ET_ARENASWORD :
		case ElementType.ET_NEWSTAR_DUELSWORD:
		case ElementType.ET_MONSTER_HORN:
		case ElementType.ET_FREE_SCOUT:
			break;
		}

		return true;
	}

	#endregion

	#region Use Method

	/// <summary>
	/// 구매할 아이템 명
	/// </summary>
	private string GetPurchaseItemName() {

		// Builds the item name for the confirmation. It also checks inventory room through
		// InventoryMaxCheckManager; those checks are skipped when that manager is absent. Returns
		// empty on any failed lookup, full inventory, or item type not handled, and OnProcess
		// treats empty as a stop.
		GoodsDataBasic _goodsDataBasic 	= _shopRequestData._goodsDataBasic;
		string		   _name		 	= string.Empty;

		switch ((ElementType)_goodsDataBasic._itemType) {

		case	ElementType.ET_RESOURCES:
			
			ResourcesBasic _resourceBasic = ResourcesData.GetResourcesBasicByCode(_goodsDataBasic._itemCode);

			if (_resourceBasic == null) {
				return string.Empty;
			}
			
			// "{0:n0}" adds group separators and no decimals, so a count of 12000 becomes "12,000"
			// (the separator depends on the culture). Unit text 38 is appended after it.
			_name		= _resourceBasic._nameNoneBB + string.Format("{0:n0}", _goodsDataBasic._itemCount) + LocalTextData.GetLocalText(38);			
			break;

		case	ElementType.ET_RANDOM_BOX:
			
			RandomBoxBasic _basic = RandomBoxData.GetRandomBoxBasic(_goodsDataBasic._itemCode);

			if (_basic == null) {
				return string.Empty;
			} else {
				if (InventoryMaxCheckManager.instance != null &&
					InventoryMaxCheckManager.instance.IsOpenAbleByRandomBoxBasic(_basic, false) == false) {
					return string.Empty;
				}
				
				// For a random box that drops a resource of type 3 which the use-item inventory
				// already holds, text 10227 is added to _purchaseMsg.
				if( _basic._dropResourceCode > 0 )
				{
					ResourcesBasic _dropResourceBasic = ResourcesData.GetResourcesBasicByCode(_basic._dropResourceCode);
					if( _dropResourceBasic != null && _dropResourceBasic._resourceType == 3 )
					{
						if( UseItemInvenManager.IsUseItemInvenBasicByCode(_dropResourceBasic._code) == true )
						{
							_purchaseMsg += LocalTextData.GetLocalText(10227);
						}
					}
				}
			}
			_name		= _basic._nameNoneBB;
			break;

		case	ElementType.ET_CHAR:
			
			CharBasic _charBasic = CharInfoData.GetCharBasicByCode(_goodsDataBasic._itemCode);

			if (_charBasic == null) {
				return string.Empty;
			} else {
				if (InventoryMaxCheckManager.instance != null &&
					InventoryMaxCheckManager.instance.IsOpenAbleChar(1, false) == false) {
					return string.Empty;
				}
			}

			_name		= _charBasic._name;
			break;

		case	ElementType.ET_EQUIP:
			
			EquipmentBasic _equipBasic = EquipmentInfoData.GetEquipmentByCode(_goodsDataBasic._itemCode);

			if (_equipBasic == null) {
				return string.Empty;
			} else {
				if (InventoryMaxCheckManager.instance != null &&
					InventoryMaxCheckManager.instance.IsOpenAbleEquip(1, false) == false) {
					return string.Empty;	
				}
			}

			_name		= _equipBasic._mainBasic._name;
			break;

		case	ElementType.ET_SOUL_ITEM:
			
			SoulItemBasic _soulItemBasic = SoulItemInfoData.GetSoulItemBasicByCode(_goodsDataBasic._itemCode);

			if (_soulItemBasic == null) {
				return string.Empty;
			} else {
				if (InventoryMaxCheckManager.instance != null &&
					InventoryMaxCheckManager.instance.IsOpenAbleSoulItem(1, false) == false) {
					return string.Empty;	
				}
			}

			_name		= _soulItemBasic._fullName;
			break;

		case ElementType.ET_DUELSWORD :
		case ElementType.ET_GOLD :
		case ElementType.ET_JEWELRY :
		case ElementType.ET_ESCORTSTONE :
		case ElementType.ET_ENERGY :
		case ElementType.ET_MOVEMENT :
		case ElementType.ET_MEDAL :
		case ElementType.ET_HONORPOINT :
		case ElementType.ET_ARENASWORD :
		case ElementType.ET_NEWSTAR_DUELSWORD:
		case ElementType.ET_MONSTER_HORN :
			
			_name		= LocalTextData.GetCurrencyNameNoneBB(_goodsDataBasic._itemType) + string.Format("{0:n0}", _goodsDataBasic._itemCount) + LocalTextData.GetLocalText(38);			
			break;

		case ElementType.ET_COSTUME:
			if (_shopRequestData._costumeBasic == null) {
				return string.Empty;
			}

			// Line breaks in the costume name become spaces, and a leading newline puts the name
			// on its own line.
			_name = "\n" + _shopRequestData._costumeBasic.GetCostumeName().Replace("\n", " ");
			break;
		case ElementType.ET_EX_HOTDEAL_PACKAGE:
			// Hot deal packages are looked up by the goods index, cast to uint.
			HotdealPackageBasic packageBasic = HotDealManager.GetHotDealPackageBasicByIndex((uint)_goodsDataBasic._index);
			
			if(packageBasic == null)
			{
				return string.Empty;
			}

			_name = packageBasic.GetMAXTitle();
			break;
		}

		return _name;
	}

	/// <summary>
	/// 상품을 구매할때 재화 명
	/// </summary>
	/// <returns>The use currency name.</returns>
	private string GetUseCurrencyName() {

		// Builds the cost text from the buy type and checks that the player can pay. When the
		// balance is too low, it shows a shortage box or a shop-move box and returns empty. Scout
		// purchases also need IsCheckInven to pass. Buy types not listed return empty.
		string		_name 		  = string.Empty;
		ShopType	_shopType	  = _shopRequestData._shopType;
		GoodsDataBasic _goodsDataBasic	  = _shopRequestData._goodsDataBasic;

		switch ((ElementType)_goodsDataBasic._buyType) {

		case ElementType.ET_RESOURCES:
			ResourcesBasic _resourceBasc = ResourcesData.GetResourcesBasicByCode(_goodsDataBasic._buyCode);

			if (_resourceBasc != null) {
				// A free scout skips the balance check: the goods must allow free use and the
				// daily free count must be above zero. The cost text is then text 6742 and the
				// count.
				if (CheckFreeCount(_shopType, _goodsDataBasic._useFreeScout) == true) {
					return _name = LocalTextData.GetLocalText(6742) + string.Format(" {0:n0}", _goodsDataBasic._buyCount);
				}

				// Compares the price with the owned count of that resource in the normal item
				// inventory.
				if (_goodsDataBasic._buyCount > ItemInvenManager.GetItemInvenCountByCode((int)ResourcesManager.Type.RT_NORMAL, _goodsDataBasic._buyCode)) {
					if (FindObjectManager.instance != null) {
						FindObjectManager.instance.SetMessageBox(new MessageBoxData(_resourceBasc._nameNoneBB + LocalTextData.GetLocalText(237), null, MsgBoxType.MSG_TIMECLOSE, 1F, MsgCommandType.MCT_NONE,
                            string.Empty, string.Empty, "GUI1*textbar_char1"));
					}
					return string.Empty;
				}

				if (_shopType == ShopType.ST_SCOUT && !IsCheckInven(_goodsDataBasic)) {
					return string.Empty;
				}

				if( _resourceBasc._resourceType == 3 )
				{
					if( UseItemInvenManager.IsUseItemInvenBasicByCode(_resourceBasc._code) == true )
					{
						_name = LocalTextData.GetLocalText(10227) + "\n";
					}
				}
				
				_name = _resourceBasc._nameNoneBB + string.Format(" {0:n0}", _goodsDataBasic._buyCount);
			}
			break;
		case ElementType.ET_ESCORTSTONE :
		case ElementType.ET_MEDAL :
		case ElementType.ET_HONORPOINT :
			// Escort stone, medal and honor point are checked against the user's currency count
			// for the buy type and get that currency's shortage text.
			if (_goodsDataBasic._buyCount > UserDataManager.UserData.GetCurrencyCountByElementType(_goodsDataBasic._buyType)) {
				if (FindObjectManager.instance != null) {
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetCurrencyMentLack(_goodsDataBasic._buyType), null, MsgBoxType.MSG_TIMECLOSE, 1F, MsgCommandType.MCT_NONE,
                        string.Empty, string.Empty, "GUI1*textbar_char1"));
				}
				return string.Empty;
			}

			if (_shopType == ShopType.ST_SCOUT && !IsCheckInven(_goodsDataBasic)) {
				return string.Empty;
			}

			_name = LocalTextData.GetCurrencyNameNoneBB(_goodsDataBasic._buyType) + string.Format(" {0:n0}", _goodsDataBasic._buyCount);
			break;
		// A gold or jewelry shortage opens a box that moves to the matching shop tab, instead of a
		// plain message.
		case ElementType.ET_GOLD :
			if (_goodsDataBasic._buyCount > UserDataManager.UserData.GetCurrencyCountByElementType(_goodsDataBasic._buyType)) {
				if (FindObjectManager.instance != null) {
                    FindObjectManager.instance.SetShopMoveMessageBox(new ShopMoveMessageBoxData( ShopTabType.STY_GOLD, false ));
                }
				return string.Empty;
			}

			if (_shopType == ShopType.ST_SCOUT && !IsCheckInven(_goodsDataBasic)) {
				return string.Empty;
			}

			_name = LocalTextData.GetCurrencyNameNoneBB(_goodsDataBasic._buyType) + string.Format(" {0:n0}", _goodsDataBasic._buyCount);
			break;
		case ElementType.ET_JEWELRY :
			if (_goodsDataBasic._buyCount > UserDataManager.UserData.GetCurrencyCountByElementType(_goodsDataBasic._buyType)) {
				if (FindObjectManager.instance != null) {
					FindObjectManager.instance.SetShopMoveMessageBox(new ShopMoveMessageBoxData(ShopTabType.STY_JEWELRY, false));
                }
				return string.Empty;
			}

			if (_shopType == ShopType.ST_SCOUT && !IsCheckInven(_goodsDataBasic)) {
				return string.Empty;
			}

			_name = LocalTextData.GetCurrencyNameNoneBB(_goodsDataBasic._buyType) + string.Format(" {0:n0}", _goodsDataBasic._buyCount);
			break;
		case ElementType.ET_CASH:
			_name = "캐쉬";
			break;
		}

		return _name;
	}

	/// <summary>
	/// 구매 후 메세지 내용
	/// </summary>
	/// <returns>The string buy after.</returns>
	/// <param name="_buyMsgType">Buy message type.</param>
	private string GetStringBuyAfter(int _buyMsgType) {

		// The prefix for the confirmation: text 2386 for direct use, text 2385 for storing, and
		// empty for other values.
		switch((TotalShopBuyMsgType)_buyMsgType) {
		case TotalShopBuyMsgType.TSBMT_DIRECT	: return LocalTextData.GetLocalText(2386); 		//# [%@를(%#)　착용하시겠습니까 ?]
		case TotalShopBuyMsgType.TSBMT_ARCHIVE	: return LocalTextData.GetLocalText(2385);		//#[%@를(%#)　보관하시겠습니까 ?]
		}

		return string.Empty;
	}

	/// <summary>
	/// 스카우트의 경우 무료 수량의 검사를 구매시 조사해서 계산한다.
	/// </summary>
	/// <param name="_useFree"> 무료 사용가능 여부 : 0 무료 사용불가 / 1 무료 사용 가능 </param>
	/// <returns>
	/// <c>true</c> 무료수량 존재
	/// <c>false</c> 무료수량 없음
	/// </returns>
	private bool CheckFreeCount(ShopType _type, int _useFree) {

		// A zero flag means the goods cannot be taken for free. Only the scout shop checks the
		// daily free count; other shops return false.
		if (_useFree == 0) {
			return false;
		}

		switch(_type) {
		case ShopType.ST_SCOUT	: return (UserDataManager.DailyData.GetFreeScoutCount() > 0);
		}

		return false;
	}

	/// <summary>
	/// 확인 메세지 박스에 문자열 - 띄우고 난 이후 메세지 박스 
	/// </summary>
	/// <param name="_text">Text.</param>
	private void OnPurchaseAfter(string _text) {

		// Starts the coroutine by its name string, so the 0.15 s delayed box can be stopped by
		// that name.
		StartCoroutine("NextMsgOk", _text);
	}

	private IEnumerator NextMsgOk(string _text) {

		// The short delay lets the box show after the current frame's UI changes.
		yield return new WaitForSeconds(0.15F);

		if (FindObjectManager.instance != null) {
			FindObjectManager.instance.SetMessageBox(new MessageBoxData(_text, null, MsgBoxType.MSG_SHADOW_OK, 0F, MsgCommandType.MCT_NONE, 
                string.Empty, string.Empty, "GUI1*textbar_char1"));
		}
	}

	/// <summary>
	/// Waits 0.5 s, then checks the "MessageBox" object once per frame while it is active, and
	/// shows the text once it is inactive. If that object is not found, nothing is shown.
	/// FindObjectManager.instance must exist when the wait ends.
	/// </summary>
	private IEnumerator AfterMsgBox(string _text) {
		yield return new WaitForSeconds(0.5F);

		GameObject _objectMsgBox 		= FindObjectManager.instance.GetObject("MessageBox");

		if (_objectMsgBox == null) {
			yield break;
		}

		do {

			if (_objectMsgBox.activeInHierarchy) {
				yield return null;			
			} else {
				if (FindObjectManager.instance) {
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(_text, null, MsgBoxType.MSG_SHADOW_OK, 0F, MsgCommandType.MCT_NONE,
                        string.Empty, string.Empty, "GUI1*textbar_char1"));
				}
				yield break;
			}

		} while (true);
	}

	/// <summary>
	/// Picks the result text by resource type. A resource that is missing or has a type not listed
	/// shows nothing.
	/// </summary>
	private void BuyAfterByResource(int _resourceCode) {

		ResourcesBasic _basic = ResourcesData.GetResourcesBasicByCode(_resourceCode);
		string	strMsg = string.Empty;

		if (_basic != null) {
			switch((ResourcesType)_basic._resourceType) {
			case ResourcesType.RT_NORMAL :
			case ResourcesType.RT_LEADERFRAME :
			case ResourcesType.RT_RUNE_PROMOTE :
			case ResourcesType.RT_CHAR_PIECE :
			case ResourcesType.RT_EQUIP_PIECE :
			case ResourcesType.RT_MILEAGE :
			case ResourcesType.RT_SCOUT_NEW_CHECK :
			case ResourcesType.RT_EQUIP_ENCHANT :
			case ResourcesType.RT_TARGET_ITEM_SELECT :
				OnPurchaseAfter(LocalTextData.GetLocalText(172));
                break;
			// Shows the amount for the user's current level, taken from UserLevelupInfoData, and
			// then unit text 1618.
			case ResourcesType.RT_CHARGE_MOVEMENT	:
				strMsg = string.Format("{0}\n{1}{2}",
                    LocalTextData.GetLocalText(172),
                    UserLevelupInfoData.GetLevelMovement(UserDataManager.UserData.GetLevel()).ToString(),
                    LocalTextData.GetLocalText(1618));

				OnPurchaseAfter(strMsg);
				break;
			// Text 404 gets "@" replaced by 1 plus _magicValue2. For example, 0.5 gives "1.5".
			case ResourcesType.RT_CHAR_EXP_BOOSTER:
				strMsg = string.Format("{0}\n{1}",
					LocalTextData.GetLocalText(172),
					LocalTextData.GetLocalText(404).Replace("@", (1f + _basic._magicValue2).ToString()));

				OnPurchaseAfter(strMsg);
				break;
			case ResourcesType.RT_NICKNAME_CHANGER :
			case ResourcesType.RT_TERM_PACKAGE :
				OnPurchaseAfter(LocalTextData.GetLocalText(1644));
				break;
			}
		}
	}

	/// <summary>
	/// Balance shortage reported by the failure path. For a resource the box shows its name and
	/// text 237; listed currencies use their own shortage text; other buy types show nothing.
	/// </summary>
	private void OnFailedNotEnough() {

		GoodsDataBasic _goodsDataBasic = _shopRequestData._goodsDataBasic;

		switch ((ElementType)_goodsDataBasic._buyType) {
		case ElementType.ET_RESOURCES :
			ResourcesBasic _basic = ResourcesData.GetResourcesBasicByCode(_goodsDataBasic._buyCode);

			if (_basic != null) {
				if (FindObjectManager.instance != null) {
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(_basic._nameNoneBB + LocalTextData.GetLocalText(237),null, MsgBoxType.MSG_TIMECLOSE, 1F, MsgCommandType.MCT_NONE,
                        string.Empty, string.Empty, "GUI1*textbar_char1"));
				}
			}
			break;
		case ElementType.ET_GOLD :
		case ElementType.ET_JEWELRY :
		case ElementType.ET_ESCORTSTONE :
		case ElementType.ET_MEDAL :
		case ElementType.ET_HONORPOINT :
			if (FindObjectManager.instance != null) {
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetCurrencyMentLack(_goodsDataBasic._buyType), null, MsgBoxType.MSG_TIMECLOSE, 1F, MsgCommandType.MCT_NONE,
                    string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			break;
		}
	}

	/// <summary>
	/// Each handler below shows one timed box with its own text. These first handlers close after 1
	/// second; the change, duplicate, costume and discount handlers use 2 seconds.
	/// </summary>
	private void OnFailedNoneGoodsItem() {

		if (FindObjectManager.instance != null) {
			FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1561), null, MsgBoxType.MSG_TIMECLOSE, 1F, MsgCommandType.MCT_NONE,
                string.Empty, string.Empty, "GUI1*textbar_char1"));
		}
	}

	private void OnFailedSalesTimeOut() {
		
		if (FindObjectManager.instance != null) {
			FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1562), null, MsgBoxType.MSG_TIMECLOSE, 1F, MsgCommandType.MCT_NONE,
                string.Empty, string.Empty, "GUI1*textbar_char1"));
		}
	}
	
	private void OnFailedLimitCount() {
		
		if (FindObjectManager.instance != null) {
			FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(430), null, MsgBoxType.MSG_TIMECLOSE, 1F, MsgCommandType.MCT_NONE,
                string.Empty, string.Empty, "GUI1*textbar_char1"));
		}
	}

	private void OnFailedByChangeShop() {

		if (FindObjectManager.instance != null) {
			FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(199), null, MsgBoxType.MSG_TIMECLOSE, 2F, MsgCommandType.MCT_NONE,
                string.Empty, string.Empty, "GUI1*textbar_char1"));
		}
	}

	/// <summary>
	/// Territory invasion: if the "TerritorialExpansion" object is active, it gets
	/// "StartCheckInvasion". Then the shop window stored in the request is told to close by
	/// message.
	/// </summary>
	private void OnFailedTerritoryInvasionShop() {

		GameObject obj = GameObject.Find("TerritorialExpansion");
		
		if (obj != null && obj.activeInHierarchy) {
			obj.SendMessage("StartCheckInvasion");
		}

		if (_shopRequestData._objectShopWindow != null) {
			_shopRequestData._objectShopWindow.SendMessage("OnClose");
		}
	}

	private void OnFailByDuplicatePurchase() {

		if (FindObjectManager.instance != null) {
			FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(199), null, MsgBoxType.MSG_TIMECLOSE, 2F, MsgCommandType.MCT_NONE,
				string.Empty, string.Empty, "GUI1*textbar_char1"));
		}
	}

	private void OnFailByCostumEventTimeOverPurchase()
	{
		if( FindObjectManager.instance != null )
		{
			FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(64034), null, MsgBoxType.MSG_TIMECLOSE, 2F, MsgCommandType.MCT_NONE,
				string.Empty, string.Empty, "GUI1*textbar_char1"));
		}
	}

	private void OnFailByCostumSellTypeErrorPurchase()
	{
		if( FindObjectManager.instance != null )
		{
			FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(64042), null, MsgBoxType.MSG_TIMECLOSE, 2F, MsgCommandType.MCT_NONE,
				string.Empty, string.Empty, "GUI1*textbar_char1"));
		}
	}

	private void OnFailByCostumBuyCountErrorPurchase()
	{
		if( FindObjectManager.instance != null )
		{
			FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(64043), null, MsgBoxType.MSG_TIMECLOSE, 2F, MsgCommandType.MCT_NONE,
				string.Empty, string.Empty, "GUI1*textbar_char1"));
		}
	}

	/// <summary>
	/// After the timeout box, it requests fresh discount data for the stored shop window, with no
	/// callback. The request is sent even when no box could be shown.
	/// </summary>
	private void OnFailScountShopDiscountTimeOut() {

		if (FindObjectManager.instance != null) {

			// # [구매에 시간이 너무 오래 걸립니다. 다시 시도해 주세요.]
			FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1771), null, MsgBoxType.MSG_TIMECLOSE, 2F, MsgCommandType.MCT_NONE,
                string.Empty, string.Empty, "GUI1*textbar_char1"));
		}

		WebServerModule.instance.Request(new ShopDiscountRequest(_shopRequestData._objectShopWindow, null));
	}

	#endregion
}
