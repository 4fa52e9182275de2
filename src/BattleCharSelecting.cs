/*
 * Shows a drag icon over a character and recolors the owner's sprites while the character is
 * selected. _spriteColorList holds the original sprite colors in the same order as
 * _tk2dSpriteList. It is captured on first enable or selection and restored on later enables and
 * on UnSelecting. Dead characters, and characters with no battle data, ignore selection changes.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleCharSelecting : MonoBehaviour 
{
	public string				_stringDragIconName;
	public string				_stringLockIconName;
	public Color				_selectingColor;
	public Color[]				_selectingSpriteListColor;
	public tk2dSprite[]			_tk2dSpriteList;
	public GameObject			_objectDragIcon;
	public tk2dSprite			_tk2dSpriteDragIcon;

	private bool				_ownerChar;
	private BattleCharData		_battleCharData;
	private List<Color>			_spriteColorList = new List<Color>();


	void OnEnable()
	{
		_objectDragIcon.SetActive(false);
	
		// The first enable records the original colors; later enables restore them, undoing any
		// tint left from a selection.
		if(_spriteColorList.Count == 0)
		{
			for(int i=0; i<_tk2dSpriteList.Length; ++i)
				_spriteColorList.Add (_tk2dSpriteList[i].color);
		}
		else
		{
			for(int i=0; i<_tk2dSpriteList.Length; ++i)
				_tk2dSpriteList[i].color = _spriteColorList[i];

		}
		_tk2dSpriteDragIcon.SetSprite(_stringDragIconName);
	}

	void SetOwner(bool _owner) 
	{
		_ownerChar = _owner;
	}

	void SetBattleCharData(BattleCharData _data) 
	{
		_battleCharData = _data;
	}

	void SetDeckOut()
	{
		SetSelectingHide();
	}

	void SetArenaTurnEndLock()
	{
		if(_objectDragIcon.activeInHierarchy)
		{
			// The drag icon stops flickering and switches to the lock sprite, but only while it is
			// visible.
			_objectDragIcon.SendMessage("OnStopFlicker", Color.white);
			_tk2dSpriteDragIcon.SetSprite(_stringLockIconName);
		}
	}

	void SetSelectingShow()
	{
		_objectDragIcon.SetActive(true);
	}

	void SetSelectingHide()
	{
		_objectDragIcon.SetActive(false);
	}

	void Selecting(bool _sequence)
	{
		if(_battleCharData == null || _battleCharData.IsDie())
			return;

		if(!_sequence)
			_objectDragIcon.SetActive(false);

		// Only the owner's characters are tinted, and not during sequence selection.
		if(_ownerChar && !_sequence)
		{
			if(_spriteColorList.Count == 0)
			{
				for(int i=0; i<_tk2dSpriteList.Length; ++i)
					_spriteColorList.Add (_tk2dSpriteList[i].color);
			}

			// _selectingSpriteListColor needs at least as many entries as _tk2dSpriteList, since
			// it is indexed in step with it.
			for(int i=0; i<_tk2dSpriteList.Length; ++i)
				_tk2dSpriteList[i].color = _selectingSpriteListColor[i];
		}
	}

	void UnSelecting()
	{
		if(_battleCharData == null || _battleCharData.IsDie())
			return;

		_objectDragIcon.SetActive(true);

		if(_ownerChar)
		{
			for(int i=0; i<_tk2dSpriteList.Length; ++i)
				_tk2dSpriteList[i].color = _spriteColorList[i];
		}
	}
}
