/*
 * Fills one reward row: a title, an optional champion mark, and one icon per win or lose goods of
 * an ArenaTournamentRewardBasic. The list sends SetChampionIcon, SetRewardFlag and SetData in that
 * order, and SetRewardFlag must come first because SetData reads _isWinReward for both title and
 * goods. Icons come from per-type pools that are hidden on each SetData and reused, so a recycled
 * row keeps no old icons. Each icon gets its list position as unique index and this object as
 * event target, and a click comes back through OnSelectTrigger to open a viewer for that goods.
 */
using System.Collections.Generic;
using UnityEngine;

public class ArenaTournamentBattleRewardGridItem : MonoBehaviour
{
    public GameObject _objectTitle = null;    
    public GameObject _objectChampionIcon = null;

    private const int MAX_WIN_COUNT = 8;
    /// <summary>
    /// Pools keyed by the int passed to GetIcon; icons are shown or hidden rather than removed.
    /// </summary>
    private Dictionary<int, List<GameObject>> _objectIconListDic = new Dictionary<int, List<GameObject>>();

    private ArenaTournamentRewardBasic _rewardBasic = null;
    /// <summary>
    /// Local x of the rightmost icon; _distancex is the step between icons.
    /// </summary>
    public float _startPosx = 265;
    public float _distancex = 65;

    private bool _isWinReward = true;

    /// <summary>
    /// Prefab names under Prefabs/Icon, indexed by the pool key GetIcon receives; an empty entry
    /// means GetIcon has no prefab to create.
    /// </summary>
    private string[] _stringIconName = new string[]
    {
        string.Empty,
        
        // ET_CHAR
        "CharIcon",
        
        // ET_EQUIP
        "EquipIcon",
        
        // ET_PIECE
        string.Empty,
        
        // ET_GOLD
        string.Empty,
        
        // ET_RANDOM_BOX
        "ItemIcon",
        
        // ET_RESOURCES
        string.Empty,
        
        // ET_JEWELRY
        "CurrencyIcon",
        
        // ET_QUEST,
        string.Empty,
        
        // ET_ALLCARD
        string.Empty,
        
        // ET_SLOT_ALLCARD
        string.Empty,
        
        // ET_SLOT_RANDOM_CARD
        string.Empty,
        
        // ET_SLOT_ALLCARD_CHOICE
        string.Empty,
        
        // ET_SLOT_RANDOM_CARD_CHOICE
        string.Empty,
        
        // ET_HIDDENQUICKABILITY
        string.Empty,
        
        // ET_HIDDENFULLABILITY
        string.Empty,

        // ET_ALLHIDDENCARD
        string.Empty,

        // ET_HIDDEN_ALLCARD_CHOICE
        string.Empty,

        string.Empty,

        // ET_SOUL_ITEM
        "SoulItemIcon",

        //ET_LEADERSKILL
        string.Empty,
    };

    //---------------------------------------------------
    private void SetChampionIcon(bool _isChampion)
    {
        _objectChampionIcon.SetActive(_isChampion);
    }

    //---------------------------------------------------
    private void SetRewardFlag(bool _isWinReward)
    {
        this._isWinReward = _isWinReward;
    }

    //---------------------------------------------------
    private void SetData( ArenaTournamentRewardBasic _basic )
    {
        // Stored so OnSelectTrigger can find the goods list again on a click.
        _rewardBasic = _basic;

        InitIcon();

        string _rewardWinLoseRoundTitle = string.Empty;

        // 토너먼트의 결승인지 결승아닌지에 따라 라운드 타이틀 내용이 다르다.
        int _finalIndex = ArenaTournamentData.GetMaxWinCount() - 1;

        // 결승일때.
        if (_finalIndex == _basic._index)
        {
            // The final row uses the round title as it is.
            _rewardWinLoseRoundTitle = ArenaTournamentData.GetRoundTitle(_basic, _isWinReward);
        }
        else
        {
            // Other rows put the round title into localized text 1914 in place of its @ mark.
            _rewardWinLoseRoundTitle = LocalTextData.GetLocalText(1914).Replace("@", ArenaTournamentData.GetRoundTitle(_basic, _isWinReward));
        }

        _objectTitle.SendMessage("SetText", _rewardWinLoseRoundTitle);
        SetRewardIconTransform(GetRandomGoodsBasicList());	
    }

