/*
 * Fills one row of the arena tier reward list. SetArenaBattleTierBasic frees the pooled icons,
 * labels the row with the tier rating and lays out gold, honor and jewelry icons from the tier's
 * daily rewards. It also highlights the row when its tier matches the index set through
 * CurrentTierIndex. Icons are pooled per icon type; GetIcon reuses an inactive one or instantiates
 * a prefab named by a table indexed by that type. CreateIcon configures an icon from a goods
 * record, and OnSelectTrigger opens a viewer with the matching reward count.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArenaRankingRewardItem : MonoBehaviour
{
	public GameObject _objectTierName;
	public GameObject _objectFocus;
	
	private ArenaBattleTierBasic _basic;
	private int _currentTierIndex;
	
	/// <summary>
	/// Icon i is placed at x = _startPosx - _distancex * i, so with the defaults the three rewards
	/// sit at 175, 110 and 45.
	/// </summary>
	public float _startPosx = 175.0f;
	public float _distancex = 65.0f;
	
	/// <summary>
	/// Prefab names indexed by icon type: 1 character, 2 equipment, 5 item, 7 currency, 19 soul
	/// item; entries with an empty name never get a new instance.
	/// </summary>
	private string[] _stringIconName = {
									   ""
									   , "CharIcon"
									   , "EquipIcon"
									   , ""
									   , ""
									   , "ItemIcon"
									   , ""
									   , "CurrencyIcon"
									   , ""
									   , ""
									   , ""
									   , ""
									   , ""
									   , ""
									   , ""
									   , ""
									   , ""
									   , ""
									   , ""
									   , "SoulItemIcon"
									   , ""
									   };

	/// <summary>
	/// Pool of created icons keyed by icon type; lists only grow, and InitIcon frees icons by
	/// deactivating them.
	/// </summary>
	private Dictionary<int, List<GameObject>> _objectIconListDic = new Dictionary<int, List<GameObject>>();
	
	private void InitIcon()
	{
		foreach( List<GameObject> iconList in _objectIconListDic.Values)
		{
			for(int i=0, max=iconList.Count; i<max; ++i)
			{
				iconList[i].SetActive(false);
			}
		}
	}
	
	private GameObject GetIcon(int _type)
	{
		GameObject obj = null;

		// The list is created on first use of a type, so the lookup below always finds it.
		if(false == _objectIconListDic.ContainsKey(_type)) 
		{
			_objectIconListDic.Add(_type, new List<GameObject>());
		}
		
		List<GameObject> iconList = _objectIconListDic[_type];
		
		// The loop does not stop at the first match, so the last inactive icon in the list is the
		// one reused.
		for(int i=0, max=iconList.Count; i<max; ++i)
		{
			if(false == iconList[i].activeSelf)
			{
				obj = iconList[i];
			}
		}
		
		// A new instance is made only when no inactive icon exists and the type has a prefab name;
		// it is added to the pool for later reuse.
		if(null == obj && 
			_stringIconName[_type] != null &&
			false == string.IsNullOrEmpty(_stringIconName[_type]))
		{
			obj = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Icon/" + _stringIconName[_type], typeof(GameObject))
                , Vector3.zero
                , Quaternion.identity);
			iconList.Add(obj);
		}
		
		obj.SetActive(true);
		
		return obj;
	}
	
	private GameObject CreateIcon(RandomGoodsBasic _goods)
	{
		GameObject obj = null;
		
		// The goods type byte is read as an ElementType; each case picks its icon type from the
		// name table.
		ElementType type = (ElementType)(byte)_goods._type;
		
		switch(type)
		{
		case ElementType.ET_CHAR :
			obj = GetIcon(1);
			CharBasic charBasic = CharInfoData.GetCharBasicByCode(_goods._code);
			obj.SendMessage("SetCharPath", charBasic.GetCharDesignBasic(0)._uiIconImageName);
			obj.SendMessage("SetStar", charBasic);
			obj.SendMessage("SetCharType", charBasic._type);
			// The goods count is passed as the level, raised to at least 1, together with the
			// character's max level.
			obj.SendMessage("SetLevelByData", new IconLevelData(Mathf.Max(1, _goods._count), charBasic._growthInfo._maxLevel));
			obj.SendMessage("SetEventTrigger", gameObject);
			break;
		case ElementType.ET_EQUIP :
			obj = GetIcon(2);
			EquipmentBasic equipmentBasic = EquipmentInfoData.GetEquipmentByCode(_goods._code);
			if( equipmentBasic != null )
			{
				obj.SendMessage("SetEquipmentBasic", equipmentBasic);
				obj.SendMessage("SetEquipmentGrade");
				obj.SendMessage("SetEventTrigger", gameObject);
			}
			break;
		case ElementType.ET_RANDOM_BOX :
		case ElementType.ET_RESOURCES :
			obj = GetIcon(5);
			// Inside this shared case, type value 5 takes the random box path and any other value
			// takes the resources path.
			if(_goods._type == 5) // random box
			{
				RandomBoxBasic randomBoxBasic = RandomBoxData.GetRandomBoxBasic(_goods._code);
				if( randomBoxBasic != null )
				{
					obj.SendMessage("SetRandomBoxBasic", randomBoxBasic);
					obj.SendMessage("SetEventTrigger", gameObject);
				}
			}
			else
			{
				ResourcesBasic resourcesBasic = ResourcesData.GetResourcesBasicByCode(_goods._code);
				if( resourcesBasic != null )
				{
					obj.SendMessage("SetResourcesInvenBasic", resourcesBasic);
					obj.SendMessage("SetItemCount", _goods._count);
					obj.SendMessage("SetEventTrigger", gameObject);
				}
			}
			break;
		// Costume and soul item icons get no event trigger, and when their data lookup fails no
		// icon is taken and null is returned.
		case ElementType.ET_COSTUME :
			{
				CostumeBasic costumeBasic = CostumeData.GetCostumeBasicByCostumeCode(_goods._code);
				if(costumeBasic != null)
				{
					obj = GetIcon(1);
					obj.SetActive(true);
					obj.SendMessage("SetCharPath", costumeBasic.GetCharDesignBasic()._uiIconImageName);
					obj.SendMessage("DisableStar");
					obj.SendMessage("DisableCharTypeIcon");
					obj.SendMessage("DisableLevel");
				}
			}
			break;
		case ElementType.ET_SOUL_ITEM :
			{
				SoulItemExtendsData soulItemData = new SoulItemExtendsData(_goods._code);
				
				if(soulItemData.GetBasic() != null)
				{
					obj = GetIcon(19);
					obj.SetActive(true);
					obj.SendMessage("SetSoulItemExtendsData", soulItemData);
					obj.SendMessage("SetBackGoundSacle", Vector3.one);
				}
			}
			break;
		case ElementType.ET_DUELSWORD :
		case ElementType.ET_GOLD :
		case ElementType.ET_JEWELRY :
		case ElementType.ET_ESCORTSTONE :
		case ElementType.ET_ENERGY :
		case ElementType.ET_MOVEMENT :
		case ElementType.ET_MEDAL :
		case ElementType.ET_HONORPOINT :
		case ElementType.ET_ARENASWORD :
		case ElementType.ET_EXP :
		case ElementType.ET_NEWSTAR_DUELSWORD :
		case ElementType.ET_MONSTER_HORN : 
			// All listed currencies share the currency icon, which receives the currency data, the
			// count and this row as its trigger.
			obj = GetIcon(7);
			obj.SendMessage("SetCurrencyIcon", new CurrencyIconData(_goods._type, _goods._count));
			obj.SendMessage("SetItemCount", _goods._count);
			obj.SendMessage("SetEventTrigger", gameObject);
			break;
		case ElementType.ET_NONE :
			break;
		case ElementType.ET_END :
			break;
		default :
			break;
		}
		return obj;
	}
	
	/// <summary>
	/// Must be set before SetArenaBattleTierBasic, which compares against it for the focus
	/// highlight.
	/// </summary>
	private void CurrentTierIndex(int _index)
	{
		_currentTierIndex = _index;
	}
	
	private void SetArenaBattleTierBasic(ArenaBattleTierBasic _arenaBattleTierBasic)
	{
		InitIcon();
		
		_basic = _arenaBattleTierBasic;
		
		_objectTierName.SendMessage("SetText", LocalTextData.GetLocalText(1843).Replace("@", _basic._tierRating.ToString()));
		
		SetRewardList();
		
		// The focus shows only when this row's tier index equals the stored current tier index.
		_objectFocus.SetActive(_currentTierIndex == _arenaBattleTierBasic._index);
	}
	
	
	private void SetRewardList()
	{
		// Slots 0, 1 and 2 run right to left: jewelry, honor, then gold.
		SetRewardIconTransform(0, ElementType.ET_JEWELRY, _basic._resultDailyJewelry);
		SetRewardIconTransform(1, ElementType.ET_HONORPOINT, _basic._resultDailyHonor);
		SetRewardIconTransform(2, ElementType.ET_GOLD, _basic._resultDailyGold);
	}
	
	private void SetRewardIconTransform(int _index, ElementType _type, int _count)
	{
		// Built with code 0, because the currency case in CreateIcon reads only type and count.
		RandomGoodsBasic basic = new RandomGoodsBasic();
		basic._type = (byte)_type;
		basic._code = 0;
		basic._count = _count;
		
		GameObject icon = CreateIcon(basic);
		
		if(null != icon)
		{
			// The element type value is stored as the icon's unique index.
			icon.SendMessage("SetUniqueIndex", GameUtil.ParseUInt((byte)_type));
			
			Transform iconTransform = icon.transform;
			// Pooled icons are re-parented and re-placed on every call, since they are
			// instantiated at the origin without a parent.
			iconTransform.parent = transform;
			iconTransform.localScale = new Vector3(0.66f, 0.66f, 1f);
			iconTransform.localPosition = new Vector3(_startPosx-_distancex*(float)_index, 0.0f ,0.0f);
		}
	}
	
	/// <summary>
	/// Ignored until a tier is set. Values 7, 13 and 8 take the tier's daily gold, honor and
	/// jewelry counts; any other value opens the viewer with a count of 0.
	/// </summary>
	private void OnSelectTrigger(uint _uindex)
	{
		if(null == _basic)
		{
			return;
		}
		
		if( FindObjectManager.instance != null )
		{
			int index = (int)_uindex;
			int count = 0;
			
			if(index == 7)
			{
				count = _basic._resultDailyGold;
			}
			else if(index == 13)
			{
				count = _basic._resultDailyHonor;
			}
			else if(index == 8)
			{
				count = _basic._resultDailyJewelry;
			}
			
			ViewerCardInfo viewerCardInfo = new ViewerCardInfo(index, 0, count, 0, 0, null, null, "OnCompleteClose", false, 0);
			FindObjectManager.instance.SetViewer(viewerCardInfo);
		}
	}
}
