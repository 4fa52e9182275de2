/*
 * Runs the week reward reveal. SetWeekResult starts the result effect with the goods list. Each
 * later tap, once enough real time has passed, shows the first remaining goods in a viewer card
 * for its type and removes it from the list. A tap on an empty list sends OnClose to this object.
 * The back button is blocked while enabled; disabling hides the card and effect, unblocks the
 * button and asks the arena window to run its season check.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ArenaWeekResultWindow : MonoBehaviour 
{
	public GameObject			_objectArenaWindow;
	public GameObject			_objectWeekResultEffect;

	/// <summary>
	/// Viewer prefab names are indexed by element type number. For an empty name, GetViewer creates
	/// nothing and returns whatever is already cached, which starts as null.
	/// </summary>
	string[]					_stringItemViewerName =
	{	
		string.Empty,				// 0 none
		"CharacterViewer",			// 1 char
		"EquipmentViewer",			// 2 equip
		string.Empty,				// 3 rune
		string.Empty,				// 4 rune item
		"RandomBoxViewer",			// 5 random box
		"ResourcesViewer",			// 6 resource
		"CurrencyViewer",			// 7 currency
		string.Empty,				// 8 buff
		string.Empty,				// 9 gift
		string.Empty,				// 10 pvp count
		string.Empty,				// 11 attack button
		string.Empty,				// 12 social button
		string.Empty,				// 13 help button
		string.Empty,				// 14 auto battle
		string.Empty,				// 15 stop battle
		"CostumeViewer",			// 16 costume
		string.Empty,				// 17 friendship
		string.Empty,				// 18 galaxy star
		"SoulItemViewer",			// 19 soul item
		string.Empty,				// 20 end
	};
	
	/// <summary>
	/// Holds one cached viewer per element type, created on first use and reused afterwards.
	/// </summary>
	GameObject[]				_objectViewer = new GameObject[(int)ElementType.ET_END];
	public Transform			_transformCardParent;
	public GameObject			_objectCardParent;
	public GameObject			_objectDummyFlashing;

	/// <summary>
	/// This is the caller's list itself, not a copy, so OnClick's removals also shrink the list
	/// held by the caller.
	/// </summary>
	List<RandomGoodsBasic>		_rewardGoodList;
	
	float						_currentEscapeTime;
	/// <summary>
	/// Process sets this back to 5 on every enable, so an inspector value is overwritten.
	/// </summary>
	public float				_delayTime = 5.0f;
	
	void OnEnable()
	{
		BackButtonManager.BackButtonBlock(true);
		// Unity stops this coroutine when the object is deactivated, so each enable starts it
		// again with a fresh timer.
		StartCoroutine( "Process" );
	}

	IEnumerator Process()
	{
		_currentEscapeTime	= 0.0F;
		_delayTime			= 5.0F;
		float _realTime		= Time.realtimeSinceStartup;

		while( true )
		{
			// Adds real elapsed time, so the delay keeps counting even when Time.timeScale is 0.
			_currentEscapeTime += (Time.realtimeSinceStartup - _realTime);
			_realTime = Time.realtimeSinceStartup;
			yield return null;
		}
	}
	
	void OnDisable()
	{
		_objectCardParent.SetActive(false);
		_objectWeekResultEffect.SetActive( false );
		BackButtonManager.BackButtonBlock(false);

		// 아레나 갱신 
		_objectArenaWindow.SendMessage( "ArenaNewSeasonCheck" );
	}
	
	public void SetWeekResult( List<RandomGoodsBasic> _goodsList )
	{
		_rewardGoodList = _goodsList;
		
		_objectWeekResultEffect.SetActive( true );
		_objectWeekResultEffect.SendMessage( "SetWeekRewardGoodsList", _rewardGoodList );
	}
	
	public void OnClick()
	{
		// The first tap is accepted only after 5 seconds. Each accepted tap resets the timer and
		// drops the delay to 0.5 seconds for the next tap.
		if( _currentEscapeTime > _delayTime )
		{
			_currentEscapeTime = 0.0F;
			_delayTime = 0.5F;

			// Goods are shown in list order. The entry is removed even when CreateViewer returns
			// early on missing data, so it is consumed either way.
			if( _rewardGoodList.Count > 0 )
			{
				RandomGoodsBasic _basic = _rewardGoodList[0];

				SoundManager.instance.PlayAudio( SoundType.ST_EFFECT, SoundExtendData.Data._arenaWeekReward );
				CreateViewer(_basic);
				_rewardGoodList.Remove( _basic );
			}
			else
			{
				base.gameObject.SendMessage("OnClose");
			}
		}
	}

	/// <summary>
	/// _type must be a valid index into both arrays. A newly created viewer is parented to the card
	/// parent at unit scale, 20 units below its origin.
	/// </summary>
	GameObject GetViewer(int _type)
	{
		if( _objectViewer[_type] == null && _stringItemViewerName[_type] != string.Empty )
		{
			_objectViewer[_type] =  (GameObject)Instantiate( (GameObject)Resources.Load( "Prefabs/ViewerGUI/" + _stringItemViewerName[_type], typeof(GameObject) ), 
				                                            Vector3.zero, Quaternion.identity );

			Transform _transform = _objectViewer[_type].transform;
			_transform.parent	= _transformCardParent;
			_transform.localPosition = new Vector3(0, -20.0F, 0);
			_transform.localScale = new Vector3( 1.0F, 1.0F, 1.0F );
		}
		
		return _objectViewer[_type];
	}
	
	void CreateViewer( RandomGoodsBasic _basic )
	{
		_objectDummyFlashing.SetActive(false);
		
		string _flashText = string.Empty;
		
		_objectCardParent.SetActive(true);
		int i = 0;
		// Hides every cached viewer so that only the one chosen below is visible.
		for( i = 0; i < (int)ElementType.ET_END; ++i )
		{
			if( _objectViewer[i] == null )
				continue;
			_objectViewer[i].SetActive(false);
		}
		
		GameObject _viewer = null;
		// Each data lookup that fails logs the code and returns before the flashing object is
		// turned back on. This leaves the card parent active with no viewer shown.
		switch( (ElementType)_basic._type )
		{
		case ElementType.ET_RANDOM_BOX:
			{
				RandomBoxBasic _randomBoxBasic = RandomBoxData.GetRandomBoxBasic(_basic._code);
				if( _randomBoxBasic == null )
				{
					GameUtil.Log("_randomBoxBasic null :" + _basic._code );
					return;
				}
				_flashText	= LocalTextData.GetLocalText(1586);
				_flashText	= _flashText.Replace("@", _randomBoxBasic._nameNoneBB);
				_flashText	= _flashText.Replace("#", _basic._count.ToString());
				
				_viewer = GetViewer((int)ElementType.ET_RANDOM_BOX);
				_viewer.SetActive(true);
				_viewer.SendMessage( "SetRandomBoxBasic", _randomBoxBasic );
			}
			break;
		case ElementType.ET_RESOURCES:
			{
				ResourcesBasic _resourcesBasic = ResourcesData.GetResourcesBasicByCode(_basic._code );
				if( _resourcesBasic == null )
				{
					GameUtil.Log("_resourcesBasic null :" + _basic._code );
					return;
				}
				_flashText = LocalTextData.GetLocalText(1587);
				_flashText	= _flashText.Replace("@", _resourcesBasic._nameNoneBB);
				_flashText	= _flashText.Replace("#", _basic._count.ToString());
				
				_viewer = GetViewer((int)ElementType.ET_RESOURCES);
				_viewer.SetActive(true);
				_viewer.SendMessage( "SetResourcesBasic", _resourcesBasic );
				_viewer.SendMessage( "SetItemCount", _basic._count );
			}
			break;
		case ElementType.ET_CHAR:
			{
				CharBasic _charBasic = CharInfoData.GetCharBasicByCode(_basic._code);
				if( _charBasic == null )
				{
					GameUtil.Log("_charBasic null :" + _basic._code );
					return;
				}
				_flashText = LocalTextData.GetLocalText(1587);
				_flashText	= _flashText.Replace("@", _charBasic._name);
				_flashText	= _flashText.Replace("#", _basic._count.ToString());
				_viewer = GetViewer((int)ElementType.ET_CHAR);
				_viewer.SetActive(true);
				_viewer.SendMessage("SetViewerType", GameUtil.ParseInt( (int)CharViewerType.CVT_JUST_DISPLAY_CHAR ));
				_viewer.SendMessage( "SetOtherCharBasic", _charBasic );
			}
			break;
		case ElementType.ET_EQUIP:
			{
				EquipmentBasic _equipmentBasic = EquipmentInfoData.GetEquipmentByCode( _basic._code );
				if( _equipmentBasic == null )
				{
					GameUtil.Log("_equipmentBasic null :" + _basic._code );
					return;
				}
				_flashText = LocalTextData.GetLocalText(1587);
				_flashText	= _flashText.Replace("@", _equipmentBasic._mainBasic._name);
				_flashText	= _flashText.Replace("#", _basic._count.ToString());
				_viewer = GetViewer((int)ElementType.ET_EQUIP);
				_viewer.SetActive(true);
				_viewer.SendMessage( "SetEquipmentBasic", _equipmentBasic );
			}
			break;

		case ElementType.ET_COSTUME:
			{
				// The costume and soul item cases set no flash text, so an empty string is sent to
				// the card.
				CostumeBasic _costumeBasic = CostumeData.GetCostumeBasicByCostumeCode( _basic._code );
				if( _costumeBasic == null )
				{
					GameUtil.Log("_costumeBasic null : " + _basic._code );
					return;
				}
				
				_viewer = GetViewer((int)ElementType.ET_COSTUME);
				_viewer.SetActive(true);
				_viewer.SendMessage("SetCharaterImage", _costumeBasic );				
			}
			break;

		case ElementType.ET_SOUL_ITEM:
			{
				SoulItemExtendsData _soulItem = new SoulItemExtendsData( _basic._code );
				if( _soulItem.GetBasic() == null )
				{
					GameUtil.Log("_soulItem null" +_basic._code);
					return;
				}

				var _icon = GetViewer((int)ElementType.ET_SOUL_ITEM);
				if( _icon != null )
				{
					_icon.SetActive(true);
					_icon.SendMessage("SetSoulItemExtendData", _soulItem );
				}

				break;
			}

		// The currency-like types share the viewer at index ET_CURRENCY. ET_EXP and any other type
		// not listed show no viewer and send empty text.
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
			_flashText = LocalTextData.GetLocalText(1587);
			_flashText	= _flashText.Replace("@", LocalTextData.GetCurrencyNameNoneBB((int)_basic._type));
			_flashText	= _flashText.Replace("#", _basic._count.ToString());
			_viewer = GetViewer((int)ElementType.ET_CURRENCY);
			_viewer.SetActive(true);
			_viewer.SendMessage( "SetCurrencyData", new CurrencyIconData((int)_basic._type, _basic._count) );
			break;
		}
		
		// The flashing object is switched off at the start and on again only when a case completes
		// without returning early.
		_objectDummyFlashing.SetActive(true);
		_objectCardParent.SendMessage( "SetText", _flashText );
	}
}
