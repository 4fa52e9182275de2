/*
 * Fills one row of the duel ranking reward list with a tier icon, a name, a rating limit, a rank
 * range and reward icons, for either duel or new-star duel tiers. The owning grid sends
 * CurrentTierIndex and SetDuelRewardGridInfoType before the tier data, because the highlight and
 * the choice between weekly and battle rewards read them. Reward icons come from per-type pools
 * that are deactivated and reused each time the row is refilled. A click on an icon comes back
 * through OnSelectTrigger carrying its position in the goods list.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class DuelRankingRewardItem : MonoBehaviour {
public GameObject _objectTierIcon;
public UILabel _labelTierName;
public UILabel _labelLimitRating;
public UILabel _lableLimitRank;
public UISprite _spriteBackground;

// 보상 아이템 관련
public float _startPosx = 265;
/// <summary>
/// Reward icons are right-aligned: the last one sits at _startPosx and each earlier one sits
/// _distancex further left.
/// </summary>
public float _distancex = 65;

public string _defaultBack;
public string _pointBack;

private DuelBattleTierBasic _duelTierbasic;
private NewStarDuelTierBasic _newStarDuelTierBasic;
private DuelRewardGridInfoType _infoType;
private int _currentTierIndex = 0;
private StringBuilder _sb = new StringBuilder();

/// <summary>
/// Prefab names indexed by the pool number CreateIcon passes to GetIcon (1, 2, 5, 7 and 19); empty
/// slots have no prefab.
/// </summary>
private string[] _stringIconName = {
	string.Empty,
	"CharIcon",				// ET_CHAR
	"EquipIcon",			// ET_EQUIP
	string.Empty,
	string.Empty,
	"ItemIcon",				// ET_RANDOM_BOX
	string.Empty,
	"CurrencyIcon",			// ET_DUELSWORD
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
	"SoulItemIcon",			// ET_SOUL_ITEM
	string.Empty,
};

/// <summary>
/// Icon pools keyed by that same number; icons stay in their pool and are only toggled active.
/// </summary>
private Dictionary<int, List<GameObject>> _objectIconListDic = new Dictionary<int, List<GameObject>>();

/// <summary>
/// Deactivates every pooled icon so the next fill starts with none shown; nothing is destroyed.
/// </summary>
private void InitIcon() {
	foreach (List<GameObject> _list in _objectIconListDic.Values) {
		for (int i = 0, count = _list.Count; i < count; ++i) {
			_list[i].SetActive(false);
		}
	}
}

/// <summary>
/// Returns an inactive pooled icon (the last one the loop finds) or, failing that, loads and
/// instantiates the named prefab and adds it to the pool; the result is activated before it is
/// returned.
/// </summary>
private GameObject GetIcon(int _type) {
	GameObject _object = null;

	if (!_objectIconListDic.ContainsKey(_type)) {
		_objectIconListDic.Add(_type, new List<GameObject>());
	}

	List<GameObject> _list = _objectIconListDic[_type];

	for (int i = 0, count = _list.Count; i < count; ++i) {
		if (!_list[i].activeSelf) {
			_object = _list[i];
		}
	}

	if (_object == null && _stringIconName[_type] != null && !string.IsNullOrEmpty(_stringIconName[_type])) {
		_object = Instantiate(Resources.Load("Prefabs/Icon/" + _stringIconName[_type], typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
		_list.Add(_object);
	}

	_object.SetActive(true);

	return _object;
}

// 보상 타입에 따라 아이콘을 생성한다.
private GameObject CreateIcon(RandomGoodsBasic _goods) {
	GameObject _object = null;

	// The goods type is narrowed to a byte before the enum cast.
	ElementType _type = (ElementType)((byte)_goods._type);

	switch (_type) {
		// 캐릭터
		case ElementType.ET_CHAR:
		{
			_object = GetIcon(1);

			CharBasic _charBasic = CharInfoData.GetCharBasicByCode(_goods._code);
			_object.SendMessage("SetCharPath", _charBasic.GetCharDesignBasic(0)._uiIconImageName);
			_object.SendMessage("SetStar", _charBasic);
			_object.SendMessage("SetCharType", _charBasic._type);
			// Character goods reuse _count as the icon level, raised to at least 1.
			_object.SendMessage("SetLevelByData", new IconLevelData(Mathf.Max(1, _goods._count), _charBasic._growthInfo._maxLevel));
			_object.SendMessage("SetEventTrigger", gameObject);

			break;
		}
		// 장비
		case ElementType.ET_EQUIP:
		{
			_object = GetIcon(2);

			// 이미지 이름에 상관없이 장비 이펙트를 보일것인지 등 추가 정보를 세팅해준다.
			EquipmentBasic _basic = EquipmentInfoData.GetEquipmentByCode(_goods._code);

			if (_basic != null) {
				_object.SendMessage("SetEquipmentBasic", _basic);
				_object.SendMessage("SetEquipmentGrade");
				_object.SendMessage("SetEventTrigger", gameObject);
			}

			break;
		}
		// 상자
		case ElementType.ET_RANDOM_BOX:
		case ElementType.ET_RESOURCES:
		{
			// Boxes and resources share pool 5; a goods type of 5, the slot the icon array labels
			// ET_RANDOM_BOX, reads box data, and any other type reads resources data along with
			// its count.
			_object = GetIcon(5);

			if(_goods._type == 5) {
				// 상자
				RandomBoxBasic _boxBasic = RandomBoxData.GetRandomBoxBasic(_goods._code);

				if (_boxBasic != null) {
					_object.SendMessage("SetRandomBoxBasic", _boxBasic);
					_object.SendMessage("SetEventTrigger", gameObject);					
				}
			}
			else{
				// 인벤토리
				ResourcesBasic _itemBasic = ResourcesData.GetResourcesBasicByCode(_goods._code);

				if (_itemBasic != null) {
					_object.SendMessage("SetResourcesInvenBasic", _itemBasic);
					_object.SendMessage("SetItemCount", _goods._count);
					_object.SendMessage("SetEventTrigger", gameObject);
				}
			}

			break;
		}
		// 코스튬TB
		case ElementType.ET_COSTUME: {
			// Costumes use the character icon pool with star, type and level hidden, and only when
			// the costume code resolves.
			CostumeBasic _costumeBasic = CostumeData.GetCostumeBasicByCostumeCode(_goods._code);
			
			if (_costumeBasic != null) {
				_object = GetIcon(1);
				_object.SetActive(true);
				_object.SendMessage("SetCharPath", _costumeBasic.GetCharDesignBasic()._uiIconImageName);
				_object.SendMessage("DisableStar");
				_object.SendMessage("DisableCharTypeIcon");
				_object.SendMessage("DisableLevel");
			}
			break;
		}
		// 영혼석 웨신 버프 아이템
		case ElementType.ET_SOUL_ITEM: {
			// The soul item icon is taken from pool 19 only when the code resolves to basic data;
			// otherwise null is returned and no icon is placed.
			SoulItemExtendsData _itemExtendData = new SoulItemExtendsData(_goods._code);

			if (_itemExtendData.GetBasic() != null) {
				_object = GetIcon(19);
				_object.SetActive(true);
				_object.SendMessage("SetSoulItemExtendData", _itemExtendData);
			}
			break;
		}	
		// 재화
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
			// All currency types share pool 7 and pass their type and count to the icon.
			_object = GetIcon(7);
			_object.SendMessage("SetCurrencyIcon", new CurrencyIconData(_goods._type, _goods._count));
			_object.SendMessage("SetItemCount", _goods._count);
			_object.SendMessage("SetEventTrigger", gameObject);
			
			break;
		}
		default:
			break;
	}
		
	return _object;
}

private void CurrentTierIndex(int _index) {
	_currentTierIndex = _index;
}

private void SetDuelRewardGridInfoType(DuelRewardGridInfoType _type) {
	_infoType = _type;
}

// 미리 만들어진 Grid에 보상 객체만 생성후 위치 변경해줄 부분
private void SetDuelBattleTierBasic(DuelBattleTierBasic _arenaBattleTierBasic)
{
	// InitIcon runs first so icons from the previously shown tier are hidden before new ones are
	// taken from the pools.
	InitIcon();

	_duelTierbasic = _arenaBattleTierBasic;
	
 	string _spriteName = _defaultBack;

 	// The row gets the highlight background only in the weekly list, and only for the tier
 	// matching _currentTierIndex.
 	if (_infoType == DuelRewardGridInfoType.WeeklyRewardList) {
 		if (_duelTierbasic._index == _currentTierIndex) {
 			_spriteName = _pointBack;
		}
	}

	_spriteBackground.spriteName = _spriteName;
	_objectTierIcon.SendMessage("ChangeSpriteByPath", _duelTierbasic._tierIconPath);
	_labelTierName.text = _duelTierbasic._tierName;
	_sb.Length = 0;
	_sb.Append(_duelTierbasic._tierRating);
	_sb.Append(LocalTextData.GetLocalText(1363)); // 회
	_labelLimitRating.text = _sb.ToString();
	_sb.Length = 0;

	// A rank of 0 leaves the rank label empty. Otherwise a range is shown when the previous tier's
	// rank leaves a gap: previous 10 and this 50 give 11, text 85, ~, 50, text 85, while previous
	// 49 and this 50 give only 50 with its suffix.
	if (_duelTierbasic._tierRank != 0) {
		var _prevTierBasic = DuelModeData.GetTierBasicByIndex(_duelTierbasic._index - 1);

		if (_prevTierBasic != null && _prevTierBasic._tierRank + 1 < _duelTierbasic._tierRank) {
			_sb.Append(_prevTierBasic._tierRank + 1);
			_sb.Append(LocalTextData.GetLocalText(85));
			_sb.Append("~");
		}

		_sb.Append(_duelTierbasic._tierRank);
		_sb.Append(LocalTextData.GetLocalText(85));
	}

	_lableLimitRank.text = _sb.ToString();

	gameObject.SendMessage("Sort");
	SetRewardIconTransform(GetRandomGoodsBasicList());

	}

/// <summary>
/// Same steps as SetDuelBattleTierBasic, reading new-star tier data and looking up the previous
/// tier in NewStarDuelData.
/// </summary>
private void SetNewStarDuelTierBasic(NewStarDuelTierBasic _tierBasic) {
	InitIcon();

	_newStarDuelTierBasic = _tierBasic;

	string _spriteName = _defaultBack;

	if (_infoType == DuelRewardGridInfoType.WeeklyRewardList) {
		if (_newStarDuelTierBasic._index == _currentTierIndex) {
			_spriteName = _pointBack;
		}
	}

	_spriteBackground.spriteName = _spriteName;
	_objectTierIcon.SendMessage("ChangeSpriteByPath", _newStarDuelTierBasic._tierIconPath);
	_labelTierName.text = _newStarDuelTierBasic._tierName;
	_sb.Length = 0;
	_sb.Append(_newStarDuelTierBasic._tierRating);
	_sb.Append(LocalTextData.GetLocalText(1363)); // 회
	_labelLimitRating.text = _sb.ToString();
	_sb.Length = 0;

	if (_newStarDuelTierBasic._tierRank != 0) {
		var _prevTierBasic = NewStarDuelData.GetTierBasicByIndex(_newStarDuelTierBasic._index - 1);

		if (_prevTierBasic != null && _prevTierBasic._tierRank + 1 < _newStarDuelTierBasic._tierRank) {
			_sb.Append(_prevTierBasic._tierRank + 1);
			_sb.Append(LocalTextData.GetLocalText(85));
			_sb.Append("~");
		}

		_sb.Append(_newStarDuelTierBasic._tierRank);
		_sb.Append(LocalTextData.GetLocalText(85));
	}

	_lableLimitRank.text = _sb.ToString();

	gameObject.SendMessage("Sort");
	SetRewardIconTransform(GetRandomGoodsBasicList());
}
	
// 보상 아이콘의 위치 지정해줌
private void SetRewardIconTransform(List<RandomGoodsBasic> _goodsList) {
	// Icons are placed from the end of the list, e.g. three goods with the default values land at
	// x 135, 200 and 265, each scaled to 0.66. The unique index is the goods list position even
	// when earlier goods made no icon, so OnSelectTrigger can look it up directly.
	for (int i = 0, count = _goodsList.Count; i < count; ++i) {
		GameObject _object = CreateIcon(_goodsList[i]);

		if (_object != null) {
			_object.SendMessage("SetUniqueIndex", (uint)i);

			Transform _transform = _object.transform;
			_transform.parent = transform;
			_transform.localScale = new Vector3(0.66f, 0.66f, 1f);
			_transform.localPosition = new Vector3(_startPosx - (count - (i + 1)) * _distancex, 0f, 0f);
		}	
	}
}

/// <summary>
/// Rebuilds the goods list from the current mode and info type and opens the card viewer for the
/// clicked entry; an out-of-range index or a null list does nothing.
/// </summary>
private void OnSelectTrigger(uint _uindex) {
	List<RandomGoodsBasic> _goodsList = null;

	_goodsList = GetRandomGoodsBasicList();
		
	if (_uindex < 0 || _goodsList == null || _goodsList.Count <= _uindex) {
		return;
	}

	if (FindObjectManager.instance != null) {
		var grid = _goodsList[(int)_uindex];

		ViewerCardInfo _buildInfo = new ViewerCardInfo(grid._type, grid._code, grid._count, 0, 0, null, null, "OnCompleteClose");
		FindObjectManager.instance.SetViewer(_buildInfo);
	}
}

/// <summary>
/// Weekly rows use the tier's weekly goods and any other info type uses the battle reward goods;
/// outside both main modes it returns null.
/// </summary>
private List<RandomGoodsBasic> GetRandomGoodsBasicList() {
	if (BattlePlayManager.IsDuelBattleMainMode()) {
		if (_infoType == DuelRewardGridInfoType.WeeklyRewardList) {
			return _duelTierbasic.GetWeekRandomGoodsList();
		}
		else {
			return _duelTierbasic.GetBattleRewardGoodsList();
		}
	}
	else if(BattlePlayManager.IsNewStarDuelMainMode()) {
		if (_infoType == DuelRewardGridInfoType.WeeklyRewardList) {
			return _newStarDuelTierBasic.GetWeekRandomGoodsList();
		} else {
			return _newStarDuelTierBasic.GetBattleRewardGoodsList();
		}
	}

	return null;
}
}
