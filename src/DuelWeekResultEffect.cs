/*
 * Shows the weekly duel result. SetWeekRewardGoodsList builds one reward icon per goods entry
 * through CreateIcon and lays the icons out in a centred row under _rewardParent. SetWeekInfo then
 * fills the tier icon, name, rating and rank for whichever duel mode is active, and finally the
 * animation parent is switched on. Created icons stay in _iconObjectList and are not destroyed;
 * OnEnable only hides them, so a later call adds new icons beside the hidden ones. Each icon is
 * set up through SendMessage, so its prefab must handle the named methods.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class DuelWeekResultEffect : MonoBehaviour {
    public GameObject _objectTitle;
    public GameObject _objectAimationParent;
	public GameObject _objectWeekTierIcon;
	public UILabel _weekTiername;
	public UILabel _weekTierRating;
	public GameObject _objectRank;
	public Transform _rewardParent;
    public float _distance = 100f;

    /// <summary>
    /// Reused for every label string, and cleared by setting Length to 0 before each build.
    /// </summary>
    private StringBuilder _sb = new StringBuilder();
    /// <summary>
    /// Prefab names under Prefabs/Icon, picked by index in CreateIcon. Entries 1, 2, 5, 7 and 19
    /// are used; the empty entries are never read.
    /// </summary>
    private string[] _stringIconName = { string.Empty, "CharIcon", "EquipIcon", string.Empty, string.Empty
                                             , "ItemIcon", string.Empty, "CurrencyIcon", string.Empty, string.Empty
                                             , string.Empty, string.Empty, string.Empty, string.Empty, string.Empty
                                             , string.Empty, string.Empty, string.Empty, string.Empty, "SoulItemIcon" ,string.Empty};
    /// <summary>
    /// Holds every object CreateIcon returns, so OnEnable can hide icons from an earlier showing.
    /// </summary>
    List<GameObject> _iconObjectList = new List<GameObject>();

    /// <summary>
    /// Hides icons left from a previous SetWeekRewardGoodsList before new ones are added.
    /// </summary>
    void OnEnable () {
		for(int i=0,max=_iconObjectList.Count;i<max;i++)
			_iconObjectList [i].SetActive (false);
    }

    void SetWeekRewardGoodsList (List<RandomGoodsBasic> _rewardGoodList)
    {
		int loopCount = 0;
		int loopMax = _rewardGoodList.Count;
		// The row starts half its width left of zero so it is centred. For 3 goods and _distance
		// 100, beginPosX is -100 and the icons land at -100, 0 and 100. A single icon sits at 0.
		float beginPosX = ( _rewardGoodList.Count-1) * (-_distance * 0.5f);
        for (loopCount = 0; loopCount < loopMax; loopCount++)
        {
			GameObject go = CreateIcon (_rewardGoodList [loopCount]);
			// A type that CreateIcon leaves unbuilt yields null. That entry gets no position, but
			// later icons keep their loopCount offsets, so a gap remains in the row.
			if (go != null)
			{
				Transform tr = go.transform;
				tr.parent = _rewardParent;
				// Setting Transform.parent keeps world scale, so local scale is reset to one to
				// match the parent.
				tr.localScale = Vector3.one;
				tr.localPosition = new Vector3 (beginPosX + _distance * loopCount, 0, 0);
			}
        }

		// Runs even for an empty list, so the tier info still appears with no icons.
		SetWeekInfo ();
        _objectAimationParent.SetActive(true);
    }

	/// <summary>
	/// Instantiates the icon prefab for the goods type and configures it by SendMessage. Returns
	/// null for types without a case, and for costumes or soul items whose code is not found.
	/// </summary>
	GameObject CreateIcon(RandomGoodsBasic _goods)
	{
		GameObject _baseIcon = null;

		switch ((ElementType)_goods._type)
		{
			case ElementType.ET_CHAR:
				// The prefab is created before the lookup, so an unknown character code still
				// returns an icon that was never configured.
				_baseIcon = (GameObject.Instantiate(Resources.Load("Prefabs/Icon/" + _stringIconName[1], typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject);
				CharBasic charBasic = CharInfoData.GetCharBasicByCode (_goods._code);
				if (charBasic != null)
				{
					_baseIcon.SendMessage("SetCharPath", charBasic.GetCharDesignBasic(0)._uiIconImageName);
					_baseIcon.SendMessage("SetStar", charBasic);
					_baseIcon.SendMessage("SetCharType", charBasic._type);
					// The goods count is shown as the level, with a floor of 1: a count of 0 shows
					// level 1. It is paired with the character's max level.
					_baseIcon.SendMessage("SetLevelByData", new IconLevelData (Mathf.Max(1,_goods._count), charBasic._growthInfo._maxLevel));
					_baseIcon.SendMessage("OnColliderEnabled", false);
				}
				break;
			case ElementType.ET_EQUIP:
				_baseIcon = (GameObject.Instantiate(Resources.Load("Prefabs/Icon/" + _stringIconName[2], typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject);
				EquipmentBasic equipBasic = EquipmentInfoData.GetEquipmentByCode (_goods._code);
				if (equipBasic != null)
				{
					_baseIcon.SendMessage("SetEquipmentBasic", equipBasic);
					_baseIcon.SendMessage("SetEquipmentGrade");
					_baseIcon.SendMessage("OnColliderEnabled", false);
				}
				break;
			case ElementType.ET_RANDOM_BOX:
			case ElementType.ET_RESOURCES:
				// Random boxes and resources share the ItemIcon prefab and differ only in the data
				// sent to it.
				_baseIcon = (GameObject.Instantiate(Resources.Load("Prefabs/Icon/" + _stringIconName[5], typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject);
				if (_goods._type == (byte)ElementType.ET_RANDOM_BOX)
				{
					RandomBoxBasic boxBasic = RandomBoxData.GetRandomBoxBasic(_goods._code);

					if (boxBasic != null)
					{
						_baseIcon.SendMessage("SetRandomBoxBasic", boxBasic);
						_baseIcon.SendMessage("OnColliderEnabled", false);
					}
				}
				else
				{
					ResourcesBasic resourceBasic = ResourcesData.GetResourcesBasicByCode (_goods._code);
					if (resourceBasic != null)
					{
						_baseIcon.SendMessage("SetResourcesInvenBasic", resourceBasic);
                        _baseIcon.SendMessage ("SetItemCount", _goods._count);
                        _baseIcon.SendMessage("OnColliderEnabled", false);
					}
				}
				break;
			case ElementType.ET_COSTUME:
				{
					// Costumes reuse the character icon prefab but hide star, type and level.
					// Nothing is created when the costume code is unknown.
					CostumeBasic basic = CostumeData.GetCostumeBasicByCostumeCode (_goods._code);
					if (basic != null)
					{
						_baseIcon = (GameObject.Instantiate(Resources.Load("Prefabs/Icon/" + _stringIconName[1], typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject);
						_baseIcon.SetActive (true);
						_baseIcon.SendMessage("SetCharPath", basic.GetCharDesignBasic()._uiIconImageName);
                        _baseIcon.SendMessage("DisableStar");
                        _baseIcon.SendMessage("DisableCharTypeIcon");
                        _baseIcon.SendMessage("DisableLevel");
                        _baseIcon.SendMessage("OnColliderEnabled", false);
					}
				}
				break;	
            case ElementType.ET_SOUL_ITEM:
                {
                    SoulItemExtendsData data = new SoulItemExtendsData (_goods._code);
                    // The icon is created only when the data wraps a basic entry.
                    if (data.GetBasic () != null)
                    {
                        _baseIcon = (GameObject.Instantiate (Resources.Load ("Prefabs/Icon/" + _stringIconName [19], typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject);
                        _baseIcon.SetActive (true);
                        _baseIcon.SendMessage ("SetSoulItemExtendData", data);
                    }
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
            case ElementType.ET_EXP:
            case ElementType.ET_NEWSTAR_DUELSWORD:
            case ElementType.ET_MONSTER_HORN:
                // Every currency-like type shares one icon prefab, which receives the type and
                // count through CurrencyIconData.
                _baseIcon = (GameObject.Instantiate(Resources.Load("Prefabs/Icon/" + _stringIconName[7], typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject);
				_baseIcon.SendMessage("SetCurrencyIcon", new CurrencyIconData(_goods._type, _goods._count));
                _baseIcon.SendMessage("SetItemCount", _goods._count);
                _baseIcon.SendMessage("OnColliderEnabled", false);
                break;
		    case ElementType.ET_NONE:           
		    case ElementType.ET_END:            
			default:
			break;
		}

		_iconObjectList.Add (_baseIcon);
		return _baseIcon;
	}	

	/// <summary>
	/// Fills the title and tier widgets from the weekly rank and rating of the active duel mode. In
	/// any other mode only the title object is activated, and its text is left unchanged.
	/// </summary>
	void SetWeekInfo()
	{
		_objectTitle.SetActive (true);

		if (BattlePlayManager.IsDuelBattleMainMode ()) {
			DuelBattleTierBasic tierBasic = DuelModeData.GetTierBasic (DuelModeManager.GetWeekRank (), DuelModeManager.GetWeekRating ());
			if (tierBasic != null) {
				_objectWeekTierIcon.SendMessage ("ChangeSpriteByPath", tierBasic._tierIconPath);

				_weekTiername.text = tierBasic._tierName;

				_sb.Length = 0;
				// The rating label reads the rating, a space, then a localized suffix.
				_sb.Append (DuelModeManager.GetWeekRating ()).Append (" ").Append (LocalTextData.GetLocalText (173));
				_weekTierRating.text = _sb.ToString ();

				_sb.Length = 0;
				// A rank of 0 leaves the rank object as it was. Any other rank is shown with a
				// localized suffix appended.
				if (DuelModeManager.GetWeekRank () != 0) {
					_sb.Append (DuelModeManager.GetWeekRank ()).Append (LocalTextData.GetLocalText (85));
					_objectRank.SetActive (true);
					_objectRank.SendMessage ("SetText", _sb.ToString ());
				}
			}

			// Set even when no tier matches, so the title does not depend on tierBasic.
			_objectTitle.SendMessage ("SetText", LocalTextData.GetLocalText (2333));
		} else if (BattlePlayManager.IsNewStarDuelMainMode ()) {
            // Same layout as the branch above, but fed from NewStarDuelManager's user info and
            // titled with a different text.
            NewStarDuelTierBasic tierBasic = NewStarDuelData.GetTierBasic (NewStarDuelManager.UserInfo.WeekRank, NewStarDuelManager.UserInfo.WeekRating);
			if (tierBasic != null)
			{
				_objectWeekTierIcon.SendMessage ("ChangeSpriteByPath", tierBasic._tierIconPath);
				
				_weekTiername.text = tierBasic._tierName;
				
				_sb.Length = 0;
				_sb.Append(NewStarDuelManager.UserInfo.WeekRating).Append(" ").Append(LocalTextData.GetLocalText(173));
				_weekTierRating.text = _sb.ToString ();
				
				_sb.Length = 0;
				if(NewStarDuelManager.UserInfo.WeekRank != 0)
				{
					_sb.Append(NewStarDuelManager.UserInfo.WeekRank).Append(LocalTextData.GetLocalText(85));
					_objectRank.SetActive (true);
					_objectRank.SendMessage ("SetText", _sb.ToString ());
				}
			}
			
			_objectTitle.SendMessage ("SetText", LocalTextData.GetLocalText (2872));
		}
	}
}
