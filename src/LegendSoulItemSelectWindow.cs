/*
 * Shows the soul item choices that belong with one shop goods entry and runs their purchase. On
 * first use, SetData builds one button per position transform. It then filters the soul item shop
 * list by the chosen goods' display type and hands each button a goods record, with this object as
 * its trigger. Buttons call back OnBuyItem or ShowSoulItemInfo by message. A purchase goes through
 * PurchaseManager, whose completion callback sends SetBuyEffect to the shop window and closes this
 * window.
 */
using UnityEngine;
using System.Collections.Generic;

public class LegendSoulItemSelectWindow : MonoBehaviour {
	public GameObject    _objectSoulItemShopWindow;
	public Transform[] _transformButtonPositions;
	
	private GoodsDataBasic _selectBasic;
	
	private List<GameObject>            _buttonList = new List<GameObject>();
	private List<GoodsDataBasic> _goodsList = new List<GoodsDataBasic>();
	
	void CreateButton()
	{
		// Buttons are created only while the list is empty, so repeated SetData calls reuse them.
		if (_buttonList.Count == 0)
		{
			if (_transformButtonPositions != null)
			{
				for(int i = 0, count = _transformButtonPositions.Length; i < count; ++i)
				{
					GameObject _object = Instantiate(Resources.Load("Prefabs/SoulItemWindow/LegendStarSoulItemSelectButton", typeof(GameObject))as GameObject, Vector3.zero, Quaternion.identity)as GameObject;
					
					Transform _selectTransform = _object.transform;
					_selectTransform.parent = _transformButtonPositions[i];
					_selectTransform.localScale = Vector3.one;
					_selectTransform.localPosition = Vector3.zero;
					
					_buttonList.Add(_object);
				}
			}
		}
	}
	
	void SetData(int _goodsIndex)
    {
		CreateButton();
    
		GoodsDataBasic _findData = ShopGoodsData.GetSoulItemShopGoodsByIndex(_goodsIndex);
        
        List<GoodsDataBasic> _soulItemShopGoodsListTemp = ShopGoodsData.GetSoulItemShopGoodsList();
		_goodsList.Clear();
		for (int i = 0, count = _soulItemShopGoodsListTemp.Count; i < count; i++)
		{
			// An S3 fixed goods keeps the entries of the S3 soul item tab, and an S5 fixed goods
			// keeps the S5 entries. Any other display type leaves the list empty and hides every
			// button.
			if(_findData._displayType == (int)SoulItemDisplayType.SIDT_FIXED_S3 && _soulItemShopGoodsListTemp[i]._displayType == (int)ShopTabType.STT_SOULITEM_S3)
			{
				_goodsList.Add(_soulItemShopGoodsListTemp[i]);
			}

			if(_findData._displayType == (int)SoulItemDisplayType.SIDT_FIXED_S5 && _soulItemShopGoodsListTemp[i]._displayType == (int)ShopTabType.STT_SOULITEM_S5)
			{
				_goodsList.Add(_soulItemShopGoodsListTemp[i]);
			}
		}
		
		for(int i = 0, count = _buttonList.Count; i < count; ++i)
		{
			// With 4 positions and 2 matches, buttons 2 and 3 are hidden.
			if (i >= _goodsList.Count)
			{
				_buttonList[i].SetActive(false);
			}
			else
			{
				_buttonList[i].SetActive(true);
		        _buttonList[i].SendMessage("SetEventTrigger", gameObject);
		        _buttonList[i].SendMessage("SetButton", _goodsList[i]);
			}
		}
	}
	
	
	void OnBuyItem(GoodsDataBasic _goodsDataBasic){
		
		// Kept so OnBuyComplete can pass the bought goods to the effect.
		_selectBasic = _goodsDataBasic;
	 	PurchaseManager.Instance.OnProcess(new ShopRequestData(0, ShopType.ST_SOULITEM, 
																								_selectBasic, gameObject, 
																								new UnityEngine.Events.UnityAction(OnBuyComplete),
																								null,
																								null));
	}
	
	public void OnBuyComplete()
	{
		List<RandomGoodsBasic> _randomGoodsBasicList = PurchaseManager.Instance.GetResultGoodsItem();
		
		// An empty result skips the effect, but the window still closes.
		if(_randomGoodsBasicList.Count > 0)
		{
			_objectSoulItemShopWindow.SendMessage("SetBuyEffect", new SoulItemBuyEffectData(_selectBasic, 
																													SoulItemBuyEffectType.SIBET_SIX_DEVIL, _randomGoodsBasicList));
		}
		
		OnClickClose();
	}
	
	void ShowSoulItemInfo(SoulItemBasic _basic)
    {
    	if (_basic == null)
			return;
		
		if (FindObjectManager.instance == null)
			return;
		
		int _type = 1;
		// The viewer code puts the type in the last two digits, below the soul item code: code 37
		// gives 37*100+1 = 3701.
		int _fullCode = (_basic._code * 100) + _type;
		FindObjectManager.instance.SetViewer(new ViewerCardInfo(19, _fullCode, 0));
    }
    
	public void OnClickClose()
    {
		gameObject.SendMessage("OnClose");
 	}
}
