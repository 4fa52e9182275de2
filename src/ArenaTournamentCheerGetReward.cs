/*
 * Shows the current season's champion and a row of cheer reward icons. On enable the champion
 * index is read; 0 shows the no-champion text, otherwise the champion's info card is fetched (from
 * the server first when IsSync returns true), and OnCompleteUserDataRequest shows the leader
 * character's NPC model and the player name. The reward list arrives through SetRewardList, which
 * lays out a new icon per goods. An event trigger object may be set, and closing this window asks
 * it to show its reward viewer.
 */
using System.Collections.Generic;
using UnityEngine;

public class ArenaTournamentCheerGetReward : MonoBehaviour
{
    public GameObject _objectNpc = null;
    public GameObject _objectChampionName = null;
    public GameObject _objectEmptyChampionText = null;
    public GameObject _objectTournamentCheerStatusWindow = null;

    public Transform _transformRewardIconParent = null;

    /// <summary>
    /// 0 means there is no champion this season.
    /// </summary>
    private uint _championOwnerIndex;
    private GameObject _objectEventTrigger = null;

    private GamePlayerInfoCardBasic _gamePlayerInfoBasic = null;

    private List<RandomGoodsBasic> _rewardGoodsList = null;

    public float _distance = 55.0f;
    /// <summary>
    /// NPC prefab used unless the champion's leader character design has its own illustration
    /// prefab.
    /// </summary>
    public string _defaultNpcPrefabName = "npc1_6";

    /// <summary>
    /// Only the ET_RESOURCES and ET_GOLD positions are read, by GetRewardIcon.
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
        string.Empty,
        
        // ET_RESOURCES
        "ItemIcon",
        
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
        string.Empty,

