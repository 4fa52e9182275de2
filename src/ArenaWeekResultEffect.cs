/*
 * Plays the weekly result animation. SetWeekRewardGoodsList builds one reward icon per goods
 * entry, in a centred row under _rewardParent. It then fills the week tier icon, name, rating and
 * rank labels from ArenaManager's week figures, and only then turns on the animation root.
 * CreateIcon picks a prefab by goods type from _stringIconName and configures it through
 * SendMessage calls. One StringBuilder is shared by the label writes and emptied before each use.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;

public class ArenaWeekResultEffect : MonoBehaviour 
{
	public GameObject 	_objectAimationParent;
	public UISprite[] 	_weekTierIcon;
	public UILabel 		_weekTiername;
	public UILabel 		_weekTierRating;
	public UILabel 		_weekRanking;

	public Transform	_rewardParent;
	public float 		_distance = 100F;

	StringBuilder 	_sb = new StringBuilder();
	/// <summary>
	/// Prefab names are indexed by element type number. CreateIcon reads only indexes 1, 2, 5, 7
	/// and 19. Resources use the box prefab at 5 rather than entry 6, and costumes reuse the
	/// character prefab at 1.
	/// </summary>
	string[]		_stringIconName =
	{	
		string.Empty,				// 0 none
		"CharIcon",					// 1 char
		"EquipIcon",				// 2 equip
		string.Empty,				// 3 rune
		string.Empty,				// 4 rune item
		"ItemIcon",					// 5 random box
		string.Empty,				// 6 resource
		"CurrencyIcon",				// 7 currency
		string.Empty,				// 8 buff
		string.Empty,				// 9 gift
		string.Empty,				// 10 pvp count
		string.Empty,				// 11 attack button
		string.Empty,				// 12 social button
		string.Empty,				// 13 help button
		string.Empty,				// 14 auto battle
		string.Empty,				// 15 stop battle
		string.Empty,				// 16 costume
		string.Empty,				// 17 friendship
		string.Empty,				// 18 galaxy star
		"SoulItemIcon",				// 19 soul item
		string.Empty,				// 20 end
	};

	void SetWeekRewardGoodsList( List<RandomGoodsBasic> _rewardGoodList )
	{
		int i = 0;
		int _count = _rewardGoodList.Count;
		// This is the x of the first icon, chosen so the row is centred. With 3 goods and a
		// _distance of 100, _start is 2 * -50 = -100, giving positions -100, 0 and 100. An empty
		// list places nothing but still fills the week info.
		float _start = (_count - 1) * (-_distance * 0.5F);

		for( i = 0; i < _count; ++i )
		{
			GameObject _icon = CreateIcon( _rewardGoodList[i] );
			// A null icon is skipped, but its slot stays empty because x is still computed from i,
			// not from the number of icons placed.
			if( _icon != null )
			{
				Transform _trans = _icon.transform;
				_trans.parent = _rewardParent;
				_trans.localScale = Vector3.one;
				_trans.localPosition = new Vector3( _start + (_distance * i), 0.0F, 0.0F );
			}
		}

		SetWeekInfo();
		
		// Turned on last so the animation starts with the icons and labels already set.
		_objectAimationParent.SetActive( true );
	}

	/// <summary>
	/// Returns null for any type not listed below, and for costume or soul item goods whose data
	/// lookup fails. The character, equipment, box and resource cases instantiate before the
	/// lookup, so a failed lookup leaves an unconfigured icon.
	/// </summary>
	GameObject CreateIcon(RandomGoodsBasic _goods)
	{
		GameObject _icon = null;
		switch( (ElementType)_goods._type )
		{
		case ElementType.ET_CHAR:
			_icon	= (GameObject)Instantiate( (GameObject)Resources.Load( "Prefabs/Icon/" + _stringIconName[1], typeof(GameObject) ), 
				                                           Vector3.zero, Quaternion.identity );
			CharBasic _charBasic = CharInfoData.GetCharBasicByCode(_goods._code);;
			if( _charBasic != null )
			{
				_icon.SendMessage("SetCharPath",	_charBasic.GetCharDesignBasic(0)._uiIconImageName );
				_icon.SendMessage("SetStar",		_charBasic );
				_icon.SendMessage("SetCharType",	_charBasic._type );
				// Level is the goods count raised to at least 1, so a count of 0 shows level 1; it
				// is paired with the character's max level.
				_icon.SendMessage("SetLevelByData", new IconLevelData( Mathf.Max( 1, _goods._count ), _charBasic._growthInfo._maxLevel ) );
				_icon.SendMessage("OnColliderEnabled", false );
			}
			break;
			
		case ElementType.ET_EQUIP:
			_icon = (GameObject)Instantiate( (GameObject)Resources.Load( "Prefabs/Icon/" + _stringIconName[2], typeof(GameObject) ), 
				                                            Vector3.zero, Quaternion.identity );
			EquipmentBasic _equipBasic = EquipmentInfoData.GetEquipmentByCode(_goods._code);;
			if (_equipBasic != null)
			{
				_icon.SendMessage("SetEquipmentBasic",	_equipBasic );
				_icon.SendMessage("SetEquipmentGrade");
				_icon.SendMessage("OnColliderEnabled", false );
			}
			break;

		case ElementType.ET_RANDOM_BOX:
		case ElementType.ET_RESOURCES:
			_icon = (GameObject)Instantiate( (GameObject)Resources.Load( "Prefabs/Icon/" + _stringIconName[5], typeof(GameObject) ),
				                                           Vector3.zero, Quaternion.identity );
			// Box
			if( (int)ElementType.ET_RANDOM_BOX == _goods._type )
			{
				RandomBoxBasic _basic = RandomBoxData.GetRandomBoxBasic( _goods._code );
				if( _basic != null )
				{
					_icon.SendMessage("SetRandomBoxBasic", _basic );

					_icon.SendMessage("OnColliderEnabled", false );
				}
			}
			// Resources
			else
			{
				ResourcesBasic _resourceBasic = ResourcesData.GetResourcesBasicByCode( _goods._code );
				if( _resourceBasic != null )
				{
					_icon.SendMessage("SetResourcesInvenBasic", _resourceBasic );

					_icon.SendMessage("SetItemCount", _goods._count );
					_icon.SendMessage("OnColliderEnabled", false );
				}
			}
			break;

		case ElementType.ET_COSTUME:
			{
				CostumeBasic _costumeBasic = CostumeData.GetCostumeBasicByCostumeCode( _goods._code );
				if( _costumeBasic != null )
				{
					_icon = (GameObject)Instantiate( (GameObject)Resources.Load( "Prefabs/Icon/" + _stringIconName[1], typeof(GameObject) ), 
					                                 Vector3.zero, Quaternion.identity );
					_icon.SetActive(true);

					_icon.SendMessage("SetCharPath",	_costumeBasic.GetCharDesignBasic()._uiIconImageName );
					_icon.SendMessage("DisableStar");
					_icon.SendMessage("DisableCharTypeIcon");
					_icon.SendMessage("DisableLevel");
				}
				break;
			}

		case ElementType.ET_SOUL_ITEM:
			{
				SoulItemExtendsData _soulItemData = new SoulItemExtendsData(_goods._code);
				if( _soulItemData.GetBasic() != null )
				{
					_icon = (GameObject)Instantiate( (GameObject)Resources.Load( "Prefabs/Icon/" + _stringIconName[19], typeof(GameObject)),
					                                 Vector3.zero, Quaternion.identity);
					_icon.SetActive(true);
					_icon.SendMessage("SetSoulItemExtendsData", _soulItemData );
					_icon.SendMessage("SetBackGoundSacle", Vector3.one );
				}

				break;
			}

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
			// All currency-like types share one prefab. The raw type number and count are passed
			// in CurrencyIconData, and the count is also sent separately.
			_icon = (GameObject)Instantiate( (GameObject)Resources.Load( "Prefabs/Icon/" + _stringIconName[7], typeof(GameObject) ),
				                                            Vector3.zero, Quaternion.identity );
			_icon.SendMessage("SetCurrencyIcon", new CurrencyIconData((int)_goods._type, _goods._count) );
			_icon.SendMessage("SetItemCount", 	 _goods._count );
			_icon.SendMessage("OnColliderEnabled", false );
			break;
		}
		return _icon;
	}

	void SetWeekInfo()
	{
		// The tier comes from the week rank and week rating rather than the current ones, so it
		// can differ from the owner's present tier.
		ArenaBattleTierBasic _tierinfo = ArenaBattleInfoData.GetTierBasicByRating( ArenaManager.GetWeekRank(), 
		                                                                           ArenaManager.GetWeekRating() );
		if( _tierinfo != null )
		{
			// The icon path holds an atlas name before '*' and a sprite name after it. A path
			// without '*' is logged and the sprites keep their previous look, while the labels
			// below are still set.
			string[] _sub = _tierinfo._tierIcon.Split('*');
			if( _sub.Length < 2 )
			{
				GameUtil.Log("ChangeSpriteByPath Error Path!!!!! : " + _tierinfo._tierIcon );
			}
			else
			{
				int i = 0;
				int _count = _weekTierIcon.Length;
				for( i = 0; i < _count; ++i )
				{
					// Every entry of _weekTierIcon gets the same atlas and sprite.
					_weekTierIcon[i].atlas = nguiSpriteManager.GetAtlas( _sub[0] );
					_weekTierIcon[i].spriteName = _sub[1];
					_weekTierIcon[i].MakePixelPerfect();	
				}
			}

			_weekTiername.text = _tierinfo._tierName;

			_sb.Length = 0;

			_sb.Append( ArenaManager.GetWeekRating() ).Append(" ").Append( LocalTextData.GetLocalText(173) );
			_weekTierRating.text = _sb.ToString();

			_sb.Length = 0;
			// A week rank of 0 leaves the ranking label blank.
			if(ArenaManager.GetWeekRank() != 0)
			{
				_sb.Append( ArenaManager.GetWeekRank() ).Append( LocalTextData.GetLocalText(85) );
				_weekRanking.text = _sb.ToString();
			}
			else
			{
				_weekRanking.text = string.Empty;
			}
		}
	}
}
