/*
 * Shows one soul item from a purchase result: its icon, the item name, the owning character's icon
 * and name, and a focus effect for group codes 4 and 5. The result window drives it by message,
 * sending SetSoulItemResult with a goods entry or SetEmpty to clear the slot. Awake creates the
 * icon child, hidden, so it exists before either message arrives. The focus effects are created on
 * first use and reused after that. The item data loaded by SetSoulItemResult is kept in
 * _soulItemExtendData, which the click handler reads to open the detail viewer and which OnDisable
 * and SetEmpty reset.
 */
using UnityEngine;

public class SoulItemBuyResultItem : MonoBehaviour 
{
	public GameObject _objectItemName;
	public GameObject _objectCharIcon;
	public GameObject _objectCharName;

	public Vector3 _iconPos;
	public Vector3 _iconScale;
	public Vector3 _iconBackgroundScale;

	private GameObject _objectIcon;
	private GameObject _objectFocursFourStar;
	private GameObject _objectFocursFiveStar;

	public string _fourStarFocursPrefab = "Prefabs/Effect/SoulItemFourFocurs_eff";
	public string _fiveStarFocursPrefab = "Prefabs/Effect/SoulItemFiveFocurs_eff";
	
	/// <summary>
	/// Reused across results rather than replaced, so Clear is how it gets reset.
	/// </summary>
	private SoulItemExtendsData _soulItemExtendData = new SoulItemExtendsData();

	void Awake()
	{
		_objectIcon = Instantiate(Resources.Load("Prefabs/Icon/SoulItemIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
		Transform t = _objectIcon.transform;
		t.parent = transform;
		t.localScale = _iconScale;
		t.localPosition = _iconPos;	
		_objectIcon.SetActive(false);
	}

	/// <summary>
	/// Hides both effects first so a reused slot never keeps an old one, then shows only the effect
	/// for group 4 or 5; codes below the threshold from SoulItemInfoData, or any other value, leave
	/// both hidden.
	/// </summary>
	private void SetFocursIcon(int _groupCode)
	{
		if(_objectFocursFourStar != null)
		{
			_objectFocursFourStar.SetActive(false);
		}
		
		if(_objectFocursFiveStar != null)
		{
			_objectFocursFiveStar.SetActive(false);
		}

		if(_groupCode < SoulItemInfoData.GetDrawingFocursGroupCode())
		{
			return;	
		}

		switch(_groupCode)
		{
			case 4:{
				SetFocursObject(ref _objectFocursFourStar, _fourStarFocursPrefab);
				break;
			}
			case 5:{
				SetFocursObject(ref _objectFocursFiveStar, _fiveStarFocursPrefab);
				break;
			}
		}
	}

	/// <summary>
	/// ref lets the caller's field receive the new instance, so each effect prefab is loaded once
	/// per slot and only reactivated on later calls.
	/// </summary>
	private void SetFocursObject(ref GameObject _objectFocurs, string _prefabPath)
	{
		if(_objectFocurs == null)
		{
			_objectFocurs = Instantiate(Resources.Load(_prefabPath, typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
			Transform t = _objectFocurs.transform;
			t.parent = transform;
			t.localScale = Vector3.one;
			t.localPosition = Vector3.zero;
		}
		_objectFocurs.SetActive(true);
	}

	void OnDisable()
	{
		_soulItemExtendData.Clear();
	}

	void SetSoulItemResult(RandomGoodsBasic _goodsBasic)
	{ 
		// Integer division by 100 turns the goods code into the soul item code, e.g. 123405
		// becomes 1234.
		SoulItemBasic _basic = SoulItemInfoData.GetSoulItemBasicByCode( _goodsBasic._code / 100);

		if(_basic != null)
		{
			_soulItemExtendData.SetExtendsData(_basic, 1);

			// The icon is configured only through messages, so it relies on the child Awake
			// created.
			_objectIcon.SetActive(true);
			_objectIcon.SendMessage("OnColliderEnabled", false);
			_objectIcon.SendMessage("SetSoulItemExtendsData", _soulItemExtendData);
			_objectIcon.SendMessage("SetBackGoundSacle", _iconBackgroundScale);

			_objectItemName.SetActive(true);
			_objectItemName.SendMessage("SetText", _basic._name);
			
			SetFocursIcon(_basic.GetCharGroupCode());

			// The character icon and name are only updated when this lookup succeeds; otherwise
			// they keep their previous state.
			CharBasic _charBasic = CharInfoData.GetCharBasicByUniqueCode(_basic._charUniqueCode);
			if(_charBasic != null)
			{
				_objectCharIcon.SetActive(true);
				_objectCharIcon.SendMessage("ChangeSpriteByPath", _charBasic.GetCharDesignBasic(0)._uiIconImageName);

				_objectCharName.SetActive(true);
				_objectCharName.SendMessage("SetText", _charBasic._name);
			}
		}	
	}

	void SetEmpty()
	{
		_soulItemExtendData.Clear();

		_objectIcon.SetActive(false);
		_objectCharIcon.SetActive(false);	
		_objectItemName.SetActive(false);
		_objectCharName.SetActive(false);

		SetFocursIcon(0);
	}

	public void OnClickResultSoulItemGridItem()
	{
		// A zero full code is treated as an empty slot, so no viewer opens.
		if(_soulItemExtendData.GetFullCode() == 0)
		{
			return;	
		}
		if(FindObjectManager.instance != null)
		{
			FindObjectManager.instance.SetViewer( new ViewerCardInfo((int)ViewerAccessType.VAT_SOULITEM,
                _soulItemExtendData.GetFullCode(), 0, 0, 0, null, null, "OnCompleteClose", false, 0));	
		}
	}
}
