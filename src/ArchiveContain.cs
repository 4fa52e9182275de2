/*
 * Runs the archive window: it tracks the inventory item that is currently selected, shows a viewer
 * for it, and handles using that item. The list messages SelectIndex when the selection changes,
 * OnItemUse when the use button is pressed, and UpdateArchiveTitle after it rebuilds. Using a
 * random box opens the random box window. Using any other resource opens a type-specific window or
 * a yes/no message box, and that box's OnMsgOk sends the web request. When the request completes,
 * an optional notice is shown and the inventory is told to re-sort and refresh, which selects a
 * new item and starts the cycle again.
 */
using UnityEngine;
using System.Text;


public class ArchiveContain : MonoBehaviour
{
	public GameObject _objectRandomBoxUseWindow;
	public GameObject _objectInventory;
	public UILabel _labelArchiveText;
	public GameObject _objectChangeNickName;
	public GameObject _objectReciveTargetItemWindow;
	public GameObject _objectMsgBox;

	/// <summary>
	/// Item chosen by the last SelectIndex call. UseItem, SetRandomUseMessageBox, the request
	/// methods and the completion handler all read it, so a selection has to come first.
	/// </summary>
	ItemInvenBasic		_itemInvenBasic;
	GameObject			_objectArchiveItemViewer;
	GameObject			_objectUseItemViewer;
	/// <summary>
	/// Both viewers sit at this same local position. SelectIndex hides both before it shows the one
	/// that matches the item.
	/// </summary>
	Vector3				_viewerPos = new Vector3(-335.0f, 6, 0.0f);

	void Awake()
	{
		LoadInvenItemViewer();
	}
	/// <summary>
	/// Closes the child windows along with this one, so they are not left open when the archive is
	/// reopened.
	/// </summary>
	void OnDisable()
	{
		_objectInventory.SetActive(false);
		if(_objectArchiveItemViewer)
			_objectArchiveItemViewer.SetActive(false);
		_objectRandomBoxUseWindow.SetActive(false);
        _objectReciveTargetItemWindow.SetActive(false);
	}
	/// <summary>
	/// Creates each viewer only once, as a child of this object. If the interface prefabs are not
	/// available yet it returns without doing anything, and SelectIndex calls it again so the
	/// viewers can still be created later.
	/// </summary>
	void LoadInvenItemViewer()
	{
		if(GameUtil.InterfacePrefabs() == null)
			return;

		if(_objectArchiveItemViewer == null)
		{
			_objectArchiveItemViewer = GameUtil.GetPrefabs("Prefabs/ViewerGUI/RandomBoxViewer", transform);
			_objectArchiveItemViewer.transform.localPosition = _viewerPos;
		}
		if(_objectUseItemViewer == null)
		{
			_objectUseItemViewer = GameUtil.GetPrefabs("Prefabs/ViewerGUI/ResourcesViewer", transform);
			_objectUseItemViewer.transform.localPosition = _viewerPos;	
		}
	}

	void SelectWindow()
	{
		_objectInventory.SetActive(true);
	}
	void UnSelectWindow()
	{
		_objectInventory.SetActive(false);
		_objectRandomBoxUseWindow.SetActive(false);
		
		if(_objectArchiveItemViewer)
			_objectArchiveItemViewer.SetActive(false);
		if(_objectUseItemViewer)
			_objectUseItemViewer.SetActive(false);
	}


