/*
 * Runs a soul item inventory screen. Awake creates a character viewer, a soul item viewer and a
 * slot focus effect under _viewerParent, and every other step drives them, the grid and the sell
 * UI through SendMessage strings. _viewerCardInfo is the shared context: a nonzero character inven
 * index means a character is being browsed, otherwise single soul items are shown. _managementType
 * switches between view mode, with one item in the viewer, and selection mode, where up to ten
 * items gather in _selectIndexList with a running _saleValue. A sale goes from a confirm box to
 * OnMsgOk, then to a server request, then to OnCompleteSoulItemReward, which removes the items
 * locally and resets the selection.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 인벤토리 관리 화면
/// </summary>
public class SoulItemWindow : MonoBehaviour
{
	public GameObject		_objectTitleInvenCount;			// 인벤토리 총 갯수 표시
	public GameObject		_objectInvenGrid;				// 인벤토리 그리드
	public GameObject		_objectAddSlotButton;			// 슬롯확장 버튼
	public Transform		_viewerParent;					// 뷰어 붙는 위치
	public GameObject		_objectSellButton;				// 판매 버튼
	public GameObject		_objectSellUI;					// 판매 화면
	/// <summary>
	/// Hidden by SetSaleType on every mode change and shown again by ChangeButtonEnable only while
	/// the context holds a character.
	/// </summary>
	public GameObject		_objectCharChangeButton;
	public GameObject		_objectInvenSelectPrev;			// 이전 버튼
	public GameObject		_objectInvenSelectNext;			// 다음 버튼
	public UILabel			_labelInvenCount;				// 장비 인벤토리 현황
	/// <summary>
	/// Each entry is told the current sort type and direction by SetSortButtonList.
	/// </summary>
	public GameObject[]		_objectSortButtonList;	

	/// <summary>
	/// Only one of this and _objectSoulItemViewer is active after SetViewer runs.
	/// </summary>
	private GameObject		_objectCharViewer;
	private GameObject		_objectSoulItemViewer;
	private Transform		_transCharViewer;
	/// <summary>
	/// Shown by UpdateCharacterViewer only when the chosen character slot holds an item, at a
	/// position taken from _posFocusEff.
	/// </summary>
	private GameObject		_objectSlotEffect;				// 슬롯 이펙트
	private	Transform		_transSlotEffect;				// 슬롯 이펙트 Tr
	/// <summary>
	/// Set through SetEventTrigger; while non-null, closing the window or selecting a missing item
	/// sends rebuilt battle character data back to this object.
	/// </summary>
	private GameObject		_objectEventTrigger;			// 윈도우를 연 부모창의 객체
	/// <summary>
	/// IMT_NONE is view mode; any other value puts the grid and sell UI into multi-selection, and
	/// only IMT_SELL adds up prices and sends a request.
	/// </summary>
	private InvenManagementType		_managementType;		// 인벤토리 관리타입
	/// <summary>
	/// Cleared in OnDisable and OnClose, so each opening starts from a context passed in or the
	/// default made in WaitInitSoulItemWindow.
	/// </summary>
	private ViewerCardInfo	_viewerCardInfo;
	/// <summary>
	/// Sum of GetSaleValue(level) over the selected items in IMT_SELL; selecting items worth 100
	/// and 250 gives 350, and deselecting the first leaves 250.
	/// </summary>
	private int				_saleValue;						// 판매 가격

	/// <summary>
	/// Indexed by slot state value minus one, so a slot state of 1 uses element 0.
	/// </summary>
	public Vector3[]		_posFocusEff		= new Vector3[3];
	public float			_eventSecFade		= 0.2f;			// 캐릭터 뷰어Fade 시간
	public float			_eventSecMove		= 0.2f;			// 캐릭터 뷰어 올라가는 시간
	/// <summary>
	/// Used as the starting X offset of CharViewerMoveAction, negated for the previous button and
	/// positive for the next button.
	/// </summary>
	public float			_eventMoveDistance	= 10f;			// 뷰어 올라갈 높이

	/// <summary>
	/// In selection mode an eleventh pick is refused with a message box.
	/// </summary>
	private readonly int	_maxSelectCount		= 10;
	/// <summary>
	/// Holds at most the one displayed item in view mode, or the picked items in selection mode;
	/// the same list goes to the grid and to the sell request.
	/// </summary>
	private List<uint>		_selectIndexList	= new List<uint>();// 판매 리스트

	// 초기화 관련 함수.
	#region init function

	// MonoBehaviour에서 상속받은 함수.
	#region MonoBehaviour_function
	private void Awake()
	{
		// 뷰어 생성
		_objectCharViewer		= Instantiate(Resources.Load("Prefabs/ViewerGUI/CharacterViewer", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
		_objectCharViewer.AddComponent<FadeEffectRecursive>();
		_transCharViewer		= _objectCharViewer.transform;
		// Setting parent keeps the world transform, so local position and scale are reset to place
		// the viewer at the parent's origin in the parent's scale.
		_transCharViewer.parent = _viewerParent;
		_transCharViewer.localPosition = Vector3.zero;
		_transCharViewer.localScale	   = Vector3.one;
		// Starts hidden; SetViewer activates whichever viewer the selection needs.
		_objectCharViewer.SetActive(false);

		_objectSoulItemViewer				= Instantiate(Resources.Load("Prefabs/ViewerGUI/SoulItemViewer", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
		_objectSoulItemViewer.transform.parent			= _viewerParent;
		_objectSoulItemViewer.transform.localPosition	= Vector3.zero;
		_objectSoulItemViewer.transform.localScale		= Vector3.one;
		_objectSoulItemViewer.SetActive(false);

		// 슬롯 이펙트
		_objectSlotEffect			= Instantiate(Resources.Load("Prefabs/Effect/EquipFocus_eff", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
		_transSlotEffect			= _objectSlotEffect.transform;
		_transSlotEffect.parent		= _viewerParent;
		_transSlotEffect.localPosition	= Vector3.zero;
		_transSlotEffect.localScale		= Vector3.one;
		_objectSlotEffect.SetActive(false);
	}

	private void OnEnable()
	{
		if(_objectSlotEffect)		_objectSlotEffect.SetActive(false);
		if(_transCharViewer)		_transCharViewer.localScale = Vector3.one;

		// Refreshes the title count, for example "12/50" for 12 items out of a maximum of 50.
		SetTitle();
	}

	private void OnDisable()
	{
		// Dropping the context here means a later OnMoveScreenIn or initialisation works from
		// whatever context is supplied next.
		_viewerCardInfo = null;

		if(_objectSlotEffect)			_objectSlotEffect.SetActive(false);
		if(_objectCharViewer != null)	_objectCharViewer.SetActive(false);
		if(_objectSoulItemViewer != null)_objectSoulItemViewer.SetActive(false);

		_objectInvenGrid.SetActive( false);
	}

	private void OnMoveScreenOut()
	{
	}

	private void OnMoveScreenIn()
	{
		// The grid reloads before the viewer is restored, so a removed item is no longer listed.
		UpdateInven();

		// Restores the character view if the context has one; otherwise it shows the context's
		// soul item, and if that item is no longer in the manager it re-runs full initialisation.
		if(_viewerCardInfo.GetCharInvenIndex() != 0)
		{
			SetViewer(ElementType.ET_CHAR, _viewerCardInfo.GetCharInvenIndex());
		}
		else if(_viewerCardInfo.GetOtherInvenIndex() != 0)
		{
			SoulItemInvenBasic soulItemBasic = SoulItemInvenManager.GetSoulItemInvenByIndex(_viewerCardInfo.GetOtherInvenIndex());

			if(soulItemBasic != null)	SetViewer(ElementType.ET_SOUL_ITEM, _viewerCardInfo.GetOtherInvenIndex());
			else						InitSoulItemWindow();	// 초기화
		}
	}

	private void SelectWindow()
	{
		// Started by name, so it can be stopped by name, and it defers initialisation by one
		// frame.
		StartCoroutine("WaitInitSoulItemWindow");
	}

	private IEnumerator WaitInitSoulItemWindow()
	{
		// After this one-frame wait, a context set by another message in the same frame is already
		// in place before the default below is considered.
		yield return null;

		// 무기로 들어온 구조
		if (_viewerCardInfo == null)
		{
			// Default context with zero indices, so InitSoulItemWindow takes the first-soul-item
			// path instead of the character path.
			_viewerCardInfo = new ViewerCardInfo(19, 0, 0, 0, 0, null, null, "OnCompleteClose", false, 0);
		}

		InitSoulItemWindow();
	}

	private void UnSelectWindow()
	{

	}

	#endregion

	#endregion

	// 일반 멤버 함수.
	#region public function

	/// <summary>
	/// 창이 닫길 때 호출
	/// </summary>
	public	void		OnClose()
	{
		// The parent only hears back when it registered a trigger; both references are then
		// dropped.
		if(_objectEventTrigger != null)
		{
			SetCharCardViewer();
		}

		_objectEventTrigger	= null;
		_viewerCardInfo		= null;
	}

	/// <summary>
	/// 부모 창에서 배틀카드셋 원본을 업데이하라고 트리거를 보내면 해당 트리거를 참조함.
	/// </summary>
	/// <param name="_object"></param>
	private	void		SetEventTrigger( GameObject _object)
	{
		// Stored only as a reference; SetCharCardViewer activates it and sends it data.
		_objectEventTrigger = _object;
	}

	// 부모창으로 장착한 전투카드셋 정보를 돌려줌.
	private	void		SetCharCardViewer()
	{
		if (_viewerCardInfo == null)
			return;

		// Returns silently when the context's character index finds no character, so the parent
		// gets nothing.
		CharInvenBasic charInven = CharInvenManager.GetCharInvenByIndex(_viewerCardInfo.GetCharInvenIndex());

		if (charInven == null)
			return;

		// When the context already carries battle data, that object is updated in place so holders
		// of the same reference see the new values; otherwise a new one is built.
		BattleCharData		battleCharData	= _viewerCardInfo.GetBattleCharData();

		if (battleCharData == null)
		{
			battleCharData		= new BattleCharData(GameUtil.ConvertSimpleByCharInven(charInven, 0));
		}
		else
		{
			battleCharData.SetBattleChar(GameUtil.ConvertSimpleByCharInven(charInven, 0));
		}

		battleCharData.SetBattleInvenIndex(charInven.GetIndex());

		if (_objectEventTrigger != null)
		{
			_objectEventTrigger.SetActive(true);
			// The parent receives the refreshed data wrapped with the fixed value 3 and the
			// character's inven index.
			_objectEventTrigger.SendMessage("SetCharAbilltyGridInfo",		new CharCardModalViewerInfo(3, battleCharData));
		}
	}

	private	void		SetSaleType( InvenManagementType _type)
	{
		_managementType = _type;
		// Selection and price total are reset together so the shown total always matches the list.
		_selectIndexList.Clear();
		_saleValue = 0;

		_objectSellUI.SetActive(false);

		// All mode-specific buttons are hidden first and only the ones for the new mode are shown
		// again.
		_objectSellButton.SetActive(false);
		_objectCharChangeButton.SetActive(false);
		_objectAddSlotButton.SetActive(false);

		if (_managementType == InvenManagementType.IMT_NONE)						// 보기모드
		{
			// In view mode the grid gets the context and mode, and the sell and add-slot buttons
			// come back.
			ChangeButtonEnable();
			_objectInvenGrid.SendMessage("SetSoulItemInventory" ,		_viewerCardInfo);
			_objectInvenGrid.SendMessage("SetSaleType",		_managementType);
			_objectSellButton.SetActive(true);
			_objectAddSlotButton.SetActive(true);
		}
		else																		// 판매~기타모드
		{
			// In selection mode the sell UI is told the item type and mode as an int, and the item
			// viewer stays hidden until an item is picked.
			_objectSellUI.SetActive(true);
			_objectSellUI.SendMessage("SetInvenItemType",		InvenItemType.IIT_SOUL_ITEM);
			_objectSellUI.SendMessage("SetSaleType",		(int)_managementType);
			_objectInvenGrid.SendMessage("SetSaleType",		_managementType);
			_objectSoulItemViewer.SetActive(false);
		}
	}

	/// <summary>
	/// The order matters: the grid is activated, the mode and sort are set, and only then
	/// UpdateGridItem redraws it with both applied.
	/// </summary>
	private	void		InitSoulItemWindow()
	{
		// 인벤창 초기화
		_objectInvenGrid.SetActive(true);				// 인벤그리드 활성화
		SetSaleType( (InvenManagementType.IMT_NONE));	// 그리드(아이템 표시) 세팅

		SetSortButtonList();

		_objectInvenGrid.SendMessage("UpdateGridItem");

		// If a character is in context it is shown; otherwise the first item in sort order is
		// shown and marked selected, and an empty inventory hides both viewers.
		if (_viewerCardInfo != null && _viewerCardInfo.GetCharInvenIndex() != 0)
		{
			SetViewer(ElementType.ET_CHAR, _viewerCardInfo.GetCharInvenIndex());
		}
		else
		{
			SoulItemInvenBasic firstItemInventory = SoulItemInvenManager.GetSoulItemInvenBySortArray(0);

			if(firstItemInventory == null)
			{
				_objectCharViewer.SetActive(false);
				_objectSoulItemViewer.SetActive(false);
			}
			else
			{
				SetViewer(ElementType.ET_SOUL_ITEM, firstItemInventory.GetIndex());
				_selectIndexList.Add(firstItemInventory.GetIndex());
				_objectInvenGrid.SendMessage("SetSelectIndexList", _selectIndexList);
			}
		}
	}

	/// <summary>
	/// 해당 인벤 위치 아이템 확인
	/// </summary>
	/// <param name="_viewerInfoData"></param>
	private void		SetCharSoulItemWindow( ViewerCardInfo _viewerInfoData)
	{
		// Stores the caller's object itself, not a copy, so later SetOtherInvenIndex calls also
		// change the caller's instance.
		_viewerCardInfo = _viewerInfoData;			// 뷰어 데이터 Copy
	}

	/// <summary>
	///  배틀 카드 테이블 정보로 설정.
	/// </summary>
	/// <param name="_index"></param>
	private	void		SelectSoulItemInvenItem(uint _index)
	{
		// Handles a click on a grid item; the result depends on the mode and on whether a
		// character is in context.
		SoulItemInvenBasic invenSoulItemData		= SoulItemInvenManager.GetSoulItemInvenByIndex(_index);

		if (invenSoulItemData == null)
		{
			// A missing item with a registered parent sends the current character data back and
			// drops the trigger; without a parent it is only logged.
			if (_objectEventTrigger != null)
			{
				SetCharCardViewer();
				_objectEventTrigger				= null;
			}
			else
			{
				GameUtil.Log( "SoulItemWindow SelectSoulItemInvenItem Fail soulItemIndex : " + _index);
			}
			return;
		}

		SoulItemBasic		soulItemData		= invenSoulItemData.GetBasic();

		if(soulItemData == null)
		{
			GameUtil.Log( "SoulItemWindow GetSoulItemBasic Fail SoulItemIndex : " + _index);
			return;
		}

		if (_managementType == InvenManagementType.IMT_NONE)
		{
			// View mode keeps at most one selected item.
			_selectIndexList.Clear();

			// With a character in context, the click writes the item's code and index into the
			// context and refreshes the FindObjectManager viewer instead of the local one.
			if (_viewerCardInfo != null && _viewerCardInfo.GetCharInvenIndex() != 0)			// 변경 
			{
				_viewerCardInfo.SetCount(0);
				_viewerCardInfo.SetCode(invenSoulItemData.GetFullCode());
				_viewerCardInfo.SetOtherInvenIndex(invenSoulItemData.GetIndex());


				// 검색 창이 떠있으면 장착 처리 렌더링하자.
				if(FindObjectManager.instance != null)
					FindObjectManager.instance.SetViewer(_viewerCardInfo);
			}
			else
			{
				SetViewer(ElementType.ET_SOUL_ITEM, invenSoulItemData.GetIndex());
				_selectIndexList.Add(invenSoulItemData.GetIndex());
				_objectInvenGrid.SendMessage("SetSelectIndexList", _selectIndexList);
			}
		}
		else
		{
			// Selection mode toggles: a second click on the same item removes it and subtracts the
			// same price that was added.
			if (_selectIndexList.Contains(invenSoulItemData.GetIndex()))		// 리스트에 포함되어 있을 경우 빼야한다.
			{
				_selectIndexList.Remove(invenSoulItemData.GetIndex());

				if (_managementType == InvenManagementType.IMT_SELL)
				{
					_saleValue -= soulItemData.GetSaleValue(invenSoulItemData.GetLevel());					
				}
			}
			else																// 리스트에 없을경우 추가
			{
				// The limit is checked before the item checks, so with ten selected any further
				// pick is refused first.
				if (_selectIndexList.Count >= _maxSelectCount)
				{
					if (FindObjectManager.instance)
					{
						FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1285), null, MsgBoxType.MSG_BASE, 0, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
					}
					return;
				}

				// Items whose state is 2, and items used by a character (nonzero using char
				// index), get their own message and are not added.
				if(invenSoulItemData.GetState() == 2)
				{
					if (FindObjectManager.instance)
					{
						FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(6672), null, MsgBoxType.MSG_BASE, 0, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
					}
					return;
				}

				if(invenSoulItemData.GetUsingCharIndex() != 0)
				{
					if(FindObjectManager.instance)
					{
						FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(6673), null, MsgBoxType.MSG_BASE, 0, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
					}
					return;
				}

				_selectIndexList.Add(invenSoulItemData.GetIndex());

				if (_managementType == InvenManagementType.IMT_SELL)
				{				
					_saleValue	+= soulItemData.GetSaleValue(invenSoulItemData.GetLevel());		// LEVEL
				}			
			}

			// After each toggle, the sell UI receives the count and total, and the grid receives
			// the list to highlight.
			_objectSellUI.SendMessage("SetCount",		_selectIndexList.Count);
			_objectSellUI.SendMessage("SetValue",		_saleValue);
			_objectInvenGrid.SendMessage("SetSelectIndexList", _selectIndexList);

			// While anything remains selected, the viewer shows the item just clicked, even one
			// that was just deselected; with A and B selected, deselecting B still shows B.
			if (_selectIndexList.Count > 0)
			{
				SetViewer(ElementType.ET_SOUL_ITEM, invenSoulItemData.GetIndex());
			}
			else
			{
				if (_viewerCardInfo != null && _viewerCardInfo.GetCharInvenIndex() != 0)
				{
					SetViewer(ElementType.ET_CHAR, _viewerCardInfo.GetCharInvenIndex());
				}
				else
				{
					_objectSoulItemViewer.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// 뷰어 세팅 
	/// </summary>
	/// <param name="_index"></param>
	private void		SetViewer(ElementType _type, uint _index)
	{
		// Returns with a warning if any of the three objects made in Awake is missing.
		if (_objectCharViewer == null)
		{
			Debug.LogWarning("SoulItemWindow/SetViewer _objectCharViewer null");
			return;
		}
		if (_objectSoulItemViewer == null)
		{
			Debug.LogWarning("SoulItemWindow/SetViewer _objectSoulItemViewer null");
			return;
		}
		if (_objectSlotEffect == null)
		{
			Debug.LogWarning("SoulItemWindow/SetViewer _objectSlotEffect null");
			return;
		}

		switch (_type)
		{
			case ElementType.ET_CHAR:
			{
				_objectSlotEffect.SetActive(false);
				_objectSoulItemViewer.SetActive(false);
				_objectCharViewer.SetActive(true);
				_objectCharViewer.SendMessage("SetColor", 1.0f);
				// Resets the viewer to its origin, ending any slide offset left by
				// CharViewerMoveAction.
				_transCharViewer.localPosition	= Vector3.zero;
				_objectCharViewer.SendMessage("SetInvenIndex", _index);
				_objectCharViewer.SendMessage("SetViewerType", GameUtil.ParseInt(3));		// 정보창 배치
			}
			break;

			case ElementType.ET_SOUL_ITEM:
			{
				// The context's item index is cleared and then set again only in view mode, so in
				// selection mode the context carries no item index.
				_viewerCardInfo.SetOtherInvenIndex(0);
				_objectCharViewer.SetActive(false);
				_objectSoulItemViewer.SetActive(true);

				// 보기 모드에서는 뷰어 정보로 아이템을 보여주고,
				// 그 외에는 선택한 아이템 정보를 보여준다.
				if ((_managementType == InvenManagementType.IMT_NONE))
				{
					_viewerCardInfo.SetOtherInvenIndex(_index);
					_objectSoulItemViewer.SendMessage("SetSoulItemBasicBySmallMenu", _viewerCardInfo); 	// 뷰어세팅
				}
				else
				{
					_objectSoulItemViewer.SendMessage("SetSoulItemInvenIndex", _index); 	// 뷰어세팅
				}
			}
			break;
		}
	}

	/// <summary>
	/// 판매 확인창에서 승인시 
	/// </summary>
	private	void		OnMsgOk()
	{
		// Only IMT_SELL sends a request, carrying the selected list; OnCompleteSoulItemReward runs
		// when it completes.
		switch (_managementType)
		{
			case InvenManagementType.IMT_SELL:
				WebServerModule.instance.Request(new SellSoulItemRequest(_selectIndexList, OnCompleteSoulItemReward));
				break;
		}
	}

	/// <summary>
	/// Named as the callback in OnClickAddSLot; refreshes the title and the grid's slot range after
	/// the inventory grows.
	/// </summary>
	private	void		OnCompleteInventoryOpen()
	{
		SetTitle();
		_objectInvenGrid.SendMessage("UpdateMinMaxSlot");		// 그리드 갱신
	}

	/// <summary>
	/// 판매 확인창에서 취소시
	/// </summary>
	private	void		OnMsgX()
	{
		
	}

	#region UI Function

	#region button Function

	/// <summary>
	/// 닫기 버튼  Listener
	/// </summary>
	public void		CloseSoulItemInventory()
	{
		// Sends the parent its data, then sends OnClose to every component on this GameObject,
		// including this one.
		if(_objectEventTrigger != null)
		{
			SetCharCardViewer();
		}

		// 현재 창 닫기
		this.gameObject.SendMessage("OnClose");
	}

	public void		OnClickSellModeOpen()
	{
		// Switches to sell mode and redraws the grid so items become selectable.
		SetSaleType( InvenManagementType.IMT_SELL);
		_objectInvenGrid.SendMessage("UpdateGridItem");
	}

	public void		OnClickModeCancle()
	{
		// Returns to view mode and then restores the viewer the same way InitSoulItemWindow does.
		SetSaleType( InvenManagementType.IMT_NONE);
		_objectInvenGrid.SendMessage("UpdateGridItem");

		// 일단 장착소울쥬얼 창 유지하고 있다가 판매 관련 버튼을 누르고 취소 버튼을 눌렀을 때
		// 선택된 인벤세트 유지를 위해 수정
		if(_viewerCardInfo.GetCharInvenIndex() != 0)
		{
			SetViewer(ElementType.ET_CHAR, _viewerCardInfo.GetCharInvenIndex());
		}
		else
		{
			SoulItemInvenBasic firstItemInventory = SoulItemInvenManager.GetSoulItemInvenBySortArray(0);

			if(firstItemInventory == null)
			{
				_objectCharViewer.SetActive(false);
				_objectSoulItemViewer.SetActive(false);
			}
			else
			{
				SetViewer(ElementType.ET_SOUL_ITEM, firstItemInventory.GetIndex());
				_selectIndexList.Add(firstItemInventory.GetIndex());
				_objectInvenGrid.SendMessage("SetSelectIndexList", _selectIndexList);
			}
		}
	}

	public void		OnClickSellOrDisassemble()
	{
		// Only acts in a selection mode; an empty selection shows a message instead of a confirm
		// box.
		if (_managementType == InvenManagementType.IMT_NONE)
			return;

		if (_selectIndexList.Count == 0)
		{
			if (FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1286), null, MsgBoxType.MSG_BASE, 0, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			return;
		}

		bool	isHasWarningItem		= false;
		string	messageBoxIcon			= GameDefaultData._msgBoxIconChar1path;

		System.Text.StringBuilder result = new System.Text.StringBuilder();

		// Every selected item must exist with basic data; the first one that fails is logged and
		// the whole confirmation is dropped.
		for (int i = 0; i < _selectIndexList.Count; ++i)
		{
			SoulItemInvenBasic	invenSoulItemData			= SoulItemInvenManager.GetSoulItemInvenByIndex(_selectIndexList[i]);
			if (invenSoulItemData == null)
			{
				GameUtil.Log( "ManagerContain SoulItemInvenBasic is null InvenIdex : " + _selectIndexList[i]);
				return;
			}

			SoulItemBasic		soulItemData			= invenSoulItemData.GetBasic();
			if (soulItemData == null)
			{
				GameUtil.Log( "ManagerContain SoulItemBasic is null soulItemCode : " + invenSoulItemData.GetCode());
				return;
			}

			// 경고주의 리스트에 포함된 소울쥬얼이 하나라도 있으면
			if(isHasWarningItem == false && invenSoulItemData.IsIncludeWarningList() == true)
			{
				// One flagged item is enough to switch the icon and prepend the warning text.
				isHasWarningItem = true;
				messageBoxIcon = GameDefaultData._msgBoxIconChar2path;
			}
		}

		// msgBox 띄울때 그 인덱스의 소울쥬얼 이름이 출력되게 한다.
		SoulItemInvenBasic	invenSoulItemData2	= SoulItemInvenManager.GetSoulItemInvenByIndex(_selectIndexList[0]);
		SoulItemBasic		soulItemData2		= invenSoulItemData2.GetBasic();
		// The first selected item's name replaces the "@" in the message template.
		string				msgText				= soulItemData2._fullName;

		if (_managementType == InvenManagementType.IMT_SELL)
		{				
			if(isHasWarningItem == true)
			{
				result.Append(LocalTextData.GetLocalText(6594));
				result.Append("\n");
			}

			// 출력 메시지 생성.
			result.Append(LocalTextData.GetLocalText(6593));

			// 다수 개 선택했을 때에만 ~외 N개 를 출력한다.
			if (_selectIndexList.Count > 1)
			{
				// With three selected items, the count appended after the first name is 2.
				msgText += string.Format("{0}{1}{2}\n", LocalTextData.GetLocalText(1281), _selectIndexList.Count - 1, LocalTextData.GetLocalText(6687));
			}

			result.Replace("@", msgText);
		}

		// 메시지 박스 출력
		if (result.Length > 0)
		{
			// Only IMT_SELL fills the text, so other modes show no box; the YES/NO box gets this
			// GameObject as its target.
			if (FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(result.ToString(), this.gameObject, MsgBoxType.MSG_YESNO, 0, MsgCommandType.MCT_NONE, LocalTextData.GetLocalText(2167), LocalTextData.GetLocalText(1693), messageBoxIcon));
			}
		}
	}

	#endregion

	/// <summary>
	/// 아이템 소진 완료
	/// </summary>
	private void OnCompleteSoulItemReward()
	{
		// The sold indices are removed from the local manager before the grid reloads, so they
		// vanish without a new fetch.
		SoulItemInvenManager.RemoveInvenByClient(_selectIndexList);
		_objectInvenGrid.SendMessage("UpdateSoulItemInvenList");

		_saleValue = 0;
		_selectIndexList.Clear();
		// The mode is kept, and resending it resets the sell UI for the next batch.
		_objectSellUI.SendMessage("SetSaleType", (int)_managementType);

		// 소진에 성공하면, 일단 장착소울쥬얼 창 유지하고 있다가 판매 관련 버튼을 누르고 취소 버튼을 눌렀을 때
		// 선택된 인벤세트 유지를 위해 수정
		if(_viewerCardInfo.GetCharInvenIndex() != 0)
		{
			SetViewer(ElementType.ET_CHAR, _viewerCardInfo.GetCharInvenIndex());
		}
		else
		{
			_objectCharViewer.SetActive(false);
			_objectSoulItemViewer.SetActive(false);
		}

		NextSellOk();		// 판매 완료 메시지
		SetTitle();			// 인벤토리 수량 갱신
	}

	/// <summary>
	/// 다음 완료시
	/// </summary>
	private	void		NextSellOk()
	{
		if (FindObjectManager.instance)
		{
			// Timed box that closes by itself with a duration of 1.5.
			FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(56), null, MsgBoxType.MSG_TIMECLOSE, 1.5f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
		}
	}

	/// <summary>
	/// 다른 업그레이드 창으로 엔터할 때 구조 변경.
	/// </summary>
	/// <param name="_viewerInfoData"></param>
	private	void		UpgradeWindowCloseWindowData(ViewerCardInfo _viewerInfoData)
	{
		// An incoming item index is handled as a grid click; an incoming character refreshes its
		// battle data in place, becomes the context and triggers full reinitialisation.
		if(_viewerInfoData.GetOtherInvenIndex() != 0)						// 소울 쥬얼이 들어오면
		{
			SelectSoulItemInvenItem( _viewerInfoData.GetOtherInvenIndex());

		}
		else																// 캐릭터가 들어오면
		{
			if(_viewerInfoData.GetCharInvenIndex() != 0)
			{
				if(_viewerInfoData.GetBattleCharData() != null)
				{
					CharInvenBasic		charInvenData		= CharInvenManager.GetCharInvenByIndex(_viewerInfoData.GetCharInvenIndex());

					if (charInvenData != null)
					{
						_viewerInfoData.GetBattleCharData().SetBattleChar(GameUtil.ConvertSimpleByCharInven(charInvenData, 0));
					}
				}
			}
			// ViewerInfo 컨텍스트 갱신
			_viewerCardInfo = _viewerInfoData;
			InitSoulItemWindow();
		}
	}

	/// <summary>
	/// 인벤 갱신 되었을 때 
	/// </summary>
	private void		UpdateInven()
	{
		// 인벤쪽 갱신
		_objectInvenGrid.SendMessage("UpdateSoulItemInvenList");
		// Reloads the grid's item list and refreshes the count in the title.
		SetTitle();
	}

	/// <summary>
	/// 판매 확인창에서 소울 뷰어를 Disable시킬 때 
	/// </summary>
	private	void		DisableViewer()
	{
		// Hides only the item viewer; the character viewer keeps its state.
		_objectSoulItemViewer.SetActive(false);
	}

	#region Character Viewer

	/// <summary>
	/// 해당 슬롯 캐릭터 뷰어 업데이트
	/// </summary>
	/// <param name="_slotState"></param>
	private void		UpdateCharacterViewer(int _slotState)
	{
		// Without a context it only hides the slot effect and returns.
		if(_viewerCardInfo == null)
		{
			Debug.LogWarning("SoulItemWindow/UpdateCharacterViewer _viewerCardInfo null");

			_objectSlotEffect.SetActive(false);
			return;
		}
				
		// Sends the parent fresh data, shows the character, and hands the effect object to the
		// viewer before checking the slot.
		SetCharCardViewer();
		SetViewer(ElementType.ET_CHAR, _viewerCardInfo.GetCharInvenIndex());

		_objectSlotEffect.SetActive(false);

		_objectCharViewer.SendMessage("SetEffectTransform",		_objectSlotEffect);

		// 캐릭터의 해당슬롯 아이템 장착 여부에 따라 슬롯 이펙트 설정
		CharInvenBasic charInven		= CharInvenManager.GetCharInvenByIndex( _viewerCardInfo.GetCharInvenIndex());

		if (charInven != null)
		{
			switch ((SoulItemSlotState)_slotState)			// 기존 장착 상태에 포함 
			{
				case SoulItemSlotState.SISS_SLOT1:
				{
					SoulItemExtendsData curSoulItemExtends = charInven.GetSoulItem1();

					// An empty slot, one whose full code is 0, leaves the effect hidden.
					if (curSoulItemExtends.GetFullCode() == 0)
						return;
				}
				break;

				case SoulItemSlotState.SISS_SLOT2:
				{
					SoulItemExtendsData curSoulItemExtends = charInven.GetSoulItem2();

					if (curSoulItemExtends.GetFullCode() == 0)
						return;
				}
				break;

				case SoulItemSlotState.SISS_SLOT3:
				{
					SoulItemExtendsData curSoulItemExtends = charInven.GetSoulItem3();

					if (curSoulItemExtends.GetFullCode() == 0)
						return;
				}
				break;

				// Any slot state other than the three slots returns with the effect hidden.
				default:			// 이상한 상태
					return;
			}

			_objectSlotEffect.SetActive(true);
			// A slot state of 2 places the effect at _posFocusEff[1].
			_transSlotEffect.localPosition = _posFocusEff[(int)(_slotState - 1)];
		}

	}

	#region Character change
		/// <summary>
		/// 이전 캐릭터
		/// </summary>
		public	void		OnClickPrev()
		{
			// Only works while a character is in context.
			uint objCharIndex = _viewerCardInfo.GetCharInvenIndex();
			// 예외처리
			if (objCharIndex <= 0)
				return;

			// Moves to the previous position in the character sort order; if ShowInvenCharByArray
			// finds no character there, nothing changes but the slide still plays.
			ShowInvenCharByArray(CharInvenManager.GetCharItemSortArrayByIndex(objCharIndex) - 1);

			StopCoroutine("CharViewerMoveAction");
			// The viewer slides from -_eventMoveDistance to 0, for example from -10 to 0 over 0.2
			// seconds.
			StartCoroutine("CharViewerMoveAction", -_eventMoveDistance);
		}

		/// <summary>
		/// 다음 캐릭터
		/// </summary>
		public	void	OnClickNext()
		{
			uint objCharIndex = _viewerCardInfo.GetCharInvenIndex();
			// 예외처리
			if (objCharIndex <= 0)
				return;

			// Moves to the next position in the character sort order, with the same no-character
			// case as the previous button.
			ShowInvenCharByArray(CharInvenManager.GetCharItemSortArrayByIndex(objCharIndex) + 1);

			StopCoroutine("CharViewerMoveAction");
			StartCoroutine("CharViewerMoveAction", _eventMoveDistance);
		}

		/// <summary>
		/// 해당 배열의 캐릭터 설정 
		/// </summary>
		/// <param name="_array"></param>
		private	void		ShowInvenCharByArray(int _array)
		{
			// Builds a new context carrying the character's first soul slot full code, its index
			// and new battle data.
			CharInvenBasic charInvenData = CharInvenManager.GetCharSortInvenBasicByArray(_array);
			if (charInvenData != null)
			{
				BattleCharData BattlecharData = new BattleCharData(GameUtil.ConvertSimpleByCharInven(charInvenData, 0));
				ChangeCharSoulItemInfo
					(new ViewerCardInfo(19 ,
										charInvenData.GetSoulItem1().GetFullCode(),
									 1 ,
									 charInvenData.GetIndex(),
									 0 ,
									 BattlecharData,
									 null,
									 "OnCompleteClose",
									 false, 
									 0)
					);
			}
		}

		private void		ChangeCharSoulItemInfo( ViewerCardInfo _viewerInfoData)
		{
			// Replaces the context, refreshes the navigation buttons, restarts the fade and
			// reloads the grid with the saved sort settings.
			_viewerCardInfo = _viewerInfoData;			// 뷰어 데이터 Copy
			ChangeButtonEnable();
			StopCoroutine("CharViewerFadeInAction");
			StartCoroutine("CharViewerFadeInAction");

			_objectInvenGrid.SendMessage("SetSoulItemInventory" ,		_viewerCardInfo);

			// 소울 쥬얼 정렬 기준을 반영한다.
			_objectInvenGrid.SendMessage("SetSortType", new SoulItemSortInfoData(UserDataManager.SoulItemInventorySortType, UserDataManager.SoulItemInventorySortDescending));

			_objectInvenGrid.SendMessage("UpdateGridItem");			// 하단 인벤 재 설정
		}

		/// <summary>
		/// 캐릭터 뷰어 페이드 인 애니매이션 
		/// </summary>
		/// <returns></returns>
		private IEnumerator CharViewerFadeInAction()
		{
			_objectCharViewer.SendMessage("SetColor", 0.0f);
			float time = 0;
			// Real time is used so the fade runs at the same speed whatever Time.timeScale is.
			float prevTime = Time.realtimeSinceStartup;

			_objectCharViewer.SendMessage("SetBattleCharData", _viewerCardInfo.GetBattleCharData());

			while (true)
			{
				if (time > _eventSecFade)
				{
					_objectCharViewer.SendMessage("SetColor", 1.0f);
					break;
				}
				time	+= Time.realtimeSinceStartup - prevTime;
				prevTime = Time.realtimeSinceStartup;

				float rate = time / _eventSecFade;

				// Alpha equals elapsed time divided by fade time, capped at 1; with a fade of 0.2,
				// alpha is 0.5 after 0.1 seconds.
				float alpha	= 1.0f * Mathf.Min(1.0f, rate);

				_objectCharViewer.SendMessage("SetColor", alpha);
				yield return null;
			}

			// Z값을 원위치 시킨다.
			yield return new WaitForSeconds(0.5f * Time.timeScale);
			GameUtil.ReverseZPosByTranform(_transCharViewer);
		}

		private void		ChangeButtonEnable()
		{
			// Without a context or character, the change button stays as SetSaleType left it.
			if(_viewerCardInfo == null)
				return;

			uint currentInvenIndex = _viewerCardInfo.GetCharInvenIndex();

			if (currentInvenIndex != 0)
			{
				int currentArray				= CharInvenManager.GetCharItemSortArrayByIndex(currentInvenIndex);
				int maxArray					= CharInvenManager.GetCharItemSortCount();

				bool enable = false;

				_objectCharChangeButton.SetActive(true);

				// prev
				if (currentArray > 0)
				{
					// Previous is enabled above position 0, and next below count minus one.
					enable = true;
				}
		
				_objectInvenSelectPrev.SendMessage("SetButtonEnable", enable);
				// next
				enable = false;
				if (currentArray < maxArray - 1)
				{
					enable = true;
				}
				_objectInvenSelectNext.SendMessage("SetButtonEnable", enable);

				// The label is one-based; position 0 of 5 shows "1/5" with previous disabled and
				// next enabled.
				_labelInvenCount.text		= string.Format("{0}/{1}", currentArray + 1, maxArray);
			}
		}

		/// <summary>
		/// 캐릭터 뷰어 이동시 
		/// </summary>
		/// <param name="_startPosX"></param>
		/// <returns></returns>
		private IEnumerator CharViewerMoveAction(float _startPosX)
		{
			Vector3 startPos	= new Vector3(_startPosX, 0, 0);
			Vector3 targetPos	= Vector3.zero;

			float time = 0;
			float prevTime = Time.realtimeSinceStartup;

			while (true)
			{
				if (time > _eventSecMove)
				{
					_transCharViewer.localPosition	= targetPos;
					break;
				}
				time += Time.realtimeSinceStartup - prevTime;
				prevTime = Time.realtimeSinceStartup;

				float rate = time / _eventSecMove;

				// Linear move from the start point to zero; a start of 10 at rate 0.5 gives 5.
				_transCharViewer.localPosition		= startPos - (((startPos - targetPos) * rate));

				yield return null;
			}
		}
	#endregion

	/// <summary>
	/// 슬롯 확장 버튼
	/// </summary>
	public	void OnClickAddSLot()
	{
		// Does nothing without an InventoryMaxCheckManager; otherwise OnCompleteInventoryOpen is
		// the callback.
		if(InventoryMaxCheckManager.instance)
		{
			InventoryMaxCheckManager.instance.OnAddSlotByType(ElementType.ET_SOUL_ITEM, this.gameObject, "OnCompleteInventoryOpen");
		}
	}

	/// <summary>
	/// 타이틀 청호 표시
	/// </summary>
	private void SetTitle()
	{
		// The count comes from the manager and the maximum from the user data.
		_objectTitleInvenCount.SendMessage("SetText",	string.Format("{0}/{1}", SoulItemInvenManager.GetCount(), UserDataManager.UserData.GetMaxSoulItemInventory()));
	}

	private	void	OnClickSortTypeButton(int _type)
	{
		// Clicking the current star, inven-index or level type again flips the direction; an
		// unsupported type clicked again changes nothing.
		if(UserDataManager.SoulItemInventorySortType == _type)
		{
			switch((SoulItemSortType)_type)
			{
				case SoulItemSortType.SIST_STAR:
				case SoulItemSortType.SIST_INVEN_INDEX:
				case SoulItemSortType.SIST_LEVEL:
				// 동일 버튼 재클릭시는 오름,내림차순만 반대로 처리
				UserDataManager.SoulItemInventorySortDescending = (UserDataManager.SoulItemInventorySortDescending == true) ? false : true;
				break;

				// 지원안하는 정렬 방식의 경우 아무 처리도 하지 않는다.
				default:
				return;
			}
			
		}
		else
		{
			// 새로운 버튼 클릭시는 내림차순으로 처리
			UserDataManager.SoulItemInventorySortDescending = true;
		}

		// A different type is saved as descending with no supported-type check.
		UserDataManager.SoulItemInventorySortType = _type;

		SetSortButtonList();

		// 정렬 기준을 변경 적용시키기 위해 그리드에 설정
		_objectInvenGrid.SendMessage("UpdateGridItem");
	}


	private	void	SetSortButtonList()
	{
		// Updates every sort button and then sends the grid the same sort settings.
		for(int i = 0, cnt = _objectSortButtonList.Length; i < cnt; ++i)
		{
			_objectSortButtonList[i].SendMessage("SetSelectSortButton",  UserDataManager.SoulItemInventorySortType);
			_objectSortButtonList[i].SendMessage("SetSortDecending",  UserDataManager.SoulItemInventorySortDescending);
		}
		
		// 정렬 기준을 반영한다.
		_objectInvenGrid.SendMessage("SetSortType", new SoulItemSortInfoData(UserDataManager.SoulItemInventorySortType, UserDataManager.SoulItemInventorySortDescending));
	}

	#endregion

	#endregion

	#endregion

}
