/*
 * One row of the points-reward list. It shows a point threshold, puts one reward icon into each
 * matching parent slot, and shows exactly one of three states: a claim button, an in-progress
 * marker or a completed marker. The owning list calls SetEventTrigger once, then calls SetData
 * each time the row is reused. SetData hides all pooled icons, then gets icons through CreateIcon
 * and GetIcon, which reuse or load one icon per reward type. Icons report taps through
 * OnSelectTrigger with their slot index, and OnClickRecive passes the row's data to the trigger
 * object.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorldBossPointRefreshGridItem : MonoBehaviour 
{	
	public GameObject _objectPointSort;
	public UILabel _labelPointValue;
	public GameObject _objectInProgress;
	public GameObject _objectComplete;
	public GameObject _objectButton;

	public Vector3 _iconScale;
	/// <summary>
	/// Indexed by reward position: SetData places the icon for reward i under entry i, so this list
	/// needs at least as many entries as a row has rewards.
	/// </summary>
	public List<Transform> _transIconParent;

	/// <summary>
	/// Object that receives OnClickRecive with this row's data; the list sets it to itself right
	/// after creating the row.
	/// </summary>
	private GameObject _objectEventTrigger;
	private WorldBossPointRefreshBasic _pointRefreshBasic;

	/// <summary>
	/// Pool of created icons, keyed by ElementType value. Icons are kept between SetData calls and
	/// only deactivated, so a reused row does not instantiate prefabs again.
	/// </summary>
	private Dictionary<int, List<GameObject>> _objectIconListDic = new Dictionary<int, List<GameObject>>();

	/// <summary>
	/// Prefab name under Prefabs/Icon/, indexed by ElementType value. GetIcon loads a prefab only
	/// for entries that are non-empty. CreateIcon sends costume rewards to the ET_CHAR pool and all
	/// currency-like types to the ET_GOLD pool.
	/// </summary>
	private string[] _stringIconName = new string[] 
	{
		string.Empty,
		"CharIcon",
		"EquipIcon",
		string.Empty,
		string.Empty,
		"ItemIcon",
		string.Empty,
		"CurrencyIcon",
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		"SoulItemIcon",
		string.Empty
	};

	public void OnClickRecive()
	{
		// Forwards the click only while the trigger object is active and data has been set, so a
		// click before the first SetData does nothing.
		if(_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy == true && _pointRefreshBasic != null)
		{
			_objectEventTrigger.SendMessage("OnClickRecive", _pointRefreshBasic);
		}
	}

	private void SetEventTrigger(GameObject _objectTrigger)
	{
		_objectEventTrigger = _objectTrigger;
	}

	/// <summary>
	/// The list sends this by SendMessage whenever the wrap content assigns this row a new entry.
	/// </summary>
	private void SetData(WorldBossPointRefreshBasic _basic)	
	{
		_pointRefreshBasic = _basic;

		// The field is overwritten before the null check, so a null call also clears the data used
		// by OnClickRecive and OnSelectTrigger.
		if( _pointRefreshBasic == null)
		{
			GameUtil.Log("!WorldBossPointRefreshBasic Error basic is null");
			return;
		}

		// The n0 format adds group separators and no decimals; for example, 12500 shows as 12,500
		// under an English culture.
		_labelPointValue.text = _pointRefreshBasic._point.ToString("n0");

		//##button action
		_objectButton.SetActive(false);
		_objectComplete.SetActive(false);
		_objectInProgress.SetActive(false);

		// Hides every pooled icon first so icons from the previous entry do not stay visible;
		// CreateIcon then reactivates only the icons this entry needs.
		InitIcon();

		List<RandomGoodsBasic> _rewardList = _pointRefreshBasic.GetRewardList();

		for(int i = 0, max = _rewardList.Count; i < max; ++i)
		{
			GameObject _goodsObject = CreateIcon(_rewardList[i]);

			// A type with no icon leaves its slot empty, but i still advances, so later rewards
			// keep their own slots.
			if( _goodsObject == null)
			{
				continue;
			}
			
			Transform _goodsTrans = _goodsObject.transform;
			_goodsTrans.parent = _transIconParent[ i ];
			_goodsTrans.localScale = _iconScale;
			_goodsTrans.localPosition = Vector3.zero;

			// The slot index matches the position that OnSelectTrigger looks up in the same reward
			// list.
			_goodsObject.SendMessage("SetUniqueIndex", (uint)i);
		}

		// Rewards are claimed in index order, so the next claimable index is the claim count plus
		// one. Example: after 2 claims, index 3 shows the button if its point is at most TopPoint
		// and in-progress otherwise; indexes 4 and up show in-progress; indexes 1 and 2 show
		// complete.
		int _nextIndex = WorldBossManager.UserInfo.PointRewardCount + 1;

		//button
		if(_pointRefreshBasic._index == _nextIndex)
		{
			if(_pointRefreshBasic._point <= WorldBossManager.UserInfo.TopPoint)
			{
				_objectButton.SetActive(true);
			}
			else
			{
				_objectInProgress.SetActive(true);
			}
		}
		else if(_pointRefreshBasic._index > _nextIndex)
		{
			_objectInProgress.SetActive(true);
		}
		else
		{
			_objectComplete.SetActive(true);
		}

		_objectPointSort.SendMessage("Sort");
	}
	
	private void InitIcon()
	{
		foreach(List<GameObject> _iconLit in _objectIconListDic.Values)
		{
			for(int i = 0, max = _iconLit.Count; i < max; ++i)
			{
				_iconLit[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Returns an active icon for the type. It reuses an inactive pooled icon, taking the last one
	/// found when several are idle. Otherwise it instantiates the prefab named in _stringIconName
	/// and adds it to the pool. New icons are created without a parent; SetData parents, scales and
	/// positions them.
	/// </summary>
	private GameObject GetIcon(int _type)
	{
		GameObject _object = null;

		// Creates the pool list the first time a type is used.
		if(_objectIconListDic.ContainsKey( _type ) == false)
		{
			_objectIconListDic.Add(_type, new List<GameObject>());
		}

		List<GameObject> _objectIconLit = _objectIconListDic[ _type ];
		
		for(int i = 0, max = _objectIconLit.Count; i < max; ++i)
		{
			if(_objectIconLit[i].activeSelf == false)
			{
				_object = _objectIconLit[i];
			}
		}
		
		if(_object == null)
		{
			if(_stringIconName[_type] != null &&
			   string.IsNullOrEmpty(_stringIconName[_type]) == false)
			{
				_object = Instantiate( Resources.Load("Prefabs/Icon/" + _stringIconName[_type], typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity ) as GameObject;
				
				_objectIconLit.Add( _object );
			}
		}
		
		_object.SetActive(true);
		
		return _object;
	}

	/// <summary>
	/// Picks the pool and sets up the icon by SendMessage according to the reward's element type.
	/// Returns null for ET_NONE, ET_END and types not listed, and for costume or soul items whose
	/// data lookup fails.
	/// </summary>
	private GameObject CreateIcon(RandomGoodsBasic _goods)
	{
		GameObject _goodsIconObject = null;
		
		switch((ElementType)_goods._type)
		{
		case ElementType.ET_NONE:
			{
			}break;
		case ElementType.ET_CHAR:
			{
				_goodsIconObject = GetIcon((int)ElementType.ET_CHAR);

				CharBasic _char = CharInfoData.GetCharBasicByCode( _goods._code );

				_goodsIconObject.SendMessage("SetCharPath", _char.GetCharDesignBasic(0)._uiIconImageName);
				_goodsIconObject.SendMessage("SetStar", _char);
				_goodsIconObject.SendMessage("SetCharType", _char._type);
				
				// The reward count is shown as the level, clamped to at least 1; for example, a
				// count of 0 shows level 1.
				_goodsIconObject.SendMessage("SetLevelByData", new IconLevelData(Mathf.Max(1, _goods._count), _char._growthInfo._maxLevel));
				_goodsIconObject.SendMessage("SetEventTrigger", this.gameObject);
			}break;
		case ElementType.ET_EQUIP:
			{
				_goodsIconObject = GetIcon((int)ElementType.ET_EQUIP);

				EquipmentBasic _equipBasic = EquipmentInfoData.GetEquipmentByCode( _goods._code );
				
				// When no equipment entry is found, the icon is still returned active, without
				// equipment data being sent.
				if(_equipBasic != null)
				{
					_goodsIconObject.SendMessage("SetEquipmentBasic", _equipBasic);
					_goodsIconObject.SendMessage("SetEquipmentGrade");
					_goodsIconObject.SendMessage("SetEventTrigger", this.gameObject);
				}
			}break;
		
		// Random boxes and resources share one pool keyed by ET_RANDOM_BOX; the original type byte
		// decides which data is sent.
		case ElementType.ET_RANDOM_BOX:
		case ElementType.ET_RESOURCES:
			{
				_goodsIconObject = GetIcon((int)ElementType.ET_RANDOM_BOX);

				if( _goods._type == (byte)ElementType.ET_RANDOM_BOX)
				{
					RandomBoxBasic _randomBox = RandomBoxData.GetRandomBoxBasic(_goods._code);
					
					if(_randomBox != null)
					{
						_goodsIconObject.SendMessage("SetRandomBoxBasic", _randomBox);
						_goodsIconObject.SendMessage("SetEventTrigger", this.gameObject);
					}
				}
				else
				{
					ResourcesBasic _resource = ResourcesData.GetResourcesBasicByCode( _goods._code );
					
					if(_resource != null)
					{
						_goodsIconObject.SendMessage("SetResourcesInvenBasic", _resource);
						_goodsIconObject.SendMessage("SetItemCount", _goods._count);
						_goodsIconObject.SendMessage("SetEventTrigger", this.gameObject);
					}
				}
			}break;
			
		case ElementType.ET_COSTUME:
			{
				// Costumes draw from the character icon pool, so they may get an icon that last
				// showed a character. The disable messages clear the star, type and level that a
				// character reward would have set.
				CostumeBasic _costumeBasic = CostumeData.GetCostumeBasicByCostumeCode( _goods._code );
				if(_costumeBasic != null)
				{
					_goodsIconObject = GetIcon((int)ElementType.ET_CHAR);
					_goodsIconObject.SetActive(true);	

					_goodsIconObject.SendMessage("SetCharPath", _costumeBasic.GetCharDesignBasic()._uiIconImageName);
					_goodsIconObject.SendMessage("DisableStar");
					_goodsIconObject.SendMessage("DisableCharTypeIcon");
					_goodsIconObject.SendMessage("DisableLevel");
					_goodsIconObject.SendMessage("SetEventTrigger", this.gameObject);
				}
			}break;

		case ElementType.ET_SOUL_ITEM:
		{
				SoulItemExtendsData _basic = new SoulItemExtendsData(_goods._code);

				if( _basic.GetBasic() != null)
				{
					_goodsIconObject = GetIcon((int)ElementType.ET_SOUL_ITEM);
					_goodsIconObject.SetActive(true);	
					
					_goodsIconObject.SendMessage("SetSoulItemExtendsData", _basic);	
					_goodsIconObject.SendMessage("SetBackGoundSacle", Vector3.one);
					_goodsIconObject.SendMessage("SetEventTrigger", this.gameObject );	
				}
			}
			break;
		// All of these types share the ET_GOLD pool; the real type goes into CurrencyIconData.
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
			{
				_goodsIconObject = GetIcon((int)ElementType.ET_GOLD);
				
				_goodsIconObject.SendMessage("SetCurrencyIcon", new CurrencyIconData(_goods._type, _goods._count));
				_goodsIconObject.SendMessage("SetItemCount", _goods._count);
				_goodsIconObject.SendMessage("SetEventTrigger", this.gameObject);
			}break;
		case ElementType.ET_END:
			{
			}break;
		}
		
		return _goodsIconObject;
	}

	/// <summary>
	/// Receives the slot index set through SetUniqueIndex. The unsigned index is range-checked
	/// against the reward list, so an out-of-range value opens no viewer.
	/// </summary>
	private void OnSelectTrigger(uint _uindex)
	{
		if(_pointRefreshBasic == null)
		{
			return;
		}

		if(FindObjectManager.instance != null)
		{
			List<RandomGoodsBasic> _rewardList = _pointRefreshBasic.GetRewardList();

			if( _uindex < _rewardList.Count )
			{
				RandomGoodsBasic _temp = _rewardList[ (int)_uindex ];

				ViewerCardInfo _card = new ViewerCardInfo((byte)_temp._type,  _temp._code, _temp._count, 0, 0, null, null, "OnCompleteClose");

				FindObjectManager.instance.SetViewer(_card);
			}
		}
	}
}
