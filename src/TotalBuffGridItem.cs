/*
 * Fills one row of the buff list from a TotalBuffGridData entry: title and info labels, an icon
 * and, for timed buffs, a countdown label rewritten once a second. SetTotalBuffItemBasic stops any
 * running countdown and hides the icons, then lets CreateIcon prepare the prefab icon the entry
 * needs. It then branches on the entry's type to read item, balance, event or mission data. Icon
 * prefabs are instantiated on first need into a slot array indexed by ElementType and kept for
 * later refills. Disabling the row stops its countdown.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class TotalBuffGridItem : MonoBehaviour 
{
	#region [Property]
	public GameObject										_objectSpriteIcon			= null;
	public UILabel											_labelTitle					= null;
	public UILabel											_labelInfo					= null;
	public UILabel											_labelRemainSec				= null;
	public GameObject										_objectRemainSec			= null;
	#endregion
	
	#region [Variable]
	private TotalBuffGridData								_totalBuffBasic				= null;
	
	/// <summary>
	/// Indices 1 and 2 are read for the two-star and three-star rows, so an array set in the
	/// inspector needs at least three entries.
	/// </summary>
	public string[] 										_stringStarIconPath			= new string[3];

	public Vector3 											_iconPos					= new Vector3(-218.0f, 0.0f, 0.0f);
	/// <summary>
	/// The slot count matches the 21 names below; an ElementType value is used directly as the
	/// index into both arrays.
	/// </summary>
	private GameObject[]									_objectIcon					= new GameObject[21];
	/// <summary>
	/// A slot with an empty name has no icon prefab; CreateIconElementType loads only the slots
	/// named in its switch.
	/// </summary>
	private string[]										_stringIconName				= new string[]{string.Empty,
		"CharIcon",
		"EquipIcon",
		string.Empty,
		string.Empty,
		string.Empty, 
		"ItemIcon",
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
		string.Empty};

	#endregion
	
	#region [Protected Method]
	private void OnDisable()
	{
		StopAllCoroutines();
	}
	#endregion
	
	#region [Public Method]
	private void SetTotalBuffItemBasic(TotalBuffGridData _basic)
	{
		// Stopping first keeps a countdown from the previous entry from writing into this row
		// after the grid refills it.
		StopAllCoroutines();
		
		_totalBuffBasic						= _basic;
		
		_objectSpriteIcon.SetActive(false);
		_objectRemainSec.SetActive(false);
		
		// CreateIcon has to run before the item branch below, which reads the resources slot that
		// CreateIcon fills.
		CreateIcon();
		TotalBuffItemType _eType							= (TotalBuffItemType) _totalBuffBasic.GetBuffType();

		if(_eType == TotalBuffItemType.TBIT_USE_ITEM_EXP_BUFF)
		{
			UseItemInvenBasic _buffItem										= UseItemInvenManager.GetUseItemInvenBasicByCode(_totalBuffBasic.GetMagicValue());
			ResourcesBasic _resourcesBasic									= ResourcesData.GetResourcesBasicByCode(_buffItem.GetCode());
			
			_labelTitle.text												= _resourcesBasic._nameNoneBB;
			// In the help text each '$' becomes a space and each '^' a line break.
			_labelInfo.text													= _resourcesBasic._help.Replace("$", " ").Replace("^","\n");

			_objectRemainSec.SetActive(true);
			_objectIcon[(int)(ElementType.ET_RESOURCES)].SetActive(true);
			_objectIcon[(int)(ElementType.ET_RESOURCES)].SendMessage("SetResourcesInvenBasic", _resourcesBasic);
			
			StartCoroutine("RemainSec", _buffItem.GetUseItemRemainSec());
		}
		else if(_eType == TotalBuffItemType.TBIT_STAR_CLEAR_BONUS_EXP)
		{
			var _receiveMessage												= LocalTextData.GetLocalText(1409);

			// Only three-star and two-star counts fill the row. Any other count leaves the icons
			// hidden and the labels with their previous text.
			if(_totalBuffBasic.GetMagicValue() == (int)(eMISSION_STAR.MS_3STAR))
			{
				_objectSpriteIcon.SetActive(true);
				_objectSpriteIcon.SendMessage("ChangeSpriteByPath", _stringStarIconPath[2]);
				
				_labelTitle.text                                            = LocalTextData.GetLocalText(1230);
				// Only the fractional part of the bonus is shown. A bonus of 1.25 gives 0.25,
				// times 100, printed without decimals as +25%.
				_labelInfo.text                                             = string.Format("{0} +{1}%", _receiveMessage, (CharBalanceData.GetBalanceBasicList()._exp3StarBonus % 1 * 100).ToString("0"));
			}
			else if(_totalBuffBasic.GetMagicValue() == (int)(eMISSION_STAR.MS_2STAR))
			{
				_objectSpriteIcon.SetActive(true);
				_objectSpriteIcon.SendMessage("ChangeSpriteByPath", _stringStarIconPath[1]);

				_labelTitle.text                                            = LocalTextData.GetLocalText(1231);
				_labelInfo.text                                             = string.Format("{0} +{1}%", _receiveMessage, (CharBalanceData.GetBalanceBasicList()._exp2StarBonus % 1 * 100).ToString("0"));
			}
		}
		else if(_eType == TotalBuffItemType.TBIT_EVENT_EXP_BUFF)
		{
			EventDataBasic _eventBasic									= EventData.GetEventDataBasicByCode(_totalBuffBasic.GetMagicValue());

			// An unknown event code leaves the icons hidden and the labels as they were.
			if(_eventBasic != null)
			{
				_labelTitle.text											= _eventBasic._name;
				_labelInfo.text												= _eventBasic._info;
				
				_objectRemainSec.SetActive(true);
				_objectSpriteIcon.SetActive(true);
				_objectSpriteIcon.SendMessage("ChangeSpriteByPath", _eventBasic._iconPath);
				
				StartCoroutine("RemainSec", EventDateManager.GetEventRemainSecByTypeAndCode((int)(eEVENT_TYPE.ET_BUFF_STATUS), (uint)_totalBuffBasic.GetMagicValue()));
			}
		}
		else if(_eType == TotalBuffItemType.TBIT_WEEK_BOOST_EXP_BUFF)
		{
			var _mapDataBasic											= MissionData.GetMissionDataBasicByCode(_totalBuffBasic.GetMagicValue());

			if(_mapDataBasic != null)
			{
				_labelTitle.text										= _mapDataBasic._name;
				_labelInfo.text											= _mapDataBasic._startDescription;
				
				_objectRemainSec.SetActive(true);
				_objectSpriteIcon.SetActive(true);
				_objectSpriteIcon.SendMessage("ChangeSpriteByPath", _mapDataBasic._iconFileName);
				
				// Week-boost rows count down to the end of the current day.
				StartCoroutine("RemainSec", GlobalDateManager.GetTodayRemainSeconds());
			}
		}
	}

	/// <summary>
	/// Writes the label in days when GameUtil reports one or more days. Otherwise it writes hours
	/// and minutes, or a single text when both are zero.
	/// </summary>
	private IEnumerator RemainSec(int _sec)
	{
		var _t																= LocalTextData.GetLocalText(118);
		StringBuilder _sb													= new StringBuilder();

		while(true)
		{
			// The label is rebuilt only while seconds remain; at zero the previous text stays
			// until the decrement below ends the loop.
			if(_sec > 0)
			{
				//String
				_sb.Length												= 0;
				_sb.Append(_t).Append(" : ");

				//Day
				var _remainDay											= GameUtil.GetRemainDay(_sec);
				
				if(_remainDay > 0)
					_sb.Append(_remainDay.ToString()).Append(LocalTextData.GetLocalText(11));
				else
				{
					//Hour
					var _remainHour										= GameUtil.GetRemainHour(_sec);
					var _remainMin										= GameUtil.GetRemainMin(_sec);
					
					// Hour == 0 : 1분이하, 1분, 몇분
					if(_remainHour == 0)
					{
						if(_remainMin == 0)
							_sb.Append(LocalTextData.GetLocalText(1418));
						else
							_sb.Append(_remainMin.ToString()).Append(LocalTextData.GetLocalText(9));
					}
					else
					{
						// 1시간, 몇시간, 1분<Min>, 몇분
						_sb.Append(_remainHour.ToString()).Append(LocalTextData.GetLocalText(10)).Append(" ");
						//min
						_sb.Append(_remainMin.ToString()).Append(LocalTextData.GetLocalText(9));
					}
				}

				_labelRemainSec.text									= _sb.ToString();
			}
			
			--_sec;
			
			// Starting at 0, the first decrement gives -1 and the end text appears at once.
			// Starting at 2, the label is written for 2 and then 1, and the end text appears about
			// two seconds later.
			if(_sec < 0)
			{										
				_labelRemainSec.text									= LocalTextData.GetLocalText(1613);
				
				yield break;
			}
			
			// WaitForSeconds follows Time.timeScale, so this countdown slows or stops with it.
			yield return new WaitForSeconds(1.0f);
		}

	}

	private void CreateIcon()
	{
		// Every existing slot is hidden first, so a row refilled with a different buff type shows
		// no stale icon.
		for(int i = 0, _max = 21; i < _max; ++i)
		{			
			if(_objectIcon[i] == null)
				continue;
			
			_objectIcon[i].SetActive(false);
		}
		
		//해당 genre의 icon을 생성한다.
		TotalBuffItemType _eType											= (TotalBuffItemType) _totalBuffBasic.GetBuffType();
		
		// Only item buffs use a prefab icon; the other three types use the sprite object instead.
		switch(_eType)
		{
		case TotalBuffItemType.TBIT_USE_ITEM_EXP_BUFF:								CreateIconElementType(ElementType.ET_RESOURCES);		break;
		case TotalBuffItemType.TBIT_STAR_CLEAR_BONUS_EXP:
		case TotalBuffItemType.TBIT_EVENT_EXP_BUFF:
		case TotalBuffItemType.TBIT_WEEK_BOOST_EXP_BUFF:															break;
		}
	}
	
	/// <summary>
	/// Each case creates its prefab once and parks it inactive at _iconPos with scale 0.9; a filled
	/// slot is left as is. Several types share a slot: ET_COSTUME uses the ET_CHAR slot and
	/// ET_RANDOM_BOX the ET_RESOURCES slot.
	/// </summary>
	private void CreateIconElementType(ElementType _type)
	{
		switch(_type)
		{
		case ElementType.ET_CHAR:
		case ElementType.ET_COSTUME:
			{
				if(_objectIcon[(int)(ElementType.ET_CHAR)] == null)
				{
					_objectIcon[(int)(ElementType.ET_CHAR)]	= (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Icon/" + _stringIconName[(int)(ElementType.ET_CHAR)], typeof(GameObject)), Vector3.zero, Quaternion.identity);
					_objectIcon[(int)(ElementType.ET_CHAR)].transform.parent  = transform;
					_objectIcon[(int)(ElementType.ET_CHAR)].transform.localPosition = _iconPos;
					_objectIcon[(int)(ElementType.ET_CHAR)].transform.localScale = new Vector3(0.9f, 0.9f, 1f);
					_objectIcon[(int)(ElementType.ET_CHAR)].SetActive(false);
				}
			}
			break;
			
		case ElementType.ET_EQUIP:
			{
				if(_objectIcon[(int)(ElementType.ET_EQUIP)] == null)
				{
					_objectIcon[(int)(ElementType.ET_EQUIP)]	= (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Icon/" + _stringIconName[(int)(ElementType.ET_EQUIP)], typeof(GameObject)), Vector3.zero, Quaternion.identity);
					_objectIcon[(int)(ElementType.ET_EQUIP)].transform.parent  = transform;
					_objectIcon[(int)(ElementType.ET_EQUIP)].transform.localPosition = _iconPos;
					_objectIcon[(int)(ElementType.ET_EQUIP)].transform.localScale = new Vector3(0.9f, 0.9f, 1f);
					_objectIcon[(int)(ElementType.ET_EQUIP)].SetActive(false);
				}
			}
			break;

		case ElementType.ET_RANDOM_BOX:
		case ElementType.ET_RESOURCES:
			{
				if(_objectIcon[(int)(ElementType.ET_RESOURCES)] == null)
				{
					_objectIcon[(int)(ElementType.ET_RESOURCES)]	= (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Icon/" + _stringIconName[(int)(ElementType.ET_RESOURCES)], typeof(GameObject)), Vector3.zero, Quaternion.identity);
					_objectIcon[(int)(ElementType.ET_RESOURCES)].transform.parent  = transform;
					_objectIcon[(int)(ElementType.ET_RESOURCES)].transform.localPosition = _iconPos;
					_objectIcon[(int)(ElementType.ET_RESOURCES)].transform.localScale = new Vector3(0.9f, 0.9f, 1f);
					_objectIcon[(int)(ElementType.ET_RESOURCES)].SetActive(false);
				}
			}
			break;

		case ElementType.ET_SOUL_ITEM:
		{
			if(_objectIcon[(int)(ElementType.ET_SOUL_ITEM)] == null)
			{
				_objectIcon[(int)(ElementType.ET_SOUL_ITEM)]	= (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Icon/" + _stringIconName[(int)(ElementType.ET_SOUL_ITEM)], typeof(GameObject)), Vector3.zero, Quaternion.identity);
				_objectIcon[(int)(ElementType.ET_SOUL_ITEM)].transform.parent  = transform;
				_objectIcon[(int)(ElementType.ET_SOUL_ITEM)].transform.localPosition = _iconPos;
				_objectIcon[(int)(ElementType.ET_SOUL_ITEM)].transform.localScale = new Vector3(0.9f, 0.9f, 1f);
				_objectIcon[(int)(ElementType.ET_SOUL_ITEM)].SetActive(false);
			}
		}
		break;
			
		case ElementType.ET_GOLD:
		case ElementType.ET_JEWELRY:
		case ElementType.ET_ESCORTSTONE:
		case ElementType.ET_ENERGY:
		case ElementType.ET_MOVEMENT:
		case ElementType.ET_MEDAL:
		case ElementType.ET_HONORPOINT:
		case ElementType.ET_DUELSWORD:
		case ElementType.ET_ARENASWORD:
		case ElementType.ET_NEWSTAR_DUELSWORD:
		case ElementType.ET_MONSTER_HORN:
			{
				if(_objectIcon[(int)(ElementType.ET_GOLD)] == null)
				{
					_objectIcon[(int)(ElementType.ET_GOLD)]	= (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Icon/" + _stringIconName[(int)(ElementType.ET_GOLD)], typeof(GameObject)), Vector3.zero, Quaternion.identity);
					_objectIcon[(int)(ElementType.ET_GOLD)].transform.parent  = transform;
					_objectIcon[(int)(ElementType.ET_GOLD)].transform.localPosition = _iconPos;
					_objectIcon[(int)(ElementType.ET_GOLD)].transform.localScale = new Vector3(0.9f, 0.9f, 1f);
					_objectIcon[(int)(ElementType.ET_GOLD)].SetActive(false);
				}
			}
			break;
		}
	}
	#endregion
}
