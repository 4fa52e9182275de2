/*
 * Smelting window that resolves one piece of equipment from a ViewerCardInfo and shows its icon,
 * grade, name and options. It then switches between tab contents held in _objectContain. Awake
 * creates the equipment icon hidden. SetEquipmentSmeltingWindow stores the card info, fills the
 * display and forces tab 0. CurrentSelectIndex validates the requested tab, activates only that
 * content and passes the card info to it. Screen-move messages go to the first active content.
 * OnClose hides every content and returns the card info to the equipment or soul item window when
 * that window is active.
 */
using UnityEngine;

///
///  class : EquipmentSmeltingWindow
///
public class EquipmentSmeltingWindow : MonoBehaviour
{
	enum EquipmentSmeltingWindowType
	{
		ESWT_SMELTING = 0,
		ESWT_OPTION_SMELTING,
	};

	/// public
	public GameObject           _obejctTabWindow;
	/// <summary>
	/// Indexed by tab number. CurrentSelectIndex indexes it directly, so the entry at a selected
	/// index must exist and be non-null.
	/// </summary>
	public GameObject[]         _objectContain            = null;
	public GameObject           _objectCharCardWindow     = null;
	public GameObject           _equipmentInventory       = null;
	public GameObject           _objectRuneGradeMainIcon  = null;

	public UILabel              _labelEquipName;
	public Transform            _equipIconTrans;
	public GameObject           _objectOption;

	/// private, protected
	private GameObject         _objectEquipmentContain;
	private GameObject         _objectSoulItemWindow;

	private ViewerCardInfo     _viewerCardInfo    = null;
	private GameObject         _objectEquipIcon    = null;
	  
	/// <summary>
	/// Resolved in SetEquipmentIconInfo and read by CurrentSelectIndex to decide whether tab 1 is
	/// allowed.
	/// </summary>
	private EquipmentBasic     _equipmentBasic = null;

	void Awake ()
	{
		/// 아이콘 생성해주자.
		_objectEquipIcon = Instantiate( Resources.Load("Prefabs/Icon/EquipIcon", typeof(GameObject))as GameObject, Vector3.zero, Quaternion.identity ) as GameObject;
		Transform _transform      = _objectEquipIcon.transform;
		_transform.parent         = _equipIconTrans;
		_transform.localPosition  = new Vector3(  0.0f,  0.0f, 0.0f);
		_transform.localScale     = new Vector3(  1.0f,  1.0f, 1.0f);
		_objectEquipIcon.SetActive(false);
	}

	///////////////////////////////////////////////////////////////////////////
	///
	///  1. SetEquipmentSmeltingWindow 제련창을 초기화한다.
	///      
	void SetEquipmentSmeltingWindow (ViewerCardInfo _infoData)
	{
		_viewerCardInfo = _infoData;		
		SetEquipmentIconInfo();

		// Each setup forces the tab window back to the first tab.
		_obejctTabWindow.SendMessage( "OnFixedSelect", GameUtil.ParseInt(0) );
	}

	///////////////////////////////////////////////////////////////////////////
	///
	///  2. SetEquipmentIconInfo 데이터 받아온 장비 정보 보여주기.
	///      
	void SetEquipmentIconInfo ()
	{	
		// A non-zero other-inventory index takes priority over the character inventory. If both
		// are zero, _equipmentBasic keeps whatever it held before.
		if(_viewerCardInfo.GetOtherInvenIndex() != 0)
		{			
			EquipInvenBasic _equipInvenBasic = EquipInvenManager.GetEquipInvenByIndex(_viewerCardInfo.GetOtherInvenIndex());
			_equipmentBasic = _equipInvenBasic.GetBasic();
		}
		else if(_viewerCardInfo.GetCharInvenIndex() != 0)
		{
			int _equipmentCode = 0;

			CharInvenBasic _charInvenBasic = CharInvenManager.GetCharInvenByIndex(_viewerCardInfo.GetCharInvenIndex());
			// A count of 1 reads slot 1; any other count, for example 2, reads slot 2.
			if(_viewerCardInfo.GetCount() == 1)	_equipmentCode = _charInvenBasic.GetSlot1();
			else                                _equipmentCode = _charInvenBasic.GetSlot2();

			EquipmentBasic _equipBasic = EquipmentInfoData.GetEquipmentByCode(_equipmentCode);
			if (_equipBasic != null) {
				_equipmentBasic = _equipBasic;
			} else {
				// An unknown slot code is only logged, and _equipmentBasic keeps its previous
				// value.
				GameUtil.Log( "SetEquipmentSmeltingWindow Error _charInvenBasic Slot : " + _viewerCardInfo.GetCount() + " GetSlotCode : " + _equipmentCode );
			}
		}		

		// Collider is disabled and the equipment basic is sent before the grade refresh, which
		// works from that basic.
		_objectEquipIcon.SetActive(true);
		_objectEquipIcon.SendMessage("OnColliderEnabled", false);
		_objectEquipIcon.SendMessage("SetEquipmentBasic", _equipmentBasic);
		_objectEquipIcon.SendMessage("SetEquipmentGrade");			

		_objectRuneGradeMainIcon.SendMessage("SetIconGrade", _equipmentBasic._mainBasic._basicGrade);
		_labelEquipName.text = _equipmentBasic._mainBasic._name;

		_objectOption.SendMessage("SetEquipSmeltingOption", _equipmentBasic);
	}

	///////////////////////////////////////////////////////////////////////////
	///
	///  3.1 OnMoveScreenIn 현재 활성화 되어있는 녀석 불러주기.
	///   
	void OnMoveScreenIn ()
	{
		CallFuction("OnMoveScreenIn");
	}

