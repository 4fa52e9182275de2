/*
 * Draws one row of the growth screen for a single grow request: the equipment being grown, the
 * equipment it becomes, and up to ten stuff slots laid out five per line. SetItemList and
 * SetGrowInventory give it the owning list and the inventory object. SetData then binds an
 * EquipGrowRequestData and fills the icons, and SelectItem later marks whether this row is the
 * current target. Actions on the row go out through SendMessage: selection goes to the owning
 * list, and stuff removal and auto selection go to the inventory. Both the row and the inventory
 * edit the shared request data that the owning list also reads.
 */
using UnityEngine;

public class EquipGrowthupTargetGridItem : MonoBehaviour
{
	/// <summary>
	/// _objectGradeIcon and _transformTargetEquipIcon are indexed 0 for the current equipment and 1
	/// for the result, matching _objectTargetEquipIcon.
	/// </summary>
	public GameObject			    _objectSelectIcon;
	public GameObject[]			    _objectGradeIcon;
	public Transform[]			    _transformTargetEquipIcon;
	public GameObject[]			    _objectStuffIconArray;			

	public Vector3			        _iconScale = Vector3.one;
	public Vector3			        _stuffIconStartPos = Vector3.zero;
	public float			        _stuffIconDistanceX = 50.0f;
	public float			        _stuffIconDistanceY = 50.0f;	
	public float			        _colorFadeSec = 1.0f;
	public float			        _colorFadeAlpha = 0.3f;

    private GameObject			    _objectItemList;
    private GameObject			    _objectInventory;

    /// <summary>
    /// Stuff slots per request and slots per line; with 5 per line, the 10 slots form two lines.
    /// </summary>
    private int			            _maxStuffCount = 10;
    private int                     _lineStuffCount = 5;

	/// <summary>
	/// Runtime icons: index 0 shows the equipment being grown, index 1 the result.
	/// </summary>
	private GameObject[]		    _objectTargetEquipIcon = new GameObject[2];

    private EquipmentBasic		    _targetEquipBasic = null;
    private EquipInvenBasic		    _targetEquipInvenBasic = null;

	private EquipGrowRequestData    _growData = null;
	private ColorFadeData		    _colorFadeData = null;

