/*
 * Confirmation popup for spending a currency. CurrencyUseMessageBoxData carries the message, icon,
 * required amount, currency kind and code, button text codes, and the GameObject to reply to.
 * SetMessageBox resets state, stretches the window to fit the message label, places the icon and
 * buttons, fills the cost and owned amounts through SetOkButton, then requests a fade-in. OnOk and
 * OnX record a command and call HidePopup, which requests a fade-out and sends OnMsgOk or OnMsgX
 * to the target if it is still active.
 */
using UnityEngine;

public class CurrencyUseMessageBoxData{
	public string _message;
	public int _buttonOkLocalCode;
	public int _buttonXLocalCode;
	public int _valueCount;
	public int _valueCode;
	/// <summary>
	/// Default icon path, used unless the caller overwrites this field after construction.
	/// </summary>
	public string _iconPath = "GUI1*textbar_char1"; 
	public GameObject _gameObject;
	public ElementType _elementType;	
	/// <summary>
	/// Parameter order differs from field order: the element type comes second, and the value code
	/// comes before the count.
	/// </summary>
	public CurrencyUseMessageBoxData(string _m,ElementType _e, int _vCode, int _vCount, GameObject _go, int _okLocalCode, int _xLocalCode){
	_message = _m;
	_valueCount = _vCount;
	_valueCode = _vCode;
	_gameObject = _go;
	_elementType = _e;
	_buttonOkLocalCode = _okLocalCode;
	_buttonXLocalCode = _xLocalCode;
	}
}
public class CurrencyUseMessageBox : MonoBehaviour {
	public GameObject _buttonX;
	public GameObject _buttonOK;	
	public GameObject _background;	
	public GameObject _objectIcon;	
	public Transform _tranIcon;	
	public GameObject _objectElementSort;	
	public GameObject _objectElementIcon;
	public UILabel _labelElementValue;
	public UILabel _labelElementHaveValue;
	public UILabel _labelMent;
	public UISprite _spriteWindow;
	public UISprite _spriteWindow2;
	public Vector3 _buttonXPosition;
	public Vector3 _buttonOKPosition;
	public Vector2 _windowSize;
	public Vector2 _windowSize2;
	public int _fontHeight;
	public Color _redTop;
	public Color _redBot;
	public Color _normalTop;
	public Color _normalBot;
	public float _fadeEffectSec = 0.25f;
	private CurrencyUseMessageBoxData _currencyUseMessageData;
	private MsgCommandType _msgCommandType;	
	/// <summary>
	/// Set by HidePopup so its work runs at most once per shown popup; SetMessageBox and OnDisable
	/// clear it.
	/// </summary>
	private bool _isHideProcess = false;
	void OnDestroy(){
		StopAllCoroutines();
		BackButtonManager.CloseWindow(gameObject);
	}
	private void OnEnable() {
		BackButtonManager.OpenWindow(gameObject);	
	}
	void OnDisable(){
		_isHideProcess = false;
		StopAllCoroutines();
		BackButtonManager.CloseWindow(gameObject);
	}
	
	/// <summary>
	/// A repeat call while hiding returns early, so the target never gets the reply twice. OnClose
	/// leaves the command at MCT_NONE from SetMessageBox, so it closes without sending any reply.
	/// </summary>
	void HidePopup(){
		if(_isHideProcess == true) {
			return;
		}
		_isHideProcess = true;		
		_background.SetActive(false);
		if(gameObject.activeInHierarchy == true) {
			gameObject.SendMessage("InActiveProcess");
		}
		if(_msgCommandType == MsgCommandType.MCT_OK){ 
		    if(_currencyUseMessageData._gameObject.activeInHierarchy == true) {
			_currencyUseMessageData._gameObject.SendMessage("OnMsgOk");
			}	
		} else if(_msgCommandType == MsgCommandType.MCT_X) { 
			if(_currencyUseMessageData._gameObject.activeInHierarchy == true) {
			_currencyUseMessageData._gameObject.SendMessage("OnMsgX");
			}
		}
	}
	