    //------------------------------------
    private void InitIcon()
    {
        // Hides every pooled icon first so only this row's goods end up visible.
        var _iconEnum = _objectIconListDic.GetEnumerator();

        while (_iconEnum.MoveNext() == true)
        {
            var _list = _iconEnum.Current.Value;

            for (int i = 0, maxValue = _list.Count; i < maxValue; ++i)
            {
                _list[i].SetActive(false);
            }
        }
    }

    //---------------------------------------------------
    private GameObject GetIcon(int _type)
    {
        GameObject _object = null;

        if (_objectIconListDic.ContainsKey(_type) == false)
        {
            _objectIconListDic.Add(_type, new List<GameObject>());
        }

        var _list = _objectIconListDic[_type];

        // 아이콘은 중복되면 안되기때문에 검사먼저
        for (int i = 0, maxValue = _list.Count; i < maxValue; ++i)
        {
            // Takes an inactive pooled icon; if there are several, the last one found is used.
            if (_list[i].activeSelf == false)
            {
                _object = _list[i];
            }
        }

        if (_object == null)
        {
            if (_stringIconName[_type] != null && string.IsNullOrEmpty(_stringIconName[_type]) == false)
            {
                // With no free icon of this type, a new one is created from the named prefab and
                // added to the pool.
                _object = Instantiate(Resources.Load("Prefabs/Icon/" + _stringIconName[_type], typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
                _list.Add(_object);
            }
        }

        // Activating marks the icon as taken, so the next GetIcon call for the same type passes it
        // over.
        _object.SetActive(true);

        return _object;
    }

    //-------------------------------
    private GameObject CreateIcon(RandomGoodsBasic _goods)
    {
        GameObject _resultObject = null;

        // Each branch picks a pool, then sends the icon its data; types not listed return null.
        ElementType _type = (ElementType)_goods._type;

        switch (_type)
        {
            case ElementType.ET_CHAR:
                _resultObject = GetIcon((int)ElementType.ET_CHAR);
                CharBasic _charBasic = CharInfoData.GetCharBasicByCode(_goods._code);
	            _resultObject.SendMessage("SetCharPath", _charBasic.GetCharDesignBasic(0)._uiIconImageName);
                _resultObject.SendMessage("SetStar", _charBasic);
                _resultObject.SendMessage("SetCharType", _charBasic._type);
                // The goods count serves as the shown level, at least 1, against the character's
                // max level.
                _resultObject.SendMessage("SetLevelByData", new IconLevelData(Mathf.Max(1, _goods._count), _charBasic._growthInfo._maxLevel));
                _resultObject.SendMessage("SetEventTrigger", gameObject);
    	        break;

		    case ElementType.ET_EQUIP:	
                _resultObject = GetIcon((int)ElementType.ET_EQUIP);
		        EquipmentBasic _equipBasic = EquipmentInfoData.GetEquipmentByCode(_goods._code);
		        
		        if(_equipBasic != null)
		        {
		            _resultObject.SendMessage("SetEquipmentBasic", _equipBasic);
		            _resultObject.SendMessage("SetEquipmentGrade");
   		            _resultObject.SendMessage("SetEventTrigger", gameObject);
		        }
		        
                break;
		                
		    // Resources share the random box pool; the type check below decides which data the
		    // icon gets.
		    case ElementType.ET_RESOURCES:
            case ElementType.ET_RANDOM_BOX:
                _resultObject = GetIcon((int)ElementType.ET_RANDOM_BOX);
                // 상자로 나온 기획데이터는 리소스 따로 출력한다.
                if (_goods._type == (int)ElementType.ET_RANDOM_BOX)
                {
                    RandomBoxBasic _boxData = RandomBoxData.GetRandomBoxBasic(_goods._code);

                    if (_boxData != null)
                    {
                        _resultObject.SendMessage("SetRandomBoxBasic", _boxData);
                        _resultObject.SendMessage("SetEventTrigger", gameObject);
                    }
                }
                else
                {
                    ResourcesBasic _resourcesBasic = ResourcesData.GetResourcesBasicByCode(_goods._code);
    		        
	    	        if(_resourcesBasic != null)
	    	        {
	    	            _resultObject.SendMessage("SetResourcesInvenBasic", _resourcesBasic);
	    	            _resultObject.SendMessage("SetItemCount", _goods._count);
		                _resultObject.SendMessage("SetEventTrigger", gameObject);
	    	        }
                }
                break;
                
		    case ElementType.ET_COSTUME:
                {
                    CostumeBasic _costumeBasic = CostumeData.GetCostumeBasicByCostumeCode(_goods._code);

                    if (_costumeBasic != null)
                    {
                        // Costumes reuse the character icon pool but switch off star, type and
                        // level.
                        _resultObject = GetIcon((int)ElementType.ET_CHAR);
                        _resultObject.SetActive(true);
                        _resultObject.SendMessage("SetCharPath", _costumeBasic.GetCharDesignBasic()._uiIconImageName);
                        _resultObject.SendMessage("DisableStar");
                        _resultObject.SendMessage("DisableCharTypeIcon");
                        _resultObject.SendMessage("DisableLevel");
                    }
                }
                break;

            case ElementType.ET_SOUL_ITEM:
                {
                    SoulItemExtendsData _soulItemExtendData = new SoulItemExtendsData(_goods._code);
                    if (_soulItemExtendData.GetBasic() != null)
                    {
                        _resultObject = GetIcon((int)ElementType.ET_SOUL_ITEM);
                        _resultObject.SetActive(true);
                        _resultObject.SendMessage("SetSoulItemExtendData", _soulItemExtendData);
                    }
                }
                break;

            case ElementType.ET_DUELSWORD:
            case ElementType.ET_GOLD:
            case ElementType.ET_JEWELRY:
            case ElementType.ET_ESCORTSTONE:
            case ElementType.ET_ENERGY:
            case ElementType.ET_MOVEMENT:
            case ElementType.ET_MEDAL:
            case ElementType.ET_HONORPOINT:
            case ElementType.ET_ARENASWORD:
            case ElementType.ET_EXP:
            case ElementType.ET_NEWSTAR_DUELSWORD:
            case ElementType.ET_MONSTER_HORN:
                // All currency-like rewards share the CurrencyIcon pool, whose name stands at ET_GOLD's index in _stringIconName.
                _resultObject = GetIcon((int)ElementType.ET_GOLD);
	            // Currency data carries both type and count, so one pool serves every listed
	            // currency type.
	            _resultObject.SendMessage("SetCurrencyIcon", new CurrencyIconData(_goods._type, _goods._count));
	            _resultObject.SendMessage("SetItemCount", _goods._count);
		        _resultObject.SendMessage("SetEventTrigger", gameObject);
		        break;
		}

	    return _resultObject;
    }

    //---------------------------------------------------
    private void SetRewardIconTransform(List<RandomGoodsBasic> _goodsList)
	{    	
        // The loop index is used for both position and unique index, so a goods with no icon
        // leaves a gap and clicks still match list positions.
        for (int i = 0, maxValue = _goodsList.Count; i < maxValue; ++i)
		{
			GameObject _object = CreateIcon(_goodsList[i]);			

			if (_object != null)
			{
                _object.SendMessage("SetUniqueIndex", (uint)i);

                Transform _transform = _object.transform;
			    _transform.parent = gameObject.transform;
			    _transform.localScale = new Vector3(0.66f, 0.66f, 1.0f);
                // Icons are right-aligned: with 3 goods, startPosx 265 and distancex 65, x is 135,
                // 200 and 265.
                _transform.localPosition = new Vector3(_startPosx - (maxValue - (i + 1)) * _distancex, 0.0f, 0.0f);
			}
		}
	}

	//------------------------------------
    private void OnSelectTrigger(uint _uindex)
    {			
        List<RandomGoodsBasic> _goodsList = null;

        // The list is looked up again with the current win flag, matching what SetData laid out.
        _goodsList = GetRandomGoodsBasicList();
        
		// Indexes outside the goods list are ignored.
		if(_uindex < 0 || _goodsList == null || _goodsList.Count <= _uindex)
		{
			return;
		}
		
		if (FindObjectManager.instance != null)
		{		    
            RandomGoodsBasic _basic = _goodsList[(int)_uindex];
            
            // The viewer gets the goods type, code and count, with OnCompleteClose as its close
            // message name.
            ViewerCardInfo _cardInfo = new ViewerCardInfo(_basic._type, _basic._code, _basic._count, 0, 0, null, null, "OnCompleteClose");
			
			FindObjectManager.instance.SetViewer(_cardInfo);	
		}        
	}

	//------------------------------------
    private List<RandomGoodsBasic> GetRandomGoodsBasicList()
    {
        if (_rewardBasic == null)
        {
            return null;
        }

        // Null until SetData runs, which OnSelectTrigger treats as no goods.
        return _isWinReward == true ? _rewardBasic.GetWinRandomGoodsList() : _rewardBasic.GetLoseRewardGoodsList();
    }
}