	/// <summary>
	/// Receives the list's selected inventory index. Random boxes are shown in the random box
	/// viewer. Every other category is shown in the resources viewer, together with the item count.
	/// </summary>
	void SelectIndex(uint _index)
	{
		LoadInvenItemViewer();

		_itemInvenBasic = ItemInvenManager.GetItemInvenByIndex(_index);

		_objectUseItemViewer.SetActive(false);
		_objectArchiveItemViewer.SetActive(false);
		
		// A missing item leaves both viewers hidden. This happens, for example, when the empty
		// list selects index 0.
		if(_itemInvenBasic != null)
		{
			if(_itemInvenBasic.GetCategory() == (byte)ItemInvenCategoryType.IIC_RANDOMBOX)
			{
				RandomBoxBasic	temp = RandomBoxData.GetRandomBoxBasic(_itemInvenBasic.GetCode());
				if(temp != null)
				{
					_objectArchiveItemViewer.SetActive(true);
					_objectArchiveItemViewer.SendMessage("SetRandomBoxBasic", temp);
				}
			}
			else
			{
				ResourcesBasic		temp = ResourcesData.GetResourcesBasicByCode(_itemInvenBasic.GetCode());
				if(temp != null)
				{
					_objectUseItemViewer.SetActive(true);
					_objectUseItemViewer.SendMessage("SetResourcesBasic", temp);
					_objectUseItemViewer.SendMessage("SetItemCount", _itemInvenBasic.GetCount());
				}
			}
		}
	}

	/// <summary>
	/// When nothing is selected, it only asks the inventory to refresh, which picks a new
	/// selection.
	/// </summary>
	void OnItemUse()
	{
		if(_itemInvenBasic == null)
		{
			_objectInventory.SendMessage("InvenItemDeleteUpdateGridItem");
			return;
		}

		UseItem();
	}

	/// <summary>
	/// Decides what happens when the selected item is used. Random boxes either go straight to the
	/// random box window or first ask for confirmation. Resources go to SetRandomUseMessageBox,
	/// with a capacity check first for character boxes.
	/// </summary>
	void UseItem()
	{
		if(_itemInvenBasic.GetCategory() == (byte)ItemInvenCategoryType.IIC_RANDOMBOX)
		{
			RandomBoxBasic	temp = RandomBoxData.GetRandomBoxBasic(_itemInvenBasic.GetCode());
			// A select-type box whose drop resource exists is handled like that resource and does
			// not open the random box window. If the drop code is 0 or the resource is not found,
			// it falls through to the window below.
			if(temp._randomBoxUseType == (byte)RandomBoxUseType.RBUT_SELECT)
			{
				if(temp._dropResourceCode > 0)
				{
					ResourcesBasic	tempResources = ResourcesData.GetResourcesBasicByCode(temp._dropResourceCode);
					if(tempResources != null)
					{
						SetRandomUseMessageBox(temp._nameNoneBB, (ResourcesType)tempResources._resourceType, tempResources._code);
						return;
					}
				}
			}
			else
			{
				// Other random box types only open when the capacity manager exists and reports
				// that the box's contents fit.
				if(InventoryMaxCheckManager.instance)
				{
					if(InventoryMaxCheckManager.instance.IsOpenAbleByRandomBoxBasic(temp) == false)
						return;
				}
			}
			// The window is given this object as its caller before it receives the item's
			// inventory index.
			_objectRandomBoxUseWindow.SetActive(true);
			_objectRandomBoxUseWindow.SendMessage("SetCallWindow", gameObject);
			_objectRandomBoxUseWindow.SendMessage("UseRandomBoxItem", _itemInvenBasic.GetIndex());
		}
		else
		{
			ResourcesBasic	temp = ResourcesData.GetResourcesBasicByCode(_itemInvenBasic.GetCode());
			if(temp != null)
			{
				// For character boxes, _magicValue1 picks the select box. Its element type decides
				// whether there must be room for one character or for one equipment item. Any
				// other element type is not checked.
				if(temp._resourceType == (byte)ResourcesType.RT_CHARACTERBOX)
				{
					if(InventoryMaxCheckManager.instance)
					{
						SelectItemBox	tempBox = SelectItemBoxData.GetSelectItemBox((int)temp._magicValue1);
						if(tempBox != null)
						{
							int selectDropType = tempBox.GetSelectItemBoxElemntType();
							if((ElementType)((byte)selectDropType) == ElementType.ET_CHAR)
							{
								if(InventoryMaxCheckManager.instance.IsOpenAbleChar(1) == false)
									return;
							}
							else if((ElementType)((byte)selectDropType) == ElementType.ET_EQUIP)
							{
								if(InventoryMaxCheckManager.instance.IsOpenAbleEquip(1) == false)
									return;
							}
						}
					}
				}
				SetRandomUseMessageBox(temp._nameNoneBB, (ResourcesType)temp._resourceType, temp._code);
			}
		}
	}
	