	/// <summary>
	/// Coroutines, running effects and colour are reset first, so a popup reused mid-fade starts
	/// from a clean state.
	/// </summary>
	private void SetMessageBox(CurrencyUseMessageBoxData _data){
		_isHideProcess = false;
		StopAllCoroutines();
		gameObject.SendMessage("StopAllProcess");		
		gameObject.SendMessage("SetColor", 0f);
		_currencyUseMessageData = _data;	
		_msgCommandType = MsgCommandType.MCT_NONE;				
		_background.SetActive(true);
		_labelMent.text = _currencyUseMessageData._message;		
		// The window grows by however much the label exceeds one line: a label height of 60 with
		// _fontHeight 24 adds 36 to both window sprites.
		int plusHeight = _labelMent.height - _fontHeight;
		_spriteWindow.height = (int)_windowSize.y + plusHeight;
		_spriteWindow2.height = (int)_windowSize2.y + plusHeight;
		
		_objectIcon.SetActive(true);
		_objectIcon.SendMessage("ChangeSpriteByPath", _data._iconPath);		
		// The icon is placed at half the resized window height above the origin.
		_tranIcon.localPosition = new Vector3(0,(float)(_spriteWindow.height*0.5f),0);
		
		_buttonX.SetActive(true);
		_buttonX.SendMessage("SetText", LocalTextData.GetLocalText(_data._buttonXLocalCode));		
		// Each button is lowered by half the extra height, so 36 extra pixels moves it down by 18.
		_buttonX.transform.localPosition = new Vector3(_buttonXPosition.x, _buttonXPosition.y - (_labelMent.height - _fontHeight)*0.5f);
		_buttonOK.SetActive(true);
		_buttonOK.SendMessage("SetText", LocalTextData.GetLocalText(_data._buttonOkLocalCode));
		_buttonOK.transform.localPosition = new Vector3(_buttonOKPosition.x, _buttonOKPosition.y - (_labelMent.height - _fontHeight)*0.5f);
		SetOkButton();
		gameObject.SendMessage("ActiveProcess",_fadeEffectSec);
	}
    /// <summary>
    /// Looks up the owned amount by element type. Resource items are counted in the inventory by
    /// value code. Any type without a case leaves the amount at 0, so any positive cost shows in
    /// red.
    /// </summary>
    private void SetOkButton(){

    	int haveCurrency = 0;
    	string currencyIconPath = ElementResourceData.GetElementResourceIconPath((byte)_currencyUseMessageData._elementType, _currencyUseMessageData._valueCode);
    	_objectElementIcon.SendMessage("ChangeSpriteByPath", currencyIconPath);

		switch(_currencyUseMessageData._elementType) {
			case ElementType.ET_GOLD:
				haveCurrency = UserDataManager.UserData.GetGold();
				break;
			case ElementType.ET_JEWELRY:
				haveCurrency = UserDataManager.UserData.GetJewelry();
				break;
			case ElementType.ET_ESCORTSTONE:
				haveCurrency = UserDataManager.UserData.GetEscortGold();
				break;
			case ElementType.ET_MEDAL:
				haveCurrency = UserDataManager.UserData.GetMedal();
				break;
			case ElementType.ET_HONORPOINT:
				haveCurrency = UserDataManager.UserData.GetHonorPoint();
				break;
			case ElementType.ET_RESOURCES:
				haveCurrency = ItemInvenManager.GetItemInvenCountByCode(1, _currencyUseMessageData._valueCode);
				break;
			case ElementType.ET_DUELSWORD:
				haveCurrency = UserDataManager.UserData.GetDuelSword();
				break;
			case ElementType.ET_NEWSTAR_DUELSWORD:
				haveCurrency = UserDataManager.UserData.GetNewStarDuelSword();
				break;
			case ElementType.ET_MONSTER_HORN:
				haveCurrency = UserDataManager.DailyData.GetPartyRaidPlayCount();
				break;
		}
		// Red when the required count exceeds what is owned; an equal amount counts as affordable.
		if(_currencyUseMessageData._valueCount > haveCurrency) {
			_labelElementValue.gradientTop = _redTop;
			_labelElementValue.gradientBottom = _redBot;
		} else {
			_labelElementValue.gradientTop = _normalTop;
			_labelElementValue.gradientBottom = _normalBot;
		}
    	
    	_labelElementValue.text = string.Format("{0:n0}", _currencyUseMessageData._valueCount);
    	// Argument 1, the local text, is printed before the owned count, and the count gets group
    	// separators: 12345 shows as 12,345.
    	_labelElementHaveValue.text = string.Format("{1} {0:n0}",  haveCurrency, LocalTextData.GetLocalText(222));
		_objectElementSort.SendMessage("Sort");
    }
	private void SetTextChange(string _text){
		_labelMent.text = _text;		
	}
	public void OnClose(){
		_buttonX.SetActive(false);
		_buttonOK.SetActive(false);
		HidePopup();
	}
	public void OnOk(){
		// Buttons are hidden first. If the data or its target is missing, the method returns
		// without hiding the popup. If the target is inactive, the command is left unchanged and
		// HidePopup sends nothing.
		_buttonX.SetActive(false);
		_buttonOK.SetActive(false);
		if(_currencyUseMessageData == null){
			return;
		}
		if(_currencyUseMessageData._gameObject == null){
			return;
		}
		if(_currencyUseMessageData._gameObject.activeInHierarchy == true) {
		    _msgCommandType = MsgCommandType.MCT_OK;
		}
		HidePopup();
	}
	public void OnX(){
		_buttonX.SetActive(false);
		_buttonOK.SetActive(false);
		if(_currencyUseMessageData == null){
			return;
		}
		if(_currencyUseMessageData._gameObject == null){
			return;
		}
		if(_currencyUseMessageData._gameObject.activeInHierarchy == true) {
		    _msgCommandType = MsgCommandType.MCT_X;
	    }
		HidePopup();
	}
}