        //ET_LEADERSKILL
        string.Empty,
    };

    //---------------------------------------------------|
    public void OnClickChampionUserInfo()
    {
        // 자신의 유저 인덱스이면
        if (_championOwnerIndex == UserDataManager.UserData.GetUserIndex())
        {
            // For your own champion, your own info card opens instead of a lookup by index.
            gameObject.SendMessage("OpenMyInfoCard");
        }
        else
        {
            gameObject.SendMessage("ShowPlayerInfoCard", _championOwnerIndex);
        }	        
    }

    //---------------------------------------------------|
    public void OnClickCheerStatusWindow()
    {
        _objectTournamentCheerStatusWindow.SetActive(true);
        _objectTournamentCheerStatusWindow.SendMessage("SetData");
    }

    //---------------------------------------------------|
    public void OnClickClose()
    {
        if (_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy == true)
        {
            // The trigger, if still active, is asked to show its reward viewer before this window
            // hides.
            _objectEventTrigger.SendMessage("ShowRewardViewer");
        }

        gameObject.SetActive(false);
    }

    //---------------------------------------------------|
    void OnEnable()
    {
        _championOwnerIndex = ArenaTournamentManager.CurrentSeasonChampionOwnerIndex;

		if(_championOwnerIndex != 0)
		{
            _gamePlayerInfoBasic = GamePlayerInfoManager.GetPlayerInfoCardByIndex(_championOwnerIndex);

            // When IsSync returns true, user data is requested from the server first and the
            // display waits for the callback.
            if (_gamePlayerInfoBasic.IsSync() == true)
            {
                WebServerModule.instance.Request(new OtherUserDataRequest(_championOwnerIndex, OnCompleteUserDataRequest));
            }
            else
            {
                OnCompleteUserDataRequest();
            }
		}
		else
		{
		    _objectNpc.SetActive(false);
		    _objectEmptyChampionText.SetActive(true);
		}
    }

    //---------------------------------------------------
    private void OnCompleteUserDataRequest()
    {        
        SimpleBattleData _simpleBattleData = _gamePlayerInfoBasic.GetLeaderCharData();
        string _npcPrefabName = _defaultNpcPrefabName;

        CharBasic _charBasic = _simpleBattleData.GetCharBasic();

        if (_charBasic != null)
        {
            // The design is looked up with the leader's costume code, so a costume can change the
            // NPC shown.
            CharDesignBasic _charDesignBasic = _charBasic.GetCharDesignBasic(_simpleBattleData._costumeCode);

            if (_charDesignBasic != null && _charDesignBasic.IsIllustrationPrefab == true)
            {
                _npcPrefabName = _charDesignBasic._npcPrefeb;
            }
        }
        
	    _objectEmptyChampionText.SetActive(false);
        _objectNpc.SetActive(true);
		_objectNpc.SendMessage("SetNpc", _npcPrefabName);
        _objectChampionName.SetActive(true);
        _objectChampionName.SendMessage("SetText", _gamePlayerInfoBasic.GetPlayerName());
    }		

    //---------------------------------------------------
    private void SetEventTrigger(GameObject _objectEventTrigger)
    {
        this._objectEventTrigger = _objectEventTrigger;
    }

    //---------------------------------------------------
    private void SetRewardList(List<RandomGoodsBasic> _rewardGoodsList)
    {
        this._rewardGoodsList = _rewardGoodsList;

        SetReward();
    }

    //---------------------------------------------------
    private void SetReward()
    {
        for (int i = 0, maxValue = _rewardGoodsList.Count; i < maxValue; ++i)
        {
            GameObject _object = GetRewardIcon(_rewardGoodsList[i]._type);            

            Transform _transform = _object.transform;
            _transform.parent = _transformRewardIconParent;
            _transform.localScale = Vector3.one;

            // Centers the row on x = 0: with 3 goods and _distance 55, icons sit at -110, 0 and
            // 110.
            _transform.localPosition = new Vector3(_distance * (1 - _rewardGoodsList.Count) + (_distance * 2 * i), 0.0f, 0.0f);

            _object.SetActive(true);

            SetRewardIconItem(_object, _rewardGoodsList[i]);
        }
    }

    //---------------------------------------------------
    private GameObject GetRewardIcon(int _type)
    {
        // Only resources and the listed currencies get an icon; any other type returns null.
        switch ((ElementType)_type)
        {
            case ElementType.ET_RESOURCES:
                return Instantiate(Resources.Load("Prefabs/Icon/" + _stringIconName[(int)ElementType.ET_RESOURCES], typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;

            case ElementType.ET_DUELSWORD:
            case ElementType.ET_GOLD:
            case ElementType.ET_JEWELRY:
            case ElementType.ET_ESCORTSTONE:
            case ElementType.ET_ENERGY:
            case ElementType.ET_MOVEMENT:
            case ElementType.ET_MEDAL:
            case ElementType.ET_HONORPOINT:
            case ElementType.ET_ARENASWORD:
            case ElementType.ET_NEWSTAR_DUELSWORD:
            case ElementType.ET_MONSTER_HORN:
                // The table's "CurrencyIcon" sits at index 7, which is ET_GOLD in ElementType (ET_JEWELRY, 8, names no icon).
                return Instantiate(Resources.Load("Prefabs/Icon/" + _stringIconName[(int)ElementType.ET_GOLD], typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
        }

        return null;
    }

    //---------------------------------------------------
    private void SetRewardIconItem(GameObject _objectIcon, RandomGoodsBasic _basic)
    {
        // Fills the icon made by GetRewardIcon; a resource with an unknown code leaves its icon
        // without data.
        switch ((ElementType)_basic._type)
        {
            case ElementType.ET_RESOURCES:
	    	    ResourcesBasic _resourcesBasic = ResourcesData.GetResourcesBasicByCode(_basic._code);

                if(_resourcesBasic != null)
	    	    {
		            _objectIcon.SendMessage("SetResourcesInvenBasic", _resourcesBasic);
		            _objectIcon.SendMessage("SetItemCount", _basic._count);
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
            case ElementType.ET_NEWSTAR_DUELSWORD:
            case ElementType.ET_MONSTER_HORN:
	            _objectIcon.SendMessage("SetCurrencyIcon", new CurrencyIconData(_basic._type, _basic._count));
	            _objectIcon.SendMessage("SetItemCount", _basic._count);
                break;
        }
    }
}