	/// <summary>
	/// Picks the window for a resource type. Nickname changers and target-item selectors open their
	/// own windows and pass the inventory index or the whole item. The other handled types show a
	/// yes/no box with this object as the target, and the item's title replaces "@" in the text.
	/// Types with an empty case or no case open nothing.
	/// </summary>
	void SetRandomUseMessageBox(string _title, ResourcesType _resourceType, int _resourceCode)
	{
		switch(_resourceType)
		{
			case ResourcesType.RT_NORMAL:
				break;
			case ResourcesType.RT_NICKNAME_CHANGER:
			{
				if(_objectChangeNickName != null)
				{
					_objectChangeNickName.SetActive(true);
					_objectChangeNickName.SendMessage("SetChangeNickNameItemInvenIndex", _itemInvenBasic.GetIndex());
				}
			} break;
			case ResourcesType.RT_CHARGE_MOVEMENT:
			{
				if(FindObjectManager.instance != null)
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(GetMentReplaceName(1614, _title), gameObject, MsgBoxType.MSG_YESNO, 0.0f, 2176, 1693));
			} break;
			// When an item with this code is already in use, a different localized warning
			// replaces the usual prompt. Term packages below follow the same pattern.
			case ResourcesType.RT_CHAR_EXP_BOOSTER:
			{
				if(UseItemInvenManager.IsUseItemInvenBasicByCode(_resourceCode))
				{
					if(FindObjectManager.instance != null)
						FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(10301), gameObject, MsgBoxType.MSG_YESNO, 0.0f, 2176, 1693));
				}
				else
				{
					if(FindObjectManager.instance != null)
						FindObjectManager.instance.SetMessageBox(new MessageBoxData(GetMentReplaceName(1614, _title), gameObject, MsgBoxType.MSG_YESNO, 0.0f, 2177, 1693));
				}
			} break;
			case ResourcesType.RT_TERM_PACKAGE:
			{
				if(UseItemInvenManager.IsUseItemInvenBasicByCode(_resourceCode))
				{
					if(FindObjectManager.instance != null)
						FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(10302), gameObject, MsgBoxType.MSG_YESNO, 0.0f, 2176, 1693));
				}
				else
				{
					if(FindObjectManager.instance != null)
						FindObjectManager.instance.SetMessageBox(new MessageBoxData(GetMentReplaceName(1614, _title), gameObject, MsgBoxType.MSG_YESNO, 0.0f, 2177, 1693));
				}
			} break;
			case ResourcesType.RT_TARGET_ITEM_SELECT:
			{
				if(_objectReciveTargetItemWindow != null)
				{
					_objectReciveTargetItemWindow.SetActive(true);
                    _objectReciveTargetItemWindow.SendMessage("SetSelectItemBoxItemInvenBasic", _itemInvenBasic);
				}
			} break;
			case ResourcesType.RT_LEADERFRAME:
				break;
			case ResourcesType.RT_RUNE_PROMOTE:
				break;
			case ResourcesType.RT_CHAR_PIECE:
				break;
			case ResourcesType.RT_EQUIP_PIECE:
				break;
		}
	}

	/// <summary>
	/// After the random box window finishes, it hides the window and the viewer, then re-sorts and
	/// refreshes the list so that used-up boxes drop out.
	/// </summary>
	void CloseRandomBoxUseWindow()
	{
		_objectRandomBoxUseWindow.SetActive(false);
		_objectArchiveItemViewer.SetActive(false);

		_objectInventory.SendMessage("SortList");
		_objectInventory.SendMessage("InvenItemDeleteUpdateGridItem");
	}


	/// <summary>
	/// Consumes one unit of the selected resource. Both request types report back to
	/// OnCompleteResourceUseRequest.
	/// </summary>
	void InvenItemUse()
	{
		WebServerModule.instance.Request(new ItemInvenResourceUse(_itemInvenBasic, 1, OnCompleteResourceUseRequest));
	}
	void InvenRandomBoxUse()
	{
		WebServerModule.instance.Request(new ItemInvenRandomBoxUse(_itemInvenBasic, null, OnCompleteResourceUseRequest));
	}
	/// <summary>
	/// Builds a notice after a successful use. Movement chargers show the level's movement value,
	/// term packages show the name plus the remaining whole days, and select-type random boxes show
	/// the name. Other items build no text and show no notice. It always hides the use viewer and
	/// refreshes the list.
	/// </summary>
	void OnCompleteResourceUseRequest()
	{
		if(FindObjectManager.instance != null)
		{
			StringBuilder		tempStringBuilder = new StringBuilder();
			tempStringBuilder.Length = 0;
			if(_itemInvenBasic.GetCategory() == (byte)ItemInvenCategoryType.IIC_RESOURCE)
			{
				ResourcesBasic		temp = ResourcesData.GetResourcesBasicByCode(_itemInvenBasic.GetCode());
				if(temp != null)
				{
					if(temp._resourceType == (byte)ResourcesType.RT_CHARGE_MOVEMENT)
					{
						tempStringBuilder.Append(UserLevelupInfoData.GetLevelMovement(UserDataManager.UserData.GetLevel()).ToString()).Append(LocalTextData.GetLocalText(1618));
					}
					else if(temp._resourceType == (byte)ResourcesType.RT_TERM_PACKAGE)
					{
						tempStringBuilder.Append(temp._nameNoneBB).Append(" ").Append(LocalTextData.GetLocalText(1617));
						
						int day = 0;
						UseItemInvenBasic	tempUseItemInvenBasic = UseItemInvenManager.GetUseItemInvenBasicByResourcesType(temp._resourceType);
						// Integer division by 86400 seconds drops any partial day. For example,
						// 90000 seconds left gives 1.
						day = tempUseItemInvenBasic.GetUseItemRemainSec() / (60 * 60 * 24);
						tempStringBuilder.Append("\n").Append(day.ToString()).Append(LocalTextData.GetLocalText(1619));
					}
				}
			}
			else if(_itemInvenBasic.GetCategory() == (byte)ItemInvenCategoryType.IIC_RANDOMBOX)
			{
				RandomBoxBasic		temp = RandomBoxData.GetRandomBoxBasic(_itemInvenBasic.GetCode());
				if(temp != null)
				{
					if(temp._randomBoxUseType == (byte)RandomBoxUseType.RBUT_SELECT)
					{
						tempStringBuilder.Append(temp._nameNoneBB).Append(" ").Append(LocalTextData.GetLocalText(1617));
					}
				}
			}

			if(tempStringBuilder.Length > 0)
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(tempStringBuilder.ToString(), null, MsgBoxType.MSG_BASE, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));					
		}

		_objectUseItemViewer.SetActive(false);
		
		_objectInventory.SendMessage("SortList");
		_objectInventory.SendMessage("InvenItemDeleteUpdateGridItem");
	}
	/// <summary>
	/// Sends the use request for the stored item, choosing the random box request or the resource
	/// request by its category. Nothing is sent when no item is selected.
	/// </summary>
	void OnMsgOk()
	{
		if(_itemInvenBasic != null)
		{
			if(_itemInvenBasic.GetCategory() == (byte)ItemInvenCategoryType.IIC_RANDOMBOX)
			{
				InvenRandomBoxUse();
			}
			else
			{
				InvenItemUse();
			}
		}
	}
	void OnMsgX()
	{
	}

	/// <summary>
	/// Every "@" in the localized text becomes the given title.
	/// </summary>
	string GetMentReplaceName(int _localCode, string _title)
	{
		return LocalTextData.GetLocalText(_localCode).Replace("@", _title);
	}


	/// <summary>
	/// Shows the filtered item count against the configured maximum. For example, 3 items with a
	/// maximum of 50 reads "3/50".
	/// </summary>
	void UpdateArchiveTitle(int _invenCount)
	{
		_labelArchiveText.text = string.Format("{0}/{1}", _invenCount.ToString(), GameDefaultData.Data._archiveInvenMaxCount);
	}
}
