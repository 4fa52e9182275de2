/*
 * Plays the reveal after a soul item purchase, then offers result, buy-more and OK buttons. The
 * shop window passes a SoulItemBuyEffectData by message, and StartCharGetEffectProcess shows each
 * bought item in turn, waiting between items for the animation to finish. EndSoulItemGetEffectUI
 * then picks the buttons and price. Skip, background and close clicks jump or stop the animation.
 * The buy-more price follows any shop discount, with a once-per-second countdown while one runs.
 * Unless the application is quitting, disabling the object stops coroutines, resets the shop
 * window and unregisters it from the back button manager.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using System.Collections.Generic;

public enum SoulItemBuyEffectType
{
	SIBET_THREE_DEVIL,
	SIBET_SIX_DEVIL,
	SIBET_FIVE_STAR,
	SIBET_NORMAL
}

/// <summary>
/// The single-goods constructor wraps its item in a new one-element list. The list constructor
/// stores the caller's list reference, so later changes to that list show here.
/// </summary>
public struct SoulItemBuyEffectData
{
	public GoodsDataBasic _goodsDataBasic;
	public SoulItemBuyEffectType _type;
	
	public List<RandomGoodsBasic> _randomGoodsBasicList;
	
	public SoulItemBuyEffectData(GoodsDataBasic _goodsData, SoulItemBuyEffectType _tp, RandomGoodsBasic _basic)
	{
		_type = _tp;
		_goodsDataBasic = _goodsData;
		_randomGoodsBasicList = new List<RandomGoodsBasic>();
		_randomGoodsBasicList.Add(_basic);
	}
	
	public SoulItemBuyEffectData(GoodsDataBasic _goodsData, SoulItemBuyEffectType _tp, List<RandomGoodsBasic> _basicList)
	{
		_type = _tp;
		_goodsDataBasic = _goodsData; 
		_randomGoodsBasicList = _basicList;
	}	
}

public class SoulItemBuyEffect : MonoBehaviour {
	public GameObject _objectAllReciveResult;
	
	public GameObject _objectSoulItemShopWindow;
	public GameObject _objectAnim;
	public Animation _animation;
	
	public UISprite _spriteCharIcon;
	public UISprite [] _spriteSoulItemIcon;
	public UISprite [] _spriteSoulItemIconBackground;
	
	public UILabel    [] _labelName;
	public UILabel    [] _labelCharName;
	
	public GameObject _objectSkipButton;
	
	public GameObject _objectMoreBuyButton;
	public GameObject _objectResultButton;
	public GameObject _objectOkButton;
	
	public GameObject _objectPriceIcon;
	public GameObject _objectNextGoodsIcon;
	public GameObject _objectInventoryCountWidget;
	public UILabel _labelPriceValue;
	
	SoulItemBuyEffectData _data;
	ShopDiscountBasic _soulItemShopDiscount;
	StringBuilder _sb = new StringBuilder();
	
	/// <summary>
	/// Set on quit so that OnDisable returns early instead of resetting the animation and shop
	/// window during shutdown.
	/// </summary>
	bool _isApplicationQuit = false;
	
	/// <summary>
	/// Replaced by each shown item's acquire sound, so OnPlayResultSound plays the last one set.
	/// </summary>
	string _acqureSoulItemSound = "none";
	
	void OnApplicationQuit() {
        _isApplicationQuit = true;
    }
    
	void OnEnable()
	{
		BackButtonManager.OpenWindow(gameObject);
	}
	
	void OnDisable()
	{
		if(_isApplicationQuit){
			return;
		}
		
		_objectAnim.SetActive(false);
		StopAllCoroutines();
		_objectSoulItemShopWindow.SendMessage("CharSoulItemEffectActive", MainInfoState.NONE);
		
		BackButtonManager.CloseWindow(gameObject);
	}
	
	void SetSoulItemBuyEffectData(SoulItemBuyEffectData _effectData)
    {
    	_data = _effectData;
    	
    	// The discount is looked up once per effect and reused by SetPrice, including after an
    	// application resume.
    	_soulItemShopDiscount = ShopDiscountManager.GetShopDiscountCheck((int)ShopType.ST_SOULITEM, _data._goodsDataBasic);
      
    	StartCoroutine("StartCharGetEffectProcess");
    }
    
    void CheckNextGoods()
	{
		// Only a positive next index that differs from the goods' own index swaps in the next
		// goods; zero or a self reference keeps the current one.
		if (_data._goodsDataBasic._nextGoodsIndex > 0)
		{
			if (_data._goodsDataBasic._index == _data._goodsDataBasic._nextGoodsIndex)
				return;
				
			GoodsDataBasic _goodsData = ShopGoodsData.GetSoulItemShopGoodsByIndex(_data._goodsDataBasic._nextGoodsIndex);
			_data._goodsDataBasic   = _goodsData;
		}
	}
	
    void StartCharGetEffectUI()
    {
    	_objectSkipButton.SetActive(true);
    	
    	_objectSoulItemShopWindow.SendMessage("CharSoulItemEffectActive", MainInfoState.DISABLE_ALL);
    	
    	_objectMoreBuyButton.SetActive(false);
    	_objectResultButton.SetActive(false);
    	_objectOkButton.SetActive(false);
    	_objectInventoryCountWidget.SetActive(false);
    }
    
    void EndSoulItemGetEffectUI()
    {
    	_objectSkipButton.SetActive(false);

		// A nonzero next index means further purchases are offered. Otherwise only OK is shown and
		// the shop window gets DISABLE_BACKBUTTON.
		if (_data._goodsDataBasic._nextGoodsIndex != 0)
		{
			CheckNextGoods();
    		_objectResultButton.SetActive(true);
    		_objectMoreBuyButton.SetActive(true);
    		_objectMoreBuyButton.SendMessage("SetGoodsDataBasic", _data._goodsDataBasic);
			SetPrice();
		}
		else
		{
			_objectSoulItemShopWindow.SendMessage("CharSoulItemEffectActive", MainInfoState.DISABLE_BACKBUTTON);
		}
		
		_objectOkButton.SetActive(true);
		_objectInventoryCountWidget.SetActive(true);
		
		// With three or more results the summary panel opens by itself, so a list of 3 goes
		// straight to the result view.
		if (_data._randomGoodsBasicList.Count > 2)
			OnClickResult();
    }
    
    IEnumerator StartCharGetEffectProcess()
    {
		StartCharGetEffectUI();
    	
    	for (int i = 0, max = _data._randomGoodsBasicList.Count; i < max; ++i)
    	{
    		int _fullCode = _data._randomGoodsBasicList[i]._code;
			// The reward code holds the soul item code above its last two digits: 3701 / 100 = 37.
			// Unknown codes are logged and skipped, so no animation plays for them.
			SoulItemBasic _soulItemBasic = SoulItemInfoData.GetSoulItemBasicByCode(_fullCode / 100);
			
			if (_soulItemBasic == null)
			{
    			GameUtil.Log("SoulItemBuyEffect SoulItemBasic is null : full code = " + _fullCode);
    			
    			continue;
			}
				
			SetSoulItemEffect(_soulItemBasic);
    		
    		_objectAnim.SetActive(true);
			_objectAnim.SendMessage("AnimPlay", _soulItemBasic._acquireAnim);
				
			_acqureSoulItemSound = _soulItemBasic._acquireSound;
			
			// Waits one frame at a time until the animation stops before moving to the next item.
			while(_animation.isPlaying)
			{
				yield return null;
			}
    	}
    	
    	EndSoulItemGetEffectUI();
    }
    
    void SetSoulItemEffect(SoulItemBasic _soulItemBasic)
    {
    	int _index = 0, _count = 0;
    	
    	for (_index = 0, _count = _spriteSoulItemIcon.Length; _index < _count; ++_index)
		{
			ChangeSpriteByPath(_spriteSoulItemIcon[_index], _soulItemBasic._iconImagePath);
		}
		
		for (_index = 0, _count = _spriteSoulItemIconBackground.Length; _index < _count; ++_index)
		{
			ChangeSpriteByPath(_spriteSoulItemIconBackground[_index], SoulItemInfoData.GetBackgroundPathByType(_soulItemBasic._slot));
		}
		
		for (_index = 0, _count = _labelName.Length; _index < _count; ++_index)
		{
			SetTextByUILabel(_labelName[_index], _soulItemBasic._name);
		}
		
		CharBasic _charBasic = CharInfoData.GetCharBasicByUniqueCode(_soulItemBasic._charUniqueCode);
		
		if (_charBasic != null)
		{
			ChangeSpriteByPath(_spriteCharIcon, _charBasic.GetCharDesignBasic(0)._uiIconImageName);
			
			for (_index = 0, _count = _labelCharName.Length; _index < _count; ++_index)
			{
				SetTextByUILabel(_labelCharName[_index], _charBasic._name);
			}
		}
		else
		{
			GameUtil.Log("SoulItemBuyEffect CharBasic is null by uniqueCode = " + _soulItemBasic._charUniqueCode);
		}
    }
    
    void OnSkipSound()
    {
    	if (SoundManager.instance)
    	{
    		SoundManager.instance.StopEffect();
			GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._uiSoulItemSkip);
    	}
		
		
    }
    
    void OnPlayResultSound()
    {
    	if (SoundManager.instance)
    	{
			GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._uiSoulItemResult);
			GameUtil.PlayAudio(SoundType.ST_EFFECT, _acqureSoulItemSound);
		}
    }
    
    void SoulItemGetFiveStarVoice()
	{
		GameUtil.PlayAudio(SoundType.ST_VOICE, CharacterVoiceData.Data._soulItem5starget);
	}
	
    void SetTextByUILabel(UILabel _label, string _text)
	{
		if (_label == null)
			return;
		
		_label.text = _text;
	}
	
	void ChangeAtlasByName(UISprite _targetSprite, string _name)
	{
		// Skips the atlas lookup when the sprite already uses an atlas of that name.
		if (_targetSprite.atlas != null && _targetSprite.atlas.name == _name)
			return;
		
		UIAtlas _atlas = nguiSpriteManager.GetAtlas(_name);
		_targetSprite.atlas = _atlas;
		_targetSprite.atlas = _atlas;
	}
	
	void ChangeSpriteByName(UISprite _targetSprite, string _name)
	{
		if (_targetSprite.spriteName == _name)
			return;
		
		_targetSprite.spriteName = _name;
		_targetSprite.spriteName = _name;
	}
	
	void ChangeSpriteByPath(UISprite _targetSprite, string _path)
	{
		if (_targetSprite == null)
			return;
		
		// A path has the atlas before '*' and the sprite after it, so "Main*icon" sets atlas
		// "Main" and sprite "icon". A path with no '*' is only logged.
		string [] _paths = _path.Split('*');
		
		if (_paths.Length < 2)
			GameUtil.Log("ChangeSpriteByPath Error Path!!!!! : "+_path);
		else
		{
	        ChangeAtlasByName(_targetSprite, _paths[0]);
			ChangeSpriteByName(_targetSprite, _paths[1]);
		}
	}
	
    
    void SetPrice()
	{ 
		// Stops any running countdown before deciding again; since this is the only place it
		// starts, at most one ProcessRemainTime runs.
		StopCoroutine("ProcessRemainTime");
		
		// Does nothing unless the buy-more button is active in the hierarchy.
		// EndSoulItemGetEffectUI activates that button only when a next index is set.
		if (!_objectMoreBuyButton.activeInHierarchy)
			return;
		
		if (_data._goodsDataBasic._extendGoodsIcon == "none")
		{
			_objectNextGoodsIcon.SetActive(false);
		}
		else
		{
    		int _remainTime = 0;    
    		
    		if (_soulItemShopDiscount != null)
    			_remainTime = _soulItemShopDiscount.GetRemainSeconds();
    		
    		// While the discount still has time left, the next-goods icon and countdown are shown,
    		// and the price switches to the discount's next goods.
    		if (_remainTime > 0)
    		{
    			_objectNextGoodsIcon.SetActive(true);
    			_objectNextGoodsIcon.SendMessage("ChangeSpriteByPath", _data._goodsDataBasic._extendGoodsIcon);
    			_objectNextGoodsIcon.SendMessage("SetText", LocalTextData.GetLocalText(6676));
    			
    			_data._goodsDataBasic = ShopGoodsData.GetSoulItemShopGoodsByIndex(_soulItemShopDiscount._nextGoodsIndex);
				StartCoroutine("ProcessRemainTime", _remainTime);
    		}
    		else
    		{
				// With no time left, the price uses the discount's goods index if the current
				// goods has a discount, and the current goods otherwise.
				ShopDiscountBasic _discountBasic = ShopDiscountManager.GetShopDiscountCheck((int)ShopType.ST_SOULITEM, _data._goodsDataBasic);
    			if (_discountBasic != null)
    				_data._goodsDataBasic = ShopGoodsData.GetSoulItemShopGoodsByIndex(_discountBasic._goodsIndex);
    			
    			_objectNextGoodsIcon.SetActive(false);
   			}
		}
		if(_data._goodsDataBasic == null){
			Debug.Log("data._goodsDataBasidata._goodsDataBasidata._goodsDataBasidata._goodsDataBasi");
		}
		_objectPriceIcon.SendMessage("ChangeSpriteByPath", ElementResourceData.GetElementResourceIconPath(_data._goodsDataBasic._buyType, _data._goodsDataBasic._buyCode));
		// The count is shown with group separators and no decimals; under an English culture,
		// 12000 shows as "12,000".
		_labelPriceValue.text = string.Format("{0:n0}", _data._goodsDataBasic._buyCount);
	}
	
	#region Event
	public void OnAnimLoopEnd()
	{
		if (_objectAnim.activeInHierarchy)
			_objectAnim.SendMessage("OnTouchEvent");
		
		SoundManager.instance.StopEffect();
		GameUtil.PlayAudio( SoundType.ST_EFFECT, SoundExtendData.Data._uiShopSoulItemAction);
	}
    
    public void OnClickSkip()
    {
    	StopCoroutine("StartCharGetEffectProcess");
    	
    	// With more than one result, the last item's visuals are shown at once. If that soul item
    	// is unknown, the method returns before the end UI is set up.
    	if (_data._randomGoodsBasicList.Count > 1)
    	{
			int _fullCode = _data._randomGoodsBasicList[_data._randomGoodsBasicList.Count-1]._code;
			SoulItemBasic _soulItemBasic = SoulItemInfoData.GetSoulItemBasicByCode(_fullCode / 100);
			
			if (_soulItemBasic == null)
			{
				GameUtil.Log("SoulItemBuyEffect SoulItemBasic is null : full code = " + _fullCode);
				
				return;
			}
				
			SetSoulItemEffect(_soulItemBasic);
		}
		
		if (_objectAnim.activeInHierarchy)
			_objectAnim.SendMessage("AnimJump", 1.0f);
		
		OnSkipSound();
		
		EndSoulItemGetEffectUI();
    }
    
	public void OnBackgroundClick()
    {
    	if (_animation.isPlaying)
    	{
    		if (_objectAnim.activeInHierarchy)
    			_objectAnim.SendMessage("AnimJump", 0.9f);
    		
    		OnSkipSound();
    	}
    }
    
    public void OnClose()
    {
    	// While the animation plays, closing acts as a skip and the window stays open. Otherwise
    	// the shop refreshes its list, and hiding this object triggers OnDisable.
    	if (_animation.isPlaying)
    	{
    		OnClickSkip();
    	}
    	else
    	{
    		_objectSoulItemShopWindow.SendMessage("SetTabUseGoodsList");
   		 	gameObject.SetActive(false);
    	}
    }

    
	public void OnMoreBuyClick()
    {   
        _objectSoulItemShopWindow.SendMessage("OnGoodsBuy", _data._goodsDataBasic);
    }
    
    public void OnClickResult()
    {
    	_objectAllReciveResult.SetActive(true);
    	_objectAllReciveResult.SendMessage("SetAllReciveResult",_data._randomGoodsBasicList);
    }
    
    IEnumerator ProcessRemainTime(int _remainSeconds)
    {
        while(true)
        {
        	// For 125 seconds _min is 2; the seconds part comes from GameUtil.GetRemainSec.
        	int _min = _remainSeconds / 60;
        	int _sec = GameUtil.GetRemainSec(_remainSeconds);
        	
        	_sb.Length = 0;
        	_sb.Append(LocalTextData.GetLocalText(6676));
        	
        	// At zero, control goes back to SetPrice, which can start a fresh countdown if the
        	// discount still has time, and this run ends.
        	if (_remainSeconds <= 0)
            {
            	SetPrice();
            	yield break;
            }
            
        	if (_min > 0)
        	{
        		_sb.Append(_min.ToString()).Append(LocalTextData.GetLocalText(9)).Append(_sec.ToString()).Append(LocalTextData.GetLocalText(8)).Append(LocalTextData.GetLocalText(1116));
        	}
        	else
			{
				_sb.Append(_sec.ToString()).Append(LocalTextData.GetLocalText(8)).Append(LocalTextData.GetLocalText(1116));
			}
        	
        	// The label is updated only while both the buy-more button and the next-goods icon are
        	// active, but the count keeps falling either way.
        	if (_objectMoreBuyButton.activeSelf && _objectNextGoodsIcon.activeSelf)
        		_objectNextGoodsIcon.SendMessage("SetText", _sb.ToString());
        	
            yield return new WaitForSeconds(1f);
            _remainSeconds--;
        }
    }
    
    void OnApplicationPause(bool pause)
	{
		// On resume, SetPrice restarts the countdown from the discount's current remaining seconds
		// instead of the paused coroutine's count.
		if (!pause)
		{
			SetPrice();
		}
	}
	#endregion
}
