/*
 * Holds store product records and turns their localized price text into revenue numbers and
 * currency codes. BillingManager is a persistent, self-creating singleton whose list of
 * BillingDataBasic is filled through SetDataBasic. Price text comes either from
 * SetDataBasicByPpgPrice or, on first request, from PlatformManager. Currency codes are found by
 * matching the price text against markers loaded once from an XML list of BillingPriceBasic
 * entries.
 */
using UnityEngine;
using System.Collections.Generic;

#region BillingDataBasic
public class BillingDataBasic
{
	public int					_code			=	0;						// 상품 코드 (EX. 에메랄드, 골드, 자석)
	public int					_goodsIndex		=	0;						// eGoodsCode (상품 코드)
	
	public int					_androidCode;							// 마켓에서 쓰이는 상품 코드
	public string				_androidName;							// 마켓에서 쓰이는 상품 코드
	public string				_androidTextString;						// 마켓에서 쓰이는 상품 가격
	
	public int					_iOSCode;								// 마켓에서 쓰이는 상품 코드
	public string				_iOSName;								// 마켓에서 쓰이는 상품 코드
	public string				_iOSTextString;							// 마켓에서 쓰이는 상품 가격
	
	public string				_textString		=	string.Empty;		// 로컬 설정 수치 ( LocalBillingList.xml )
	private string				_revenue		=	string.Empty;		// 매출수치
	
	public BillingDataBasic()
	{
	}
	
	public BillingDataBasic(int _code, int _goodsIndex, int _androidCode, string _androidName, string _androidTextString, int _iOSCode, string _iOSName, string _iOSTextString)
	{
		this._code 				= 	_code;
		this._goodsIndex 		=	_goodsIndex;
		
		this._androidCode		=	_androidCode;
		this._androidName		=	_androidName;
		this._androidTextString	=	_androidTextString;
		
		this._iOSCode			=	_iOSCode;
		this._iOSName			=	_iOSName;
		this._iOSTextString		=	_iOSTextString;
	}
	
	/// <summary>
	/// Always the Android product name, on every platform; it is the key for price lookups and for
	/// SetDataBasicByPpgPrice.
	/// </summary>
	public string GetStoreCode()
	{
		return _androidName;
	}
	
	public int GetStoreItemCode()
	{
		return _androidCode;
	}
	
	/// <summary>
	/// The platform price is cached only when it is non-empty. Otherwise local text 710 is returned
	/// and the platform is asked again on the next call.
	/// </summary>
	public string GetText()
	{
		if ( string.IsNullOrEmpty(_textString) == true )
		{
			_textString = PlatformManager.GetPriceInfoByProductId(GetStoreCode());
			if ( string.IsNullOrEmpty(_textString) == true )
			{
				return LocalTextData.GetLocalText(710);
			}
		}
		
		return _textString;
	}
	
	/// <summary>
	/// Keeps each character that is a dot or passes ChatInfoData.IsNumeric, and caches the result
	/// so later calls skip the work. Text containing "ribu" is scaled by 1000; taking IsNumeric as
	/// true for digits, "15 ribu" becomes "15" and then "15000". An empty result is recomputed on
	/// every call.
	/// </summary>
	public string GetTrimeRevenue()
	{
		if ( string.IsNullOrEmpty(_revenue) == true )
		{
			string text	=	GetText();
			char[] textsNum = text.ToCharArray();
			char pointText = '.';
			foreach (char t in textsNum)
			{
				if (t.Equals(pointText) || ChatInfoData.IsNumeric(t))
				{
					_revenue += t;
				}
			}
			
			if (text.Contains("ribu"))
			{
				float rev 		=	System.Convert.ToSingle(_revenue);
				_revenue		=	(rev * 1000.0f).ToString();
			}
		}
		
		return _revenue;
	}
	
	public string GetStringCurrency()
	{
		// Fills the cached price text the same way GetText does, but the return value does not
		// depend on it.
		if (string.IsNullOrEmpty(_textString) == true)
		{
			_textString = PlatformManager.GetPriceInfoByProductId(GetStoreCode());
		}
		
		return "Pmang_None_Code";
	}
}
#endregion

public class BillingManager : MonoBehaviour
{
	private static BillingManager			_instance			=	null;
	
	private BillingPriceDataBasicList		_billingPriceBasicList	=	null;
	
	public List<BillingDataBasic>			_billingDataBasicList	=	new List<BillingDataBasic>();
	
	/// <summary>
	/// Creates a new GameObject with this component on first use rather than searching the scene;
	/// Awake then keeps it across scene loads.
	/// </summary>
	public static BillingManager Instance
	{
		get
		{
			if(_instance == null)
			{
				GameObject Instance = new GameObject();
				if (Instance != null)
				{
					Instance.name		=	"_BillingManager";
					_instance			=	Instance.AddComponent<BillingManager>();
				}
			}
			
			return _instance;
		}
	}
	
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		GameUtil.AddDontDestroyObject(gameObject);
	}
	
	public void ReGameInit()
	{
		_billingDataBasicList.Clear();
	}
	
	public void Clear()
	{
		_billingDataBasicList.Clear();
	}
	
	/// <summary>
	/// Linear search returning the first record with the code; logs and returns null when none
	/// matches.
	/// </summary>
	public BillingDataBasic GetBillingDataBasic( int _code )
	{
		for ( int i = 0, count = _billingDataBasicList.Count; i < count; ++i )
		{
			if ( _billingDataBasicList[i]._code == _code )
			{
				return _billingDataBasicList[i];
			}
		}
		
		GameUtil.Log("GetBillingDataBasic BillingDataBasic null " + _code.ToString());
		return null;
	}
	
	public void SetDataBasic( BillingDataBasic _basic )
	{
		_billingDataBasicList.Add(_basic);
	}
	
	public List<BillingDataBasic> GetBillingDataBasicList()
	{
		return _billingDataBasicList;
	}
	
	/// <summary>
	/// Sets the price text of the first record whose store code matches, which GetText then returns
	/// without asking the platform.
	/// </summary>
	public void SetDataBasicByPpgPrice(string _productID, string _text)
	{
		for (int i = 0, count = _billingDataBasicList.Count; i < count; ++i)
		{
			if (_billingDataBasicList[i].GetStoreCode() == _productID)
			{
				_billingDataBasicList[i]._textString = _text;
				break;
			}
		}
	}
	
	/// <summary>
	/// The XML list is loaded on the first call and kept. Entries are tried in file order and the
	/// first whose marker appears in the text wins; with no match, the input text itself is
	/// returned.
	/// </summary>
	public string GetCurrencyCode(string _textCode)
	{
		if ( _billingPriceBasicList == null )
		{
			_billingPriceBasicList	=	XmlManager.LoadXML("BillingPriceDataBasicList", typeof(BillingPriceDataBasicList)) as BillingPriceDataBasicList;
		}
		
		for ( int i = 0, count = _billingPriceBasicList._itemList.Count; i < count; ++i )
		{
			if ( _billingPriceBasicList._itemList[i].IsContainCurrency(_textCode) == true )
			{
				return _billingPriceBasicList._itemList[i].GetCurrencyCode();
			}
		}
		
		GameUtil.Log("NotFind Match Currency Code : " + _textCode);
		return _textCode;
	}
}
