/*
 * Draws sort option buttons. Each item holds one CharSortType and sends it by name to its event
 * target when pressed. It redraws itself from a BattleReadyExtendInvenSortItemData that carries
 * the active sort type and direction.
 */
using UnityEngine;

public struct BattleReadyExtendInvenSortItemData
{
	public CharSortType _sortType;
	public bool _sortDescending;
	
	public BattleReadyExtendInvenSortItemData(CharSortType _type, bool _descending)
	{
		_sortType = _type;
		_sortDescending = _descending;
	}
}


public class BattleReadyExtendInvenSortItem : MonoBehaviour
{
	public CharSortType _sortType;	
	public GameObject _objectEventTrigger;
	public GameObject _objectBackground;
	public UILabel _labelTitle;
	
	public string _selectImage;
	public string _unSelectImage;
	public string _eventFunction;
	
	void SetSelectedCheck(BattleReadyExtendInvenSortItemData _itemData)
	{
		// The active item gets the selected sprite and an arrow for the direction: ▲ for
		// descending and ▼ for ascending. Other items get the unselected sprite and ▲.
		if (_itemData._sortType == _sortType)
		{
			_objectBackground.SendMessage("ChangeSpriteByName", _selectImage);
			// Only level and cost sorts set a title here; any other type keeps its current label
			// text.
			switch(_sortType)
			{
			case CharSortType.CIST_BATTLE_LEVEL:
				if (_itemData._sortDescending)
				{
					_labelTitle.text = LocalTextData.GetLocalText(34) + " ▲";	
				}
				else
				{
					_labelTitle.text = LocalTextData.GetLocalText(34) + " ▼";		
				}
				break;
				
			case CharSortType.CIST_BATTLE_COST:
				if (_itemData._sortDescending)
				{
					_labelTitle.text = LocalTextData.GetLocalText(167) + " ▲";	
				}
				else
				{
					_labelTitle.text = LocalTextData.GetLocalText(167) + " ▼";		
				}
				break;
			}
		}
		else
		{
			_objectBackground.SendMessage("ChangeSpriteByName", _unSelectImage);

			switch(_sortType)
			{
			case CharSortType.CIST_BATTLE_LEVEL:
				_labelTitle.text = LocalTextData.GetLocalText(34) + " ▲";	
				break;
				
			case CharSortType.CIST_BATTLE_COST:
				_labelTitle.text = LocalTextData.GetLocalText(167) + " ▲";	
				break;
			}
		}	
	}
	
	public void OnPressButton()
	{
		_objectEventTrigger.SendMessage(_eventFunction, _sortType);		
	}
}
