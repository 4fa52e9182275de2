/*
 * Fills one selectable soul item slot from a shop goods record and forwards its clicks to the
 * object registered as its event trigger. The owning window sends SetEventTrigger and then
 * SetButton by message. SetButton creates the item icon on first use, looks up the soul item and
 * its character by code, and fills the icon, character icon, price count and currency icon. Buy
 * and info clicks reach the trigger only while it is active in the hierarchy.
 */
using UnityEngine;

public class LegendSoulItemSelectButton : MonoBehaviour {
	public GameObject    _objectCharIcon;
	public GameObject    _objectCurrenyIcon;
	public GameObject 	 _objectBuyCount;
	public GameObject 	 _objectBuyButton;
	
	private GameObject   _objectItemIcon;
	private GameObject   _objectEventTrigger;
	private GoodsDataBasic _goodsDataBasic;
	
	public Vector3 _itemIconPos = Vector3.zero;
	public Vector3 _itemIconScale = Vector3.one;
	public Vector3 _itemIconBackgroundScale = Vector3.one;
	
	/// <summary>
	/// Runs only once; later calls keep the existing icon. The new icon starts hidden with its
	/// collider off, so taps fall through to this button.
	/// </summary>
	void CreateIcon()
	{
		if (_objectItemIcon == null)
		{
			_objectItemIcon = Instantiate(Resources.Load("Prefabs/Icon/SoulItemIcon", typeof(GameObject))as GameObject, Vector3.zero, Quaternion.identity)as GameObject;
			
			Transform iconTransform = _objectItemIcon.transform;
			iconTransform.parent = transform;
			iconTransform.localPosition = _itemIconPos;
			iconTransform.localScale = _itemIconScale;
			_objectItemIcon.SendMessage("OnColliderEnabled", false);
			_objectItemIcon.SetActive(false);
		}
	}
	
	public void OnClickBuy()
    {   
		 // A slot cleared by SetButton(null) ignores buy clicks.
		 if (_goodsDataBasic == null)
			return;

		if (_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy)
		{
			_objectEventTrigger.SendMessage("OnBuyItem", _goodsDataBasic);
		}
 	}
	
	public void OnClickSoulItemInfo()
    {
		if (_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy)
		{
			SoulItemBasic _soulItemBasic = SoulItemInfoData.GetSoulItemBasicByCode(_goodsDataBasic._itemCode);
			_objectEventTrigger.SendMessage("ShowSoulItemInfo", _soulItemBasic);
		}
    }
	
	void SetEventTrigger(GameObject _objectTrigger)
	{
		_objectEventTrigger = _objectTrigger;
	}
	
	/// <summary>
	/// Passing null hides both the icon and the buy button. Otherwise the buy button is shown even
	/// when the soul item code has no match.
	/// </summary>
	void SetButton(GoodsDataBasic _basic)
	{
		CreateIcon();
		
		_goodsDataBasic = _basic;
		
		if (_goodsDataBasic == null)
		{
			_objectItemIcon.SetActive(false);
			_objectBuyButton.SetActive(false);
			return;
		}
		
		SoulItemBasic _soulItemBasic = SoulItemInfoData.GetSoulItemBasicByCode(_goodsDataBasic._itemCode);
		
		if (_soulItemBasic != null)
		{
			_objectItemIcon.SetActive(true);
			_objectItemIcon.SendMessage("SetSoulItemExtendsData", new SoulItemExtendsData(_soulItemBasic, 1));
			_objectItemIcon.SendMessage("SetBackGoundSacle", _itemIconBackgroundScale);
			
			CharBasic _charBasic = CharInfoData.GetCharBasicByUniqueCode(_soulItemBasic._charUniqueCode);
			
			if (_charBasic != null)
			{
				_objectCharIcon.SendMessage("ChangeSpriteByPath", _charBasic.GetCharDesignBasic(0)._uiIconImageName);
			}
		}
		
		_objectBuyButton.SetActive(true);
		
		_objectBuyCount.SendMessage("SetText", _goodsDataBasic._buyCount.ToString());
		_objectCurrenyIcon.SendMessage("ChangeSpriteByPath", ElementResourceData.GetElementResourceIconPath(_goodsDataBasic._buyType, _goodsDataBasic._buyCode));
		_objectBuyButton.SendMessage("Sort");
	}
}
