/*
 * Shows a modal telling the player they lack gold or jewels, with a button that leads to the
 * matching shop tab. SetMessageBox fills the text, sizes the window and starts the fade-in through
 * messages to other components on this object. OnClose starts the fade-out once. OnClickGo closes
 * the box, opens the shop or asks the UI move controller to go there, then sends the caller's
 * close callback.
 */
using UnityEngine;

public class ShopMoveMessageBox : MonoBehaviour 
{
	public GameObject	_objectUiMoveController;
	
	public GameObject	_background;
	public GameObject	_objectIcon;
	public Transform	_tranIcon;
	public Transform	_transButtonParent;
	
	public UILabel		_labelMent;
	public UISprite		_spriteWindow;
	public UISprite		_spriteWindow2;
	public Vector2		_windowSize;
	public Vector2		_windowSize2;
	public int			_fontHeight;
	
	public float		_buttonY = -70.0f;
	public float		_fadeEffectSec = 0.25f;
	
	ShopMoveMessageBoxData 	_messageData;
	
	// 상점 윈도우
	GameObject		_objectShopWindow;
	
	/// <summary>
	/// Set by OnClose so repeat close requests during the fade-out do nothing; SetMessageBox and
	/// OnDisable clear it.
	/// </summary>
	bool			_isHideProcess;
	
	void OnDestroy()
	{
		StopAllCoroutines();
		
		BackButtonManager.CloseWindow(gameObject);
	}
	
	void OnEnable()
	{
		BackButtonManager.OpenWindow(this.gameObject);
	}
	
	void OnDisable()
	{
		_isHideProcess = false;
		
		StopAllCoroutines();
		
		BackButtonManager.CloseWindow(gameObject);
	}
	
	GameObject GetShopWindow()
	{
		// The lookup result is cached, and the lookup is retried on each call while the window is
		// still null.
		if(_objectShopWindow == null)
		{
			if(FindObjectManager.instance)
			{
				_objectShopWindow = FindObjectManager.instance.GetObject("ShopWindow - Modal");
			}
		}
		return _objectShopWindow;
	}
	
	void SetMessageBox(ShopMoveMessageBoxData _data)
	{
		_isHideProcess = false;
		
		StopAllCoroutines();
		gameObject.SendMessage("StopAllProcess");
		gameObject.SendMessage("SetColor", 0.0f);
		
		_messageData = _data;
		
		_background.SetActive(true);
		_labelMent.gameObject.SetActive(true);
		_labelMent.text = string.Empty;
		string mentSrt = string.Empty;
		// Only the gold and jewelry tabs get a message, with "@" replaced by the currency name;
		// other tab types leave the label empty.
		switch(_messageData._shopTabType)
		{
			case ShopTabType.STY_GOLD: 
				mentSrt = string.Format("{0}\n{1}", LocalTextData.GetCurrencyMentLack(AccountData.DataType.ACCDATA_GVALUE), LocalTextData.GetLocalText(1718)); 
				mentSrt = mentSrt.Replace("@", LocalTextData.GetCurrencyNameNoneBB(AccountData.DataType.ACCDATA_GVALUE ));
				_labelMent.text = mentSrt; 
			break;
			case ShopTabType.STY_JEWELRY: 
				mentSrt = string.Format("{0}\n{1}", LocalTextData.GetCurrencyMentLack(AccountData.DataType.ACCDATA_PVALUE), LocalTextData.GetLocalText(1718));
				mentSrt = mentSrt.Replace("@",  LocalTextData.GetCurrencyNameNoneBB(AccountData.DataType.ACCDATA_PVALUE ));       
				_labelMent.text = mentSrt; 
			break;
		}
		_labelMent.supportEncoding = _messageData._bbCode;
		_labelMent.gradientTop = _messageData._labelTopColor;
		_labelMent.gradientBottom = _messageData._labelBottomColor;
		
		// Both windows grow by how far the label height exceeds _fontHeight, e.g. label 60, font
		// 30 and window y 200 give a height of 230.
		int extendSize = (_labelMent.height - _fontHeight);

		_spriteWindow.height = (int)_windowSize.y + extendSize;
		_spriteWindow2.height = (int)_windowSize2.y + extendSize;

		_objectIcon.SetActive(true);
		_objectIcon.SendMessage("ChangeSpriteByPath", _data._iconPath);
		// With a height of 230 the icon sits on the top edge at y 115 and the buttons below the
		// bottom edge at -115 + -70 = -185.
		_tranIcon.localPosition = new Vector3(0.0f, (float)_spriteWindow.height * 0.5f, 0.0f);
		_transButtonParent.localPosition = new Vector3(0.0f, (float)-_spriteWindow.height * 0.5f + _buttonY, 0.0f);
		gameObject.SendMessage("ActiveProcess", _fadeEffectSec);
	}
	
	public void OnClose()
	{
		if(_isHideProcess)
		{
			return;
		}
		_isHideProcess = true;
		
		_background.SetActive(false);
		gameObject.SendMessage("InActiveProcess");
	}
	
	public void OnClickGo()
	{
		GameObject window = GetShopWindow();
		
		OnClose();
		
		if(window)
		{
			// 상점 참조 제한이 없는 상점 시작 스테이지가 아님 
			if ( UserCampaignManager.GetStageNumber() <= UIBanData.GetUiBanBaicList()._shopLimitCampaignStage )
			{
				// At or below the shop limit stage the shop stays closed and the close callback
				// below is not sent.
				GameUtil.Log("UiBan Setting Miss??");
				return;
			}

			if(window.activeInHierarchy)
			{
				window.SetActive(false); // 기존 이펙트 다시 재생
			}
			window.SetActive(true);
			window.SendMessage("CreateShop");
			
			window.SendMessage("SelectShopTabType", (int)_messageData._shopTabType);
		}
		else if(_objectUiMoveController)
		{
			_objectUiMoveController.SendMessage("SelectTarget", new UIMoveControllerBasic(UIMoveType.UIMF_SHOP, (int)_messageData._shopTabType, 0, null, string.Empty));
		}
				
		if(_messageData._objectEventTrigger != null && _messageData._objectEventTrigger.activeInHierarchy && !string.IsNullOrEmpty(_messageData._closeFuc))
		{
			_messageData._objectEventTrigger.SendMessage(_messageData._closeFuc);
		}
	}
	
	public void OnGlobal() 
	{
		OnClose();
			
	}
}
