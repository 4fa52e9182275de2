/*
 * Shows the characters obtained from a scout or synthesis in a fixed set of result slots.
 * ScoutResultWindow takes a ScoutResultWindowData and sets the title from its type. It gives each
 * slot one RandomGoodsBasic or an empty state. Each ScoutResultItem looks up the character, drives
 * its icon and name through messages, and adds an effect for group codes 4, 5 and 99. Tapping a
 * filled slot sends ShowCharViewer back to the window, which builds BattleCharData and opens the
 * character view. SetScoutMileage must follow SetAllReciveResult, which hides the mileage panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScoutResultItem : MonoBehaviour
{
	public string _fourStarFocursPrefab = "Prefabs/Effect/ScoutFourStarFocurs_eff";
	public string _fiveStarFocursPrefab = "Prefabs/Effect/ScoutFiveStarFocurs_eff";
	public string _lengendFocursPrefab = "Prefabs/Effect/ScoutLegendFocurs_eff";

	public GameObject _objectCharName;
	public Vector3 _charIconPos;
	public Vector3 _charIconScale;

	public Color[] _colorNormalChar;
	public Color[] _colorAwakeChar;
	public Color[] _colorAwakenCompletChar;

	GameObject _objectCharIcon;
	CharBasic _charBasic;
	GameObject _objectEventTrigger;

	/// <summary>
	/// Each effect object is created on first use and then kept, one per kind.
	/// </summary>
	GameObject _objectFocursFourStar = null;
	GameObject _objectFocursFiveStar = null;
	GameObject _objectFocursLegend = null;
	RandomGoodsBasic _goodsBasic;

	const int _scoutFocursNomalCode = 5;
	const int _scoutFocursLegendCode = 99;

	Transform _transform;

	void Awake()
	{
		_transform = transform;
		// The icon is created once, hidden, and reused for every result this slot shows.
		_objectCharIcon = Instantiate(Resources.Load("Prefabs/Icon/CharSimpleIcon", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
		Transform _parent = _objectCharIcon.transform;
		_parent.parent = _transform;
		_parent.localScale = _charIconScale;
		_parent.localPosition = _charIconPos;
		_objectCharIcon.SetActive(false);

	}

	void SetFocursIcon(int _groupCode)
	{		
		// 보이지 않으니 제거 상태
		if(_objectFocursFourStar != null){
			_objectFocursFourStar.SetActive(false);
		}
		if(_objectFocursFiveStar != null){
			_objectFocursFiveStar.SetActive(false);
		}
		if(_objectFocursLegend != null){
			_objectFocursLegend.SetActive(false);
		}

		// All effects are hidden first. So codes below 4, and any code other than 4, 5 or 99,
		// leave none showing. SetEmpty passes 0 for this reason.
		if(_groupCode < 4) return;
		switch (_groupCode)
		{
			case 4:
				SetFocursObject(ref _objectFocursFourStar, _fourStarFocursPrefab);
				break;
			case _scoutFocursNomalCode:
				SetFocursObject(ref _objectFocursFiveStar, _fiveStarFocursPrefab);
				break;
			case _scoutFocursLegendCode:
				SetFocursObject(ref _objectFocursLegend, _lengendFocursPrefab);
				break;
		}
	}

	/// <summary>
	/// ref stores the newly created instance back into the field the caller passed.
	/// </summary>
	void SetFocursObject(ref GameObject _objectFocurs, string _prefabPath)
	{
		if(_objectFocurs == null){
			_objectFocurs = Instantiate(Resources.Load(_prefabPath, typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
			// _transform.parent을 넣으면 new HUD 밖으로 나가므로 _transform으로 변경에보는 것을 권장
			Transform _parent = _objectFocurs.transform;
			_parent.parent = _transform;
			_parent.localScale = Vector3.one;
			_parent.localPosition = Vector3.zero;
		}
		_objectFocurs.SetActive(true);
	}

	void OnDisable()
	{
		// Clearing the data makes taps do nothing until a new result arrives.
		_goodsBasic = null;
		_charBasic = null;
	}

	void SetEventTrigger(GameObject _object)
	{
		_objectEventTrigger = _object;
	}

	void SetScoutResult(RandomGoodsBasic _basic)
	{
		_goodsBasic = _basic;
		_charBasic = CharInfoData.GetCharBasicByCode(_goodsBasic._code);
		// For an unknown code, the icon, name and effects stay as they were. Taps are still
		// ignored because _charBasic is null.
		if(_charBasic != null)
		{
			_objectCharIcon.SetActive(true);
			_objectCharIcon.SendMessage("OnColliderEnabled", false);
			_objectCharIcon.SendMessage("DisableLevel");
			_objectCharIcon.SendMessage("SetDisable", false);
			_objectCharIcon.SendMessage("SetStar", _charBasic);
			_objectCharIcon.SendMessage("SetCharPath", _charBasic.GetCharDesignBasic(0)._uiIconImageName);
			_objectCharIcon.SendMessage("SetCharType", _charBasic._type);
			SetCharName();
			SetFocursIcon(_charBasic._groupCode);
		}
	}

	void SetCharName()
	{
		if(_charBasic == null) {
			return;
		}

		Color _charNameColor;
		// Growth type 3 uses the awaken-complete colours, any other positive type the awake
		// colours, and 0 or below the normal colours. A _star of 1 maps to element 0, so each
		// array needs as many entries as the highest star.
		if(_charBasic._growType == 3)
		{
			_charNameColor = _colorAwakenCompletChar[_charBasic._star - 1];
		}
		else if(_charBasic._growType > 0)
		{
			_charNameColor = _colorAwakeChar[_charBasic._star - 1];
		}
		else
		{
			_charNameColor = _colorNormalChar[_charBasic._star - 1];
		}

		_objectCharName.SendMessage("SetTextColor", _charNameColor);
		_objectCharName.SendMessage("SetText", _charBasic._name);
	}

	void SetEmpty()
	{
		string _name = string.Empty;
		// Only _charBasic is cleared here, which is enough to block taps. _goodsBasic stays set.
		_charBasic = null;
		_objectCharIcon.SetActive(false);

		_objectCharName.SendMessage("SetText", _name);
		SetFocursIcon(0);
	}

	public void OnClickResultCharGridItem()
	{
		if(_objectEventTrigger == null)
		{
			return;
		}
			
		if(_charBasic == null)
		{
			return;
		}

		// The viewer only opens while the event trigger object is active.
		if(_objectEventTrigger.activeInHierarchy)
		{
			_objectEventTrigger.SendMessage("ShowCharViewer", _goodsBasic);
		}		
	}
}


/// <summary>
/// Pairs a ScoutResultWindowDataType value, stored as an int, with the goods to show.
/// </summary>
public struct ScoutResultWindowData
{
	public int _windowType;
	public List<RandomGoodsBasic> _list;

	public ScoutResultWindowData(int _type, List<RandomGoodsBasic> _goodslist)
	{
		_windowType = _type;
		_list = _goodslist;
	}
}


public class ScoutResultWindow : MonoBehaviour
{
	public List<GameObject> _objectResultItemList;
	public GameObject _objectCharSimpleWindow;
	public GameObject _objectMileageInfo;
	public UILabel _labelTitle;

	List<RandomGoodsBasic> _goodslist;

	void SetAllReciveResult( ScoutResultWindowData _data )
	{
		_objectMileageInfo.SetActive(false);

		_goodslist = _data._list;
		SetTitle(_data._windowType);
		// Slots beyond the goods count get SetEmpty rather than being hidden. Goods beyond the
		// slot count are not shown.
		for( int index = 0; index < _objectResultItemList.Count; ++index )
		{
			if( index < _goodslist.Count )
			{
				_objectResultItemList[ index ].SetActive( true );
				_objectResultItemList[ index ].SendMessage( "SetEventTrigger", gameObject );
				_objectResultItemList[ index ].SendMessage( "SetScoutResult", _goodslist[ index ] );
			}
			else
			{
				_objectResultItemList[ index ].SendMessage( "SetEmpty" );
			}
		}
	}

	void SetTitle(int _windowType)
	{
		string _titleText = string.Empty;
		
		// Window types other than scout and synthesis leave the title blank.
		switch((ScoutResultWindowDataType)_windowType)
		{
		case ScoutResultWindowDataType.SRWDT_SCOUT:
			_titleText = LocalTextData.GetLocalText(1716);
			break;
		case ScoutResultWindowDataType.SRWDT_SYNTHESIS:
			_titleText = LocalTextData.GetLocalText(2770);
			break;
		}
		_labelTitle.text = _titleText;
	}

	void SetScoutMileage( int _getMileageCount )
	{
		_objectMileageInfo.SetActive(true);
		_objectMileageInfo.SendMessage("SetData", _getMileageCount);
	}

	void ShowCharViewer( RandomGoodsBasic _goods )
	{
		CharBasic _charBasic = CharInfoData.GetCharBasicByCode( _goods._code );
		
		if( _charBasic == null )
		{
			// A missing character is only logged, and no viewer opens.
			GameUtil.Log( "ScoutResultWindow CharBasic is null _code : " + _goods._code );
			return;
		}

		// Builds the viewer's data from the character code and the obtained count, cast to short.
		BattleCharData _charData = new BattleCharData( GameUtil.ConvertSimpleByCharCode( _charBasic._code, (short)_goods._count, 0 ) );

		_objectCharSimpleWindow.SetActive(true);
		_objectCharSimpleWindow.SendMessage( "SetCharacterSimpleData", _charData );
	}
}
