/*
 * One leader-frame cell. It shows a frame resource with its icon, name and help text, marks
 * whether the player owns it and whether it is the equipped frame, and highlights it when its code
 * matches the selection. Cell state is keyed by resource code, and clicks on the cell, its icon or
 * its select button send that code to the event trigger. CreateInvenBasic runs the build step
 * before the ownership check, because the build step turns the select button on and the check may
 * turn it off again.
 */
using UnityEngine;
using System;

public class LeaderFrameInvenGridItem : MonoBehaviour 
{
	public GameObject _objectSelectButton;
	public GameObject _objectLineEffect;								// 라인 이펙트
	public UISprite _spriteSelectButton;
	public UILabel _labelSelectButton;
	public UILabel _labelFrameName;
	public UILabel _labelFrameInfoText;
	public GameObject _labelDontUseText;
	public Color _unSelectColor;
	public Color _selectColor;
	public string _unSelectSpriteName;
	public string _selectSpriteName;
	public Vector3 _itemIconPos;
	public Vector3 _itemIconScale;

	GameObject 	_objectItemIcon 		= null;							// 아이콘
	GameObject 	_objectEventTrigger 	= null;
	/// <summary>
	/// Frame currently shown. Null makes the update and click handlers do nothing.
	/// </summary>
	ResourcesBasic	_itemResourcesBasic				= null;
	public GameObject _objectBlindground;
	/// <summary>
	/// Last selected code, kept so that rebinding shows the right highlight.
	/// </summary>
	uint _itemSelectIndex			= 0;
	//---------------------------------------------------------------------------
	void Awake()
	{
		LoadInvenItemIcon();
	}
	
	//---------------------------------------------------------------------------
	void LoadInvenItemIcon()
	{
		Transform _thisTrans = transform;
		_objectItemIcon = Instantiate(Resources.Load("Prefabs/Icon/ItemIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
		Transform _trans = _objectItemIcon.transform;
		_trans.parent = _thisTrans;
		// Scale and position come from the inspector fields.
		_trans.localScale = _itemIconScale;
		_trans.localPosition = _itemIconPos;
		// The icon reports events to this cell, unlike the item cell, whose icon collider is
		// switched off.
		_objectItemIcon.SendMessage("SetEventTrigger", gameObject);
		_objectItemIcon.SetActive(false);
	}

	void SetEventTrigger( GameObject _object)
	{
		_objectEventTrigger = _object;
	}
	void CreateInvenBasic(ResourcesBasic _basic)
	{	
		_itemResourcesBasic = _basic;
		CreateLeaderFrameInvenItem();
		LeaderFrameInvenCheck();
	}
	
	void NoneInvenBasic()
	{
		if(_objectItemIcon != null)
		{
		_objectItemIcon.SetActive(false);
		}
		_labelFrameName.text = "";
		_labelFrameInfoText.text = "";
		_objectSelectButton.SetActive(false);
	}
	//---------------------------------------------------------------------------
	void CreateLeaderFrameInvenItem()
	{	
		_objectLineEffect.SetActive(false);
		
		if(_itemResourcesBasic == null)
		{
			GameUtil.Log("LeaderFrameInvenGridItem :: CreateLeaderFrameInvenItem _itemResourcesBasic == null : ");
		}
		else
		{
			_objectItemIcon.SetActive(true);
			_objectItemIcon.SendMessage("SetResourcesInvenBasic", _itemResourcesBasic);
			_labelFrameName.text = _itemResourcesBasic._name;
			// Help text uses "$" for a space and "^" for a line break. For example,
			// "Red$Frame^Rare" becomes "Red Frame" and "Rare" on two lines.
			_labelFrameInfoText.text = _itemResourcesBasic._help.Replace("$", " ").Replace("^", "\n");
			_objectSelectButton.SetActive(true);
			OnSelectIndex(_itemSelectIndex);
			// Refreshes the equip button against the currently equipped frame.
			OnFrameEquipedUpdate();
		}
	}

	void LeaderFrameInvenCheck()
	{
		// The blind is shown by default and removed only for owned frames.
		_objectBlindground.SetActive(true);
		_labelDontUseText.SetActive(false);
		
		ItemInvenBasic _itemInvenBasic =  ItemInvenManager.GetItemInvenByCode(_itemResourcesBasic._code);

		if(_itemInvenBasic != null)
		{
			_objectBlindground.SetActive(false);
		}
		else
		{
			// Unowned frames lose the select button and show the cannot-use label instead.
			_objectSelectButton.SetActive(false);
			_labelDontUseText.SetActive(true);
		}
	}

	void OnFrameEquipedUpdate()
	{
		if(_itemResourcesBasic == null)
		{
			return;
		}
		// The equipped frame shows local text 1525 with the selected style; every other frame
		// shows 1526 with the unselected style.
		if(_itemResourcesBasic._code == UserDataManager.UserData.GetLeaderFrame())
		{
			_labelSelectButton.text = LocalTextData.GetLocalText(1525);
			_labelSelectButton.color = _selectColor;
			_spriteSelectButton.spriteName = _selectSpriteName;
		}
		else
		{
			_labelSelectButton.text = LocalTextData.GetLocalText(1526);
			_labelSelectButton.color = _unSelectColor;
			_spriteSelectButton.spriteName = _unSelectSpriteName;
		}
	}
	//---------------------------------------------------------------------------
	void OnSelectIndex(uint _selectIndex)
	{
		_objectLineEffect.SetActive(false);
		_itemSelectIndex = _selectIndex;
		// Code and selection are compared as numbers, so the selection must carry a code.
		if(_itemResourcesBasic != null && _itemResourcesBasic._code == _itemSelectIndex)
		{
			_objectLineEffect.SetActive(true);
		}
	}

	/// <summary>
	/// The passed value is ignored; the cell always reports its own code, the same as
	/// ColliderClick.
	/// </summary>
	void OnSelectTrigger(uint _uniqueIndex)
	{
		if(_itemResourcesBasic == null)
		{
			return;
		}
		_itemSelectIndex = (uint)_itemResourcesBasic._code;
		_objectEventTrigger.SendMessage("OnSelectItem", _itemSelectIndex);
	}
	//---------------------------------------------------------------------------
	public void ColliderClick()
	{
		if(_itemResourcesBasic == null)
		{
			return;
		}
		_itemSelectIndex = (uint)_itemResourcesBasic._code;
		_objectEventTrigger.SendMessage("OnSelectItem", _itemSelectIndex);
	}
	public void OnClickSelectLeaderFrame()
	{
		if(_itemResourcesBasic == null)
		{
			return;
		}
		_itemSelectIndex = (uint)_itemResourcesBasic._code;
		// Sends OnClickLeaderFrameButton instead of OnSelectItem, with the same code.
		_objectEventTrigger.SendMessage("OnClickLeaderFrameButton", _itemSelectIndex);
	}
}