	///////////////////////////////////////////////////////////////////////////
	///
	///  3.2 OnMoveScreenOut 현재 활성화 되어있는 녀석 불러주기.
	///   
	void OnMoveScreenOut ()
	{
		CallFuction("OnMoveScreenOut");
	}

	///////////////////////////////////////////////////////////////////////////
	///
	///  5. OnClose 닫기.
	///      
	public void OnClose ()
	{	
		// Every tab content is hidden before the owning windows are notified.
		for(int i=0, iCount=_objectContain.Length; i < iCount; i++)
		{
			if(_objectContain[i] == null)	continue;
			_objectContain[i].SetActive(false);
		}

		// Found by name once and cached; it is notified only while active in the hierarchy.
		if(_objectEquipmentContain == null)	_objectEquipmentContain = FindObjectManager.instance.GetObject("EquipmentWindow");
		if( _objectEquipmentContain != null &&  _objectEquipmentContain.activeInHierarchy == true) 	_objectEquipmentContain.SendMessage("UpgradeWindowCloseWindowData", _viewerCardInfo);

		if(_objectSoulItemWindow == null) _objectSoulItemWindow = FindObjectManager.instance.GetObject("SoulItemWindow");
		if(_objectSoulItemWindow != null && _objectSoulItemWindow.activeInHierarchy == true) _objectSoulItemWindow.SendMessage("UpgradeWindowCloseWindowData", _viewerCardInfo);

		gameObject.SetActive(false);
	}

	///////////////////////////////////////////////////////////////////////////
	///
	///  5. CallFuction 찾아서 보내주자.
	///     
	void CallFuction (string _fuction)
	{
		GameObject _objectActiveContain = GetActiveContain();
		if( _objectActiveContain == null)   return;
		// GetActiveContain tests only activeSelf, so this also skips contents whose parents are
		// inactive.
		if (_objectActiveContain.activeInHierarchy == false) return;
		_objectActiveContain.SendMessage(_fuction);
	}

	///////////////////////////////////////////////////////////////////////////
	///
	///  6. GetActiveContain 찾아서 보내주자.
	///     
	GameObject GetActiveContain ()
	{
		for(int i=0, iCount=_objectContain.Length; i < iCount; i++)
		{
			if(_objectContain[i] == null)                 continue;
			// The first content in array order whose own active flag is set wins.
			if(_objectContain[i].activeSelf == false)     continue;
			return _objectContain[i];
		}
		return null;
	}

	///////////////////////////////////////////////////////////////////////////
	///
	///  7. CurrentSelectIndex 현재 선택된 인덱스를 검증하고 넘김.
	///     
	void CurrentSelectIndex(int _index)
	{
		// Before equipment is resolved, tab selection is ignored entirely.
		if (_equipmentBasic == null)        return;
		// Tab 1 needs at least one sub option and a non-zero option-smelting code. Otherwise a
		// message box is shown, the tab window is forced back to tab 0, and no content changes.
		if (_index == 1)
		{
			// 강화 불가능.
			if (_equipmentBasic._sub3Type == 0 && _equipmentBasic._sub2Type == 0 && _equipmentBasic._sub1Type == 0)
			{
				if (FindObjectManager.instance)
				{
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(6779), null, MsgBoxType.MSG_SHADOW_OK));
				}
				_obejctTabWindow.SendMessage("OnFixedSelect", GameUtil.ParseInt(0) );
				return;
			}
			// 영혼 불가능.
			else if (_equipmentBasic._mainBasic._optionSmeltingCode == 0)
			{
				// Below the rune parsing star threshold the player sees localized text 6797. At or
				// above it, a message with the equipment code is shown.
				if (_equipmentBasic._mainBasic._star < EquipmentInfoData.GetRuneParsingAbleStar())
				{
					if (FindObjectManager.instance)
					{
						FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(6797), null, MsgBoxType.MSG_BASE));
					}
				}
				else
				{
					if (FindObjectManager.instance)
					{
						FindObjectManager.instance.SetMessageBox(new MessageBoxData("Rune Growthup UnNownCase MainBasic Code : " + _equipmentBasic._mainBasic._code, null, MsgBoxType.MSG_SHADOW_OK));
					}
				}
				_obejctTabWindow.SendMessage("OnFixedSelect", GameUtil.ParseInt(0) );
				return ;
			}
		}

		// Every other content is hidden first, so only the selected one stays active.
		for (int i=0, iCount=_objectContain.Length; i < iCount; i++)
		{
			if(_objectContain[i] == null)     continue;
			if(i != _index)                   _objectContain[i].SetActive(false);
		}

		_objectContain[_index].SetActive(true);	
		// The selected content is initialized with the same card info this window holds.
		_objectContain[_index].SendMessage("SetEquipmentSmeltingWindow", _viewerCardInfo);
	}

    ///////////////////////////////////////////////////////////////////////////
    ///
    ///  9. UpdateEquipmentInfo 장비정보 업데이트.
    ///      
    void UpdateEquipmentInfo()
    {
		// Refreshes the inventory grid when it is visible. Character abilities are refreshed only
		// when the equipment came from a character slot, that is, when the other-inventory index
		// is zero.
		if(_equipmentInventory.activeInHierarchy == true)	_equipmentInventory.SendMessage("UpdateGridItem");
		if(_objectCharCardWindow.activeInHierarchy == true && _viewerCardInfo.GetOtherInvenIndex() == 0) 		_objectCharCardWindow.SendMessage("UpdateCharAbilltyData");
    }
}