    void Awake()
	{
		// Fade between the faded alpha and white, used by the pulsing select icon.
		_colorFadeData = new ColorFadeData(new Color(1,1,1,_colorFadeAlpha), _colorFadeSec, Color.white, _colorFadeSec);

		for( int i = 0; i < 2; ++i )
		{
			// Each icon is parented to its anchor, has its collider turned off so it takes no
			// clicks, and stays hidden until SetTargetEquip fills it.
			_objectTargetEquipIcon[i] = (GameObject)Instantiate( Resources.Load("Prefabs/Icon/EquipIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity );
			Transform	transformTargetEquipIcon = _objectTargetEquipIcon[i].transform;
			transformTargetEquipIcon.parent = _transformTargetEquipIcon[i];
			transformTargetEquipIcon.localScale = _iconScale;
			transformTargetEquipIcon.localPosition = Vector3.zero;

			_objectTargetEquipIcon[i].SendMessage("OnColliderEnabled", false);
			_objectTargetEquipIcon[i].SetActive( false );
		}
		InitStuffEquipPos();
	}
	/// <summary>
	/// Clears the unique index of each visible stuff slot when the row is disabled, so a recycled
	/// row shows no old stuff; slots past the array length are skipped.
	/// </summary>
	void OnDisable()
	{
		for( int i = 0; i < _maxStuffCount; ++i )
		{
			if( i >= _objectStuffIconArray.Length )													continue;
			if( _objectStuffIconArray[i].activeInHierarchy == false )								continue;

			_objectStuffIconArray[i].SendMessage( "SetInvenIndex", GameUtil.ParseUInt(0) );
		}
	}

    /// <summary>
    /// Selects this row first so it becomes the current target in the owning list.
    /// </summary>
    public void OnClickAutoSelect()
	{
		if( _objectSelectIcon.activeInHierarchy == false )
			OnSelectItem();

		// A target already at max growth only shows a timed message.
		if( _growData.IsTargetMaxGrowthup() )
        {
			if( FindObjectManager.instance )
			{
                FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(6784),
                    null, MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
            }
            return;
		}
		
		// AutoSelectMode is true only while the inventory handles OnStuffAutoSelect; SendMessage
		// runs the handler before it returns, so the flag is cleared right afterwards.
		int		requireStuffCount = _growData.GetRequireGrowthupAutoSelectCount();
		if( requireStuffCount > 0 )
		{
			_growData.AutoSelectMode = true;
			_objectInventory.SendMessage( "OnStuffAutoSelect", requireStuffCount );
		}
		_growData.AutoSelectMode = false;
	}

	public void OnClickTargetEquipInfo()
	{
		if (_targetEquipInvenBasic == null)
            return;

        if (FindObjectManager.instance)
        {
            // Opens the card viewer for the current equipment; nothing happens until SetData has
            // bound a target.
            FindObjectManager.instance.SetViewer(new ViewerCardInfo(2, _targetEquipInvenBasic.GetCode(), 0, 0, 0, null, null, "OnCompleteClose"));
		}
	}

	public void OnClickResultEquipInfo()
    {
        if (_targetEquipInvenBasic == null)
		    return;
		
		// Shows the result equipment from the request's parsing data; skipped when there is none.
		if (_growData.GetParsingBasic() != null)
        {
            if (FindObjectManager.instance)
            {
                FindObjectManager.instance.SetViewer(new ViewerCardInfo(33, _growData.GetParsingBasic()._parsingCode, 0,0,0, null, null, "OnCompleteClose"));
            }
		}
	}

	/// <summary>
	/// Asks the owning list to make this row's equipment the current target; skipped while that
	/// list is inactive.
	/// </summary>
	public void OnSelectItem()
    {
        if (_objectItemList != null && _objectItemList.activeInHierarchy)
		    _objectItemList.SendMessage("OnSelectItem", _targetEquipInvenBasic.GetIndex());
	}

	/// <summary>
	/// Called for each bound row with the current target; only the row whose equipment matches
	/// shows the pulsing select icon and focuses its next free stuff slot.
	/// </summary>
	void SelectItem(uint _invenIndex)
	{
		if( _targetEquipInvenBasic == null )	
			return;

		bool		isActiveSelectIcon = (_invenIndex == _targetEquipInvenBasic.GetIndex());
		if( isActiveSelectIcon )
			SetSelectIcon( true );
		else
			UnSelectItem();

		SetFocus( isActiveSelectIcon );
	}

	void SetSelectIcon( bool _isSet )
	{
		_objectSelectIcon.SetActive( _isSet );
		if( _isSet )
			_objectSelectIcon.SendMessage( "StartFadeAlpha", _colorFadeData );
	}

	/// <summary>
	/// Clears focus on each visible stuff slot, then focuses the first empty slot of the selected
	/// row, which is at index _stuffList.Count: with 3 stuff picked, slot 3 is focused. Once all 10
	/// slots are filled, nothing is focused.
	/// </summary>
	void SetFocus(bool _isSelect)
	{
		for( int i = 0, count = _objectStuffIconArray.Length; i < count; ++i )
		{
			if( i >= _objectStuffIconArray.Length )								continue;
			if( _objectStuffIconArray[i].activeInHierarchy == false )			continue;

			_objectStuffIconArray[i].SendMessage("SetFocus", false);
		}
		if( _isSelect && _maxStuffCount > _growData._stuffList.Count )
			_objectStuffIconArray[_growData._stuffList.Count].SendMessage("SetFocus", true);
	}

	/// <summary>
	/// Binds the request; if it has no equipment, the icons from an earlier binding are left as
	/// they are and the method stops.
	/// </summary>
	void SetData( EquipGrowRequestData _data )
	{
		_growData = _data;
		_targetEquipInvenBasic = _growData.EquipInfo;
        if( _targetEquipInvenBasic == null )
		{
			GameUtil.Log("EquipGrowthupTargetGridItem EquipInvenBasic is null InvenIndex : " + _data.TargetIndex );
			return;
		}

		// Order matters: SetStuffEquip reads _growData, and the select icon stays off until
		// SelectItem decides.
		SetTargetEquip();
		SetStuffEquip();
		SetSelectIcon(false);
    }
	void SetTargetEquip()
	{
		// If the basic data is missing, the target is dropped, so later clicks on this row do
		// nothing.
		_targetEquipBasic = _targetEquipInvenBasic.GetBasic();
		if( _targetEquipBasic == null )
		{
			_targetEquipBasic = null;
			_targetEquipInvenBasic = null;
			GameUtil.Log( "EquipGrwothupTargetGridItem EquipBasic is null" );
			return;
		}

		int 	index = 0;
		_objectTargetEquipIcon[index].SetActive(true);
		_objectTargetEquipIcon[index].SendMessage( "SetEquipmentBasic", _targetEquipBasic );
		_objectTargetEquipIcon[index].SendMessage( "DisableEquipmentGrade" );
		_objectGradeIcon[index].SetActive( true );
		_objectGradeIcon[index].SendMessage( "SetIconGrade", _targetEquipBasic._mainBasic._basicGrade );

		index = 1;

		if (_growData.GetParsingBasic() == null)
        {
            GameUtil.Log("_growData.GetParsingBasic() null" + _growData.EquipInfo.GetBasic()._mainBasic._runeGrowthupCode.ToString());
            return;
        }

        // The result equipment is looked up by the parsing data's _code1 times 1000, so 12 gives
        // code 12000; if nothing is found, the result icon is not updated.
        EquipmentBasic resultEquip = EquipmentInfoData.GetEquipmentByCode(_growData.GetParsingBasic()._code1 * 1000);

		if( resultEquip == null )
			return;

		_objectTargetEquipIcon[index].SetActive(true);
		_objectTargetEquipIcon[index].SendMessage( "SetEquipmentBasic", resultEquip );
		_objectTargetEquipIcon[index].SendMessage( "DisableEquipmentGrade" );
		_objectGradeIcon[index].SetActive( true );
		_objectGradeIcon[index].SendMessage( "SetIconGrade", resultEquip._mainBasic._basicGrade );
	}
	void InitStuffEquipPos()
	{
		float				xPos = 0.0f;
		float				yPos = 0.0f;
		for( int i = 0, count = _objectStuffIconArray.Length; i < count; ++i )
		{
			xPos = _stuffIconStartPos.x + (i%_lineStuffCount)*_stuffIconDistanceX;
			yPos = _stuffIconStartPos.y + (i/_lineStuffCount)*_stuffIconDistanceY;

			_objectStuffIconArray[i].transform.localPosition = new Vector3( xPos, yPos, 0 );
		}
	}		

	/// <summary>
	/// Slot i shows the i-th stuff unique index, or 0 for an empty slot, and each slot reports back
	/// to this row.
	/// </summary>
	void SetStuffEquip()
	{
		for( int i = 0, count = _objectStuffIconArray.Length; i < count; ++i )
		{
			uint		invenIndex = (uint)( (i < _growData._stuffList.Count) ? _growData._stuffList[i] : 0);
			_objectStuffIconArray[i].SendMessage( "SetInvenIndex", invenIndex );
            _objectStuffIconArray[i].SendMessage("SetEventTrigger", gameObject);
        }
		// Focuses the next free slot; SelectItem clears it again when this row is not the current
		// target.
		SetFocus(true);
	}

	void UnSelectItem()
	{
		SetSelectIcon( false );
	}

    /// <summary>
    /// Removes one stuff item from this request. The row is selected first. If the item is in the
    /// stuff list, the inventory unselects it and refreshes this target's grid. The request data
    /// then drops it, the slots are redrawn, and _objectItemList is asked to update its currency
    /// button.
    /// </summary>
    void OnUnSelectStuff(uint _uniqueIndex)
    {
		if( _objectSelectIcon.activeInHierarchy == false )
			OnSelectItem();

        for (int i = 0; i < _growData._stuffList.Count; ++i)
		{
            if (_growData._stuffList[i] == _uniqueIndex)
			{
                _objectInventory.SendMessage("OnUnSelect", _growData._stuffList[i]);
				_objectInventory.SendMessage("UpdateGrowthupGridItem", _targetEquipInvenBasic.GetIndex());
				break;
			}
        }
        
		_growData.RemoveGrowthupStuff( _uniqueIndex );
		SetStuffEquip();
		_objectItemList.SendMessage( "SetCurrencyButton" );
	}

	void SetGrowInventory( GameObject _objectInventory )
	{
		this._objectInventory =	_objectInventory;
	}

	void SetItemList( GameObject _objectItemList )
	{
		this._objectItemList = _objectItemList;
	}

    /// <summary>
    /// Sent to each active row by the auto-select coroutine; only the row bound to that target
    /// selects itself and runs auto select.
    /// </summary>
    void SetAllAutoSelect(uint _curSelectInvenIndex)
    {
        if (_targetEquipInvenBasic == null)
            return;

        if (_curSelectInvenIndex != _targetEquipInvenBasic.GetIndex())
            return;

        OnSelectItem();
        OnClickAutoSelect();
    }

}
