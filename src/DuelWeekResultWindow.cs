/*
 * Runs the weekly reward reveal. SetWeekResult stores the reward list and starts the result
 * effect. Each accepted click then takes the first remaining goods, shows it as a single card
 * through CreateViewer and removes it; a click with nothing left sends OnClose to this object.
 * Clicks are gated by real time counted in the Process coroutine: 2 seconds before the first card
 * and 0.5 seconds between later ones. Viewers are created lazily per type and cached, the back
 * button is blocked while enabled, and OnDisable hides everything and can ask a registered window
 * to run DuelNewSeasonCheck.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DuelWeekResultWindow : MonoBehaviour {
    public GameObject _objectWeekResultEffect;
    public GameObject _objectWeekCardResultTitle;
    public Transform _transformCardParent;
    public GameObject _objectCardParent;
    public GameObject _objectDummyFlashing;
	
    /// <summary>
    /// Set by SetEventTrigger. OnDisable messages it only while it is active in the hierarchy.
    /// </summary>
    GameObject _objectEventTrigger;
	/// <summary>
	/// The same list object given to SetWeekResult; OnClick removes entries from it as cards are
	/// shown.
	/// </summary>
	List<RandomGoodsBasic> _rewardGoodList;
	/// <summary>
	/// Real seconds since enabling or since the last accepted click, increased by Process every
	/// frame.
	/// </summary>
	float _currentEscapeTime;
	/// <summary>
	/// Viewer prefab names under Prefabs/ViewerGUI, indexed by the integer ElementType value passed
	/// to GetViewer. An empty name means no viewer is created.
	/// </summary>
	private string[] _stringItemViewerName = { string.Empty, "CharacterViewer", "EquipmentViewer", string.Empty, string.Empty
                                                 , "RandomBoxViewer", "ResourcesViewer", "CurrencyViewer", string.Empty, string.Empty
                                                 , string.Empty, string.Empty, string.Empty, string.Empty, string.Empty
                                                 , string.Empty, "CostumeViewer", string.Empty, string.Empty, "SoulItemViewer", string.Empty};
	/// <summary>
	/// Caches created viewers in the same 21 slots as _stringItemViewerName, so a type's viewer is
	/// reused for later cards.
	/// </summary>
	private GameObject[] _objectViewer = new GameObject[21];		// CreateViewer시 저장용

	/// <summary>
	/// Minimum wait before a click is accepted. Process restores it to 2 on each enable, and
	/// OnClick lowers it to 0.5 once a click is taken.
	/// </summary>
	public float _delayTime = 2f;
	
	void OnEnable()
	{
		BackButtonManager.BackButtonBlock (true);
		StartCoroutine ("Process");

	}

	/// <summary>
	/// Adds the realtimeSinceStartup elapsed between frames to _currentEscapeTime, so the click
	/// gate ignores Time.timeScale. It loops for as long as the coroutine runs.
	/// </summary>
	IEnumerator Process()
	{
		_currentEscapeTime = 0;
		_delayTime = 2f;		
		// Holds the previous frame's timestamp, not a delta.
		float deltaTime = Time.realtimeSinceStartup;

		while(true)
		{
            _currentEscapeTime += Time.realtimeSinceStartup - deltaTime;
			deltaTime = Time.realtimeSinceStartup;
			yield return null;
		}
	}
	
    void OnDisable () {
		_objectCardParent.SetActive (false);
        _objectWeekResultEffect.SetActive (false);
		BackButtonManager.BackButtonBlock (false);

		if (_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy) {
			_objectEventTrigger.SendMessage ("DuelNewSeasonCheck");
		}
	}
	
	void SetEventTrigger(GameObject _objectWindow)
	{
		_objectEventTrigger = _objectWindow;
	}

    /// <summary>
    /// Must run before clicks are handled, since OnClick reads _rewardGoodList. The effect builds
    /// its icons from this list during the SendMessage call.
    /// </summary>
    public void SetWeekResult (List<RandomGoodsBasic> _goodsList) {
        _rewardGoodList = _goodsList;
        _objectWeekResultEffect.SetActive (true);
        _objectWeekResultEffect.SendMessage ("SetWeekRewardGoodsList", _rewardGoodList);
    }

    public void OnClick ()
    {		
        // Example: enabled at 0, a click at 1.5 s is ignored and a click at 2.1 s shows the first
        // card; after that, each next card needs more than 0.5 s.
        if(_currentEscapeTime > _delayTime)
		{
			_currentEscapeTime = 0;
            _delayTime = 0.5f;
			
			// An empty list ends the reveal only on the next accepted click, so the last card
			// stays up for at least 0.5 s.
			if(_rewardGoodList.Count > 0)
			{
                RandomGoodsBasic goods = _rewardGoodList[0];
				SoundManager.instance.PlayAudio (SoundType.ST_EFFECT, SoundExtendData.Data._arenaWeekReward);
                // 카드 만들기
				CreateViewer(goods);
				// Removed even when CreateViewer returned early on a failed lookup, so that goods
				// is skipped and not retried.
				_rewardGoodList.Remove(goods);
			}
			else
			{
				gameObject.SendMessage("OnClose");				
			}
		}
	}

	/// <summary>
	/// Returns the cached viewer for a type index, creating it under _transformCardParent on first
	/// use. Returns null for a type with an empty name.
	/// </summary>
	GameObject GetViewer(int _type)
	{
		if (_objectViewer [_type] == null && _stringItemViewerName [_type] != string.Empty) {
			_objectViewer [_type] = (GameObject.Instantiate (Resources.Load ("Prefabs/ViewerGUI/" + _stringItemViewerName [_type], typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject);

			Transform tr = _objectViewer [_type].transform;
			tr.parent = _transformCardParent;
			tr.localPosition = new Vector3 (0, -20, 0);
			tr.localScale = new Vector3 (1, 1, 1);
		}

        return _objectViewer[_type];
	}	

    void CreateViewer(RandomGoodsBasic _basic)
	{
		// Flashing is switched off first and back on only after a viewer is set, so an early
		// return on a failed lookup leaves it off.
		_objectDummyFlashing.SetActive (false);

		string _cardText = string.Empty;
		_objectCardParent.SetActive (true);

		// 전체 끄기
		for(int i=0;i<21;i++) 
		{
			if(_objectViewer[i] == null)
				continue;

			_objectViewer[i].SetActive (false);
		}

        GameObject goViewer = null;
        // Each case looks up the goods data, builds _cardText from a localized template by
        // replacing "@" with the name and "#" with the count, then shows and feeds that type's
        // viewer. Types without a case, such as ET_EXP, show no viewer and an empty text.
        switch ((ElementType)_basic._type)
        {
            case ElementType.ET_RANDOM_BOX:
                {
                    RandomBoxBasic boxBasic = RandomBoxData.GetRandomBoxBasic(_basic._code);
                    if (boxBasic == null)	
                    {					
                        GameUtil.Log("_randomBoxBasic null :" + _basic._code);
                        return;
                    }

                    // Random boxes use a different template from the other types that build card
                    // text.
                    _cardText = LocalTextData.GetLocalText(1586);
                    _cardText = _cardText.Replace("@", boxBasic._nameNoneBB);
                    _cardText = _cardText.Replace("#", _basic._count.ToString());

                    goViewer = GetViewer((int)ElementType.ET_RANDOM_BOX);
                    goViewer.SetActive (true);
                    goViewer.SendMessage ("SetRandomBoxBasic", boxBasic);
                }
                break;
            case ElementType.ET_RESOURCES:
                {
                    ResourcesBasic resourceBasic = ResourcesData.GetResourcesBasicByCode (_basic._code);

                    if (resourceBasic == null)	
                    {					
                        GameUtil.Log("_resourcesBasic null :" + _basic._code);
                        return;
                    }

                    _cardText = LocalTextData.GetLocalText (1587);
                    _cardText = _cardText.Replace ("@", resourceBasic._nameNoneBB);
                    _cardText = _cardText.Replace ("#", _basic._count.ToString ());

                    goViewer = GetViewer ((int)ElementType.ET_RESOURCES);
                    goViewer.SetActive (true);
                    goViewer.SendMessage ("SetResourcesBasic", resourceBasic);
                    goViewer.SendMessage ("SetItemCount", _basic._count);
                }
                break;
            case ElementType.ET_CHAR:
                {
                    CharBasic charBasic = CharInfoData.GetCharBasicByCode (_basic._code);

                    if (charBasic == null)	
                    {					
                        GameUtil.Log("_charBasic null :" + _basic._code);
                        return;
                    }

                    _cardText = LocalTextData.GetLocalText (1587);
                    _cardText = _cardText.Replace ("@", charBasic._name);
                    _cardText = _cardText.Replace ("#", _basic._count.ToString ());

                    goViewer = GetViewer ((int)ElementType.ET_CHAR);
                    goViewer.SetActive (true);
                    goViewer.SendMessage("SetViewerType", GameUtil.ParseInt (5));
                    goViewer.SendMessage ("SetOtherCharBasic", charBasic);
                }	
                break;
            case ElementType.ET_EQUIP:
                {
                    EquipmentBasic equipmentBasic = EquipmentInfoData.GetEquipmentByCode (_basic._code);

                    if (equipmentBasic == null)	
                    {					
                        GameUtil.Log("_equipmentBasic null :" + _basic._code);
                        return;
                    }

                    _cardText = LocalTextData.GetLocalText (1587);
                    _cardText = _cardText.Replace ("@", equipmentBasic._mainBasic._name);
                    _cardText = _cardText.Replace ("#", _basic._count.ToString ());

                    goViewer = GetViewer ((int)ElementType.ET_EQUIP);
                    goViewer.SetActive (true);
                    goViewer.SendMessage ("SetEquipmentBasic", equipmentBasic);
                }	
                break;
            case ElementType.ET_COSTUME:
                {
                    CostumeBasic costumeBasic = CostumeData.GetCostumeBasicByCostumeCode(_basic._code);

                    if (costumeBasic == null)	
                    {					
                        GameUtil.Log("_costumeBasic null : " + _basic._code);
                        return;
                    }

                    // Costumes and soul items set no card text, so the card parent receives an
                    // empty string.
                    goViewer = GetViewer ((int)ElementType.ET_COSTUME);
                    goViewer.SetActive ( true );
                    goViewer.SendMessage ("SetCharaterImage", costumeBasic);
                }	
                break;
            case ElementType.ET_SOUL_ITEM:
                {
                    SoulItemExtendsData data = new SoulItemExtendsData (_basic._code);

                    if (data.GetBasic () == null)	
                    {					
                        GameUtil.Log("_soulItemBasic null : " + _basic._code);
                        return;
                    }

                    goViewer = GetViewer ((int)ElementType.ET_SOUL_ITEM);
                    goViewer.SetActive ( true );
                    goViewer.SendMessage ("SetSoulItemExtendData", data);
                }	
                break;
            case ElementType.ET_GOLD:              
            case ElementType.ET_DUELSWORD:             
            case ElementType.ET_JEWELRY:           
            case ElementType.ET_ESCORTSTONE:       
            case ElementType.ET_ENERGY:            
            case ElementType.ET_MOVEMENT:          
            case ElementType.ET_MEDAL:             
            case ElementType.ET_HONORPOINT:        
            case ElementType.ET_ARENASWORD:
            case ElementType.ET_NEWSTAR_DUELSWORD:
            case ElementType.ET_MONSTER_HORN:
                _cardText = LocalTextData.GetLocalText(1587);
                _cardText = _cardText.Replace("@", LocalTextData.GetCurrencyNameNoneBB(_basic._type));
                _cardText = _cardText.Replace("#", _basic._count.ToString());			

                // Index 7 is the CurrencyViewer entry, shared by all currency-like types.
                goViewer = GetViewer (7);
                goViewer.SetActive (true);
                goViewer.SendMessage ("SetCurrencyData", new CurrencyIconData(_basic._type, _basic._count));
                break;
            default:
                break;
        }			
		_objectDummyFlashing.SetActive (true);
		_objectCardParent.SendMessage ("SetText", _cardText);
        SetResultCardTitle();
	}
	
	/// <summary>
	/// Chooses the card title by active duel mode. In any other mode the title is left as it was.
	/// </summary>
	void SetResultCardTitle () {
		
		if (BattlePlayManager.IsDuelBattleMainMode ()) {
			_objectWeekCardResultTitle.SendMessage ("SetText", LocalTextData.GetLocalText (2873));
		} else if (BattlePlayManager.IsNewStarDuelMainMode ()) {
			_objectWeekCardResultTitle.SendMessage ("SetText", LocalTextData.GetLocalText (2856));
		}
	}
}
