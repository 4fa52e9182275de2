/*
 * Plays the character acquisition sequence of a scout purchase, then shows the follow-up purchase
 * controls. SetGoodsData stores the bought goods and its discount. SetRandomGoodsBasicList then
 * starts a coroutine that plays one acquisition animation per result. When the sequence ends,
 * EndCharGetEffectUI shows mileage, moves to any next goods and prices the repeat-buy button.
 * SetPrice and SetFreeScoutIcon may swap _goodsDataBasic for discount goods and run the
 * ProcessRemainTime countdown, which calls SetPrice again at zero. Skip, close and background
 * clicks cut the sequence short, and OnDisable resets state and returns control to the scout
 * window.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class CharScoutEffect : MonoBehaviour {
	public GameObject _objectAllReciveResult;
	public GameObject _objectScoutWindow;
	public GameObject _objectScoutSpecialWindow;
	public GameObject _objectAnim;
	public Animation _animation;
	public UILabel _labelName;
	public UILabel _labelName2;
	public UISprite _spriteChar;
	public UISprite _spriteChar2;
	public UISprite _spriteStar;
	public GameObject _objectSkipButton;
	public GameObject _objectMoreBuyButton;
	public GameObject _objectResultButton;
	public GameObject _objectOkButton;
	public GameObject _objectPriceIcon;
	public GameObject _objectNextGoodsIcon;
	public GameObject _objectInventoryCountWidget;
	public UILabel _labelPriceValue;
	public GameObject _objectNpcPrefab;
	public GameObject _objectMileageInfo;
	public GameObject _objectFreeIcon;

	public Color[] _colorNormalChar;
	public Color[] _colorAwakeChar;
	public Color[] _colorAwakenCompletChar;

	public string _starSilverName = "icon_star";
	public string _starGoldName = "icon_star";
	public string _starPurpleName = "icon_star";
	public string _strFreeButtonIcon = "icon_initialize";

	/// <summary>
	/// Holds the sound of the latest shown character, which OnPlayResultSound plays later.
	/// </summary>
	string _acqureCharSound = "none";
	StringBuilder _sb = new StringBuilder();
	/// <summary>
	/// Prefix placed before the countdown text. SetPrice or SetFreeScoutIcon sets it, and
	/// ProcessRemainTime reads it on every tick.
	/// </summary>
	string _frontText = string.Empty;
	List<RandomGoodsBasic> _goodsBasicList;
	GoodsDataBasic _goodsDataBasic;
	int _getMileageCount = 0;
	bool _isApplicationQuit = false;
	/// <summary>
	/// Lets the illustration start at most once between calls to StartCharGetEffectUI.
	/// </summary>
	bool _isPlayIllustration = false;

	CharDesignBasic _currentCharDesignBasic;
	ShopDiscountBasic _scoutShopDiscount;

	void OnApplicationQuit ()
	{
		_isApplicationQuit = true;
	}

	void OnEnable ()
	{
		BackButtonManager.OpenWindow(gameObject);
	}

	void OnDisable ()
	{
		// When the application quits, or when LoadingManager.IsNotChangeLevel() is true, the reset
		// and the scout window notifications are skipped.
		if(_isApplicationQuit)
			return;

		if(LoadingManager.IsNotChangeLevel())
			return;

		_getMileageCount = 0;
		_goodsBasicList = null;
		_goodsDataBasic = null;
		
		_objectAnim.SetActive(false);
		
		// Stops both the acquisition sequence and the countdown.
		StopAllCoroutines();

		_objectScoutWindow.SendMessage("SetMileageInfo");
		_objectScoutWindow.SendMessage("CharScoutEffectActive", MainInfoState.NONE);
		if(_objectScoutSpecialWindow != null && _objectScoutSpecialWindow.activeInHierarchy)
		{
			_objectScoutSpecialWindow.SendMessage("MoveScreenIn");
			_objectScoutSpecialWindow.SendMessage("SetCurrentPage");
		}

		BackButtonManager.CloseWindow(gameObject);
	}

	void SetGoodsData (GoodsDataBasic _goodsData)
	{
		_goodsBasicList = null;
		// Clears the previous results so they are not reused. SetRandomGoodsBasicList must follow
		// this call. The discount is looked up for the goods as bought.
		_goodsDataBasic = _goodsData;

		_scoutShopDiscount = ShopDiscountManager.GetShopDiscountCheck(3, _goodsDataBasic);
	}

	void SetRandomGoodsBasicList (List<RandomGoodsBasic> _resultGoodsBasicList)
	{
		_goodsBasicList = _resultGoodsBasicList;
		// Started by name so that OnClickSkip can stop it with StopCoroutine(string).
		StartCoroutine("StartCharGetEffectProcess");
	}

	void CheckNextGoods ()
	{
		// Swaps to the next goods only when an index above zero is set and the lookup finds it.
		// Otherwise the bought goods stays on the repeat button.
		if(_goodsDataBasic._nextGoodsIndex > 0)
		{
			GoodsDataBasic _goodsBasic = ShopGoodsData.GetScoutShopGoodsByIndex(_goodsDataBasic._nextGoodsIndex);

			if(_goodsBasic != null)
			{
				_goodsDataBasic = _goodsBasic;
			}
		}
	}

	void StartCharGetEffectUI ()
	{
		_isPlayIllustration = false;
		_objectSkipButton.SetActive(true);
		_objectScoutWindow.SendMessage("CharScoutEffectActive", MainInfoState.DISABLE_ALL);
		_objectMoreBuyButton.SetActive(false);
		_objectResultButton.SetActive(false);
		_objectOkButton.SetActive(false);
		_objectInventoryCountWidget.SetActive(false);
		_objectMileageInfo.SetActive(false);
	}

	void EndCharGetEffectUI ()
	{
		// Mileage is read before CheckNextGoods, so it is the bonus of the goods just bought, not
		// of the next goods.
		_getMileageCount = _goodsDataBasic._bonusCount;
		_objectMileageInfo.SetActive(true);
		_objectMileageInfo.SendMessage("SetData", _getMileageCount);

		CheckNextGoods();

		_objectSkipButton.SetActive(false);
		_objectScoutWindow.SendMessage("CharScoutEffectActive", MainInfoState.DISABLE_BACKBUTTON);
		_objectResultButton.SetActive(true);
		_objectOkButton.SetActive(true);
		_objectInventoryCountWidget.SetActive(true);
		_objectMoreBuyButton.SetActive (true);
		_objectMoreBuyButton.SendMessage("SetGoodsDataBasic", _goodsDataBasic);
		// Must come after the repeat button is activated, because SetPrice returns early while
		// that button is inactive.
		SetPrice();

		// With three or more results, such as a ten-result scout, the summary window opens at
		// once. One or two results stay on the single view.
		if(_goodsBasicList.Count >2)
		{
			OnClickResult();
		}
	}

	void CheckMileage ()
	{

	}
	
	IEnumerator StartCharGetEffectProcess ()
	{
		StartCharGetEffectUI();
		
		for(int i=0; i< _goodsBasicList.Count ;++i)
		{
			// A result with no character entry is logged and skipped, so only known characters are
			// animated.
			CharBasic _charBasic = CharInfoData.GetCharBasicByCode(_goodsBasicList[i]._code);

			if(_charBasic == null)
			{
				GameUtil.Log("CharScoutEffect CharBasic is null" + _goodsBasicList[i]._code);
				continue;
			}
			SetCharScoutEffect(_charBasic);
			_objectAnim.SetActive(true);
			_objectAnim.SendMessage("AnimPlay", _charBasic._acquireAnim);

			// Waits frame by frame until the shared Animation stops before showing the next
			// result.
			while(_animation.isPlaying)
			{
				yield return null;
			}
		}

		EndCharGetEffectUI();
	}

	void SetCharScoutEffect (CharBasic _charBasic)
	{
		_currentCharDesignBasic = _charBasic.GetCharDesignBasic(0);
		_objectNpcPrefab.SetActive(false);
		SetName (_charBasic);
		ChangeSpriteByPath (_currentCharDesignBasic._uiCardImageName);
		
		string _strStar = string.Empty;
		
		// A _growType of 3 picks the purple star, other positive values pick gold, and zero or
		// negative values pick silver. For example, growType 1 and star 5 give _starGoldName
		// followed by 5.
		if(_charBasic._growType == 3)
		{
			_strStar = _starPurpleName;
		}
		else if(_charBasic._growType > 0)
		{
			_strStar = _starGoldName;
		}
		else
		{
			_strStar = _starSilverName;
		}

		_spriteStar.spriteName = _strStar + _charBasic._star.ToString();
		
		_spriteStar.MakePixelPerfect();

		// Stored here and played later by OnPlayResultSound.
		_acqureCharSound = _charBasic._acquireSound;
	}

	void SetNpc ()
	{
		if(_currentCharDesignBasic == null)
			return;

		if(_objectNpcPrefab != null && _currentCharDesignBasic.IsIllustrationPrefab)
		{
			_objectNpcPrefab.SetActive(true);

			// Any value other than the text none selects the R prefab, which is passed with its
			// last flag set to true.
			if(_currentCharDesignBasic._npcPrefebR != "none")
			{
				_objectNpcPrefab.SendMessage("SetNPC", new IllustrationNpcInfo(0.0f,_currentCharDesignBasic._npcPrefebR, false, true));
			}
			else
			{
				_objectNpcPrefab.SendMessage("SetNPC", new IllustrationNpcInfo(0.0f,_currentCharDesignBasic._npcPrefeb, false, false));
			}
		}
	}

	void OnSkipSound ()
	{
		if(SoundManager.instance)
		{
			SoundManager.instance.StopEffect();
			GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._uiScoutSkip);
		}
	}

	void OnPlayResultSound ()
	{
		if(SoundManager.instance)
		{
			GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._uiScoutResult);
			GameUtil.PlayAudio(SoundType.ST_EFFECT, _acqureCharSound);
		}

		if(!_isPlayIllustration)
			OnPlayIllustration ();
	}

	void OnPlayIllustration ()
	{
		_isPlayIllustration = true;
		SetNpc();

		if(_objectNpcPrefab != null && _objectNpcPrefab.activeSelf)
		{
			_objectNpcPrefab.SendMessage("OnProcessActive");
		}
	}

	void CharacterGetFiveStarVoice ()
	{
		GameUtil.PlayAudio(SoundType.ST_VOICE, CharacterVoiceData.Data._character5starget);
	}

	void ChangeAtlasByName (string _name)
	{
		// Skips the assignment when _spriteChar already uses this atlas. Both sprites always
		// receive the same atlas.
		if(_spriteChar.atlas != null && _spriteChar.atlas.name == _name)
		{
			return;
		}
		
		UIAtlas _nextAtlas = nguiSpriteManager.GetAtlas(_name);
		_spriteChar.atlas = _nextAtlas;
		_spriteChar2.atlas = _nextAtlas;
	}

	void ChangeSpriteByName (string _name)
	{
		// Only _spriteChar is compared, because both sprites are always set together.
		if(_spriteChar.spriteName == _name)
		{
			return;
		}
		
		_spriteChar.spriteName = _name;
		_spriteChar2.spriteName = _name;
	}

	void ChangeSpriteByPath (string _path)
	{
		// Expects the atlas and sprite names joined by '*'. For example, atlasA*spriteB sets atlas
		// atlasA and sprite spriteB. Segments after the second are ignored.
		string[] _pathArray = _path.Split('*');
		if(_pathArray.Length < 2)
		{
			GameUtil.Log("ChangeSpriteByPath Error Path!!!!! : " + _path);
			return;
		}
		
		ChangeAtlasByName(_pathArray[0]);
		ChangeSpriteByName(_pathArray[1]);
	}

	void SetPrice ()
	{
		// Stops any running countdown first, so only one instance updates the label.
		StopCoroutine("ProcessRemainTime");
		
		_frontText = string.Empty;
		
		// While the repeat button is hidden, such as during the animation, the method returns
		// before touching the goods or icons.
		if(!_objectMoreBuyButton.activeInHierarchy)
			return;

		if(_goodsDataBasic._extendGoodsIcon == "none")
		{
			_objectNextGoodsIcon.SetActive(false);
		}
		else
		{
			int _remainSeconds = 0;
			
			if(_scoutShopDiscount != null)
			{
				_remainSeconds = _scoutShopDiscount.GetRemainSeconds();
			}
			
			// A running discount replaces _goodsDataBasic with its next goods, puts that goods'
			// bonus count in place of '@' in the prefix, and counts down its remaining seconds.
			if(_remainSeconds > 0)
			{
				_objectNextGoodsIcon.SetActive(true);
				_objectNextGoodsIcon.SendMessage("ChangeSpriteByPath", _goodsDataBasic._extendGoodsIcon);
				_goodsDataBasic = ShopGoodsData.GetScoutShopGoodsByIndex(_scoutShopDiscount._nextGoodsIndex);
				_frontText = LocalTextData.GetLocalText(2791).Replace("@",_goodsDataBasic._bonusCount.ToString());

				StartCoroutine("ProcessRemainTime", _remainSeconds);
			}
			else
			{
				// With no discount time left, a discount found for the current goods redirects it
				// to the discount's own goods index.
				ShopDiscountBasic _shopDiscount = ShopDiscountManager.GetShopDiscountCheck(3, _goodsDataBasic);
				if(_shopDiscount != null)
					_goodsDataBasic = ShopGoodsData.GetScoutShopGoodsByIndex(_shopDiscount._goodsIndex);
				_objectNextGoodsIcon.SetActive(false);
			}
		}

		// Runs in both branches, so the free icon can override the price and the countdown just
		// set.
		SetFreeScoutIcon();
	}

	void SetFreeScoutIcon ()
	{
		// A free scout needs both a nonzero _useFreeScout on the goods and a daily free count
		// above zero. Otherwise the price is shown; for example, a buy count of 1500 appears as
		// 1,500 under an English culture.
		if(_goodsDataBasic._useFreeScout == 0 || UserDataManager.DailyData.GetFreeScoutCount() <= 0)
		{
			_objectFreeIcon.SetActive(false);
			_objectPriceIcon.SetActive(true);
			_objectPriceIcon.SendMessage("ChangeSpriteByPath", ElementResourceData.GetElementResourceIconPath(_goodsDataBasic._buyType, _goodsDataBasic._buyCode));
			_labelPriceValue.text = string.Format("{0:n0}", _goodsDataBasic._buyCount);
		}
		else
		{
			_objectFreeIcon.SetActive(true);
			_objectPriceIcon.SetActive(false);
			_labelPriceValue.text = string.Empty;
			_objectNextGoodsIcon.SetActive(true);
			_objectNextGoodsIcon.SendMessage("ChangeSpriteByPath", _goodsDataBasic._extendGoodsIcon);
			_frontText = LocalTextData.GetLocalText(6837);
			
			StopCoroutine("ProcessRemainTime");
			// Counts down GlobalDateManager.GetTodayRemainSeconds(), and at zero SetPrice checks
			// the free count again.
			StartCoroutine("ProcessRemainTime", GlobalDateManager.GetTodayRemainSeconds());
		}
	}

	public void OnAnimLoopEnd ()
	{
		if(_objectAnim.activeInHierarchy)
		{
			_objectAnim.SendMessage("OnTouchEvent");
		}
		SoundManager.instance.StopEffect();
		GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._uiScoutAction);
	}

	public void OnClickSkip ()
	{
		StopCoroutine ("StartCharGetEffectProcess");
		
		// With more than one result, the last one is shown. With a single result, the display set
		// by the loop stays.
		if(_goodsBasicList.Count > 1)
		{
			CharBasic _charBasic = CharInfoData.GetCharBasicByCode(_goodsBasicList[_goodsBasicList.Count -1]._code);

			if(_charBasic != null)
			{
				SetCharScoutEffect (_charBasic);
			}
			else
			{
				GameUtil.Log("CharScoutEffect CharBasic is null"+_goodsBasicList[_goodsBasicList.Count -1]._code);
			}
		}

		if(_objectAnim.activeInHierarchy)
		{
			// Jumps the animation to its end, unlike the 0.9 jump used for a background click.
			_objectAnim.SendMessage("AnimJump", 1f);
		}

		OnSkipSound ();
		// Finishes as though the sequence had run to the end, showing mileage and the purchase
		// buttons.
		EndCharGetEffectUI ();
	}

	public void OnBackgroundClick ()
	{
		// Background clicks act only while the animation plays, and they jump it near its end
		// rather than to it.
		if(_animation.isPlaying)
		{
			if(_objectAnim.activeInHierarchy)
			{
				_objectAnim.SendMessage("AnimJump", 0.9f);
			}
			OnSkipSound ();
		}
	}

	public void OnClose () 
	{
		// While the animation plays, closing acts as a skip. Otherwise, disabling the object runs
		// the reset in OnDisable.
		if(_animation.isPlaying)
		{
			OnClickSkip ();
		}
		else
		{
			_objectScoutWindow.SendMessage("SetTabUseGoodsList");
			gameObject.SetActive(false);
		}
	}

	public void OnMoreBuyClick ()
	{
		_objectScoutWindow.SendMessage("OnGoodsBuy", _goodsDataBasic);
	}

	void SetName (CharBasic _charBasic)
	{
		// Colours are indexed by star minus one, so star 1 reads element 0 and a star value of n
		// needs each colour array to have at least n entries.
		if(_charBasic._growType == 3)
		{
			_labelName.color = _colorAwakenCompletChar[_charBasic._star - 1];
		}
		else if( _charBasic._growType > 0)
		{
			_labelName.color = _colorAwakeChar[_charBasic._star - 1];
		}
		else 
		{
			_labelName.color = _colorNormalChar[_charBasic._star - 1];
		}

		_labelName.text = _charBasic._name;
		_labelName2.text = _charBasic._name;
	}

	public void OnClickResult ()
	{
		_objectAllReciveResult.SetActive(true);
		// Passes the full result list and the mileage count set in EndCharGetEffectUI.
		_objectAllReciveResult.SendMessage("SetAllReciveResult", new ScoutResultWindowData (0, _goodsBasicList));
		_objectAllReciveResult.SendMessage("SetScoutMileage", _getMileageCount);
	}

	IEnumerator ProcessRemainTime (int _remainSeconds)
	{
		int _hour = 0;
		int _min = 0;
		int _sec = 0;
		
		// Ticks once a second, starting from the given count. The hour, minute and second parts
		// are floored at zero.
		while(true)
		{
			_hour = GameUtil.GetRemainHour(_remainSeconds);
			if(_hour <= 0)
				_hour = 0;
			
			_min = GameUtil.GetRemainMin(_remainSeconds);
			if(_min <= 0)
				_min = 0;
			
			_sec = GameUtil.GetRemainSec(_remainSeconds);
			if(_sec <= 0)
				_sec = 0;
			
			// At zero, SetPrice recalculates and may start a fresh countdown, and this countdown
			// ends.
			if(_remainSeconds <= 0)
			{
				SetPrice();
				yield break;
			}
			
			_sb.Length = 0;
			_sb.Append(_frontText);
			
			// With hours left, the text shows hours and minutes. Under an hour it shows minutes
			// and seconds, and under a minute only seconds. The last two cases append the text at
			// index 1116.
			if(_hour > 0)
			{
				_sb.Append(_hour.ToString()).Append(LocalTextData.GetLocalText(10)).Append(_min.ToString()).Append(LocalTextData.GetLocalText(9));
			}
			else if(_min > 0)
			{
				_sb.Append(_min.ToString()).Append(LocalTextData.GetLocalText(9)).Append(_sec.ToString()).Append(LocalTextData.GetLocalText(8));
				_sb.Append(LocalTextData.GetLocalText(1116));
			}
			else
			{
				_sb.Append(_sec.ToString()).Append(LocalTextData.GetLocalText(8));
				_sb.Append(LocalTextData.GetLocalText(1116));
			}
			
			// The label is updated only while both the repeat button and the next-goods icon are
			// active.
			if(_objectMoreBuyButton.activeSelf && _objectNextGoodsIcon.activeSelf)
			{
				_objectNextGoodsIcon.SendMessage("SetText", _sb.ToString());
			}
			
			yield return new WaitForSeconds(1.0f);
			
			_remainSeconds--;
		}
	}

	void OnApplicationPause(bool pause){
		// On resume, SetPrice recomputes the remaining seconds, because the countdown only
		// advances while frames run.
		if (!pause)
			SetPrice ();
	}

}
