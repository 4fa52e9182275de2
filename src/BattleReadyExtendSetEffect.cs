/*
 * Drives the scrolling list of deck set effects. Awake creates _maxGridItem recycled item prefabs
 * under the UIWrapContent and points their triggers back here. OnEnable waits one frame, rebuilds
 * the list and scrolls to the top, and OnInitializeItem binds each recycled item to an entry as it
 * scrolls into view. Item clicks and presses arrive by SendMessage and are passed on to
 * _ownerWindow as set codes. The help tooltip is a shared object; the set code it shows is
 * remembered so closing it can release the highlight.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BattleReadyExtendSetEffect : MonoBehaviour
{
	public int _maxGridItem = 4;

	public GameObject _objectPanel;
	public GameObject _ownerWindow;
    public GameObject _objectNoneSetEffectLabel;
	
	private UIWrapContent _uiWrapContent;
	private List<CharDeckSetBasic> _itemInvenSetList;                                  // 화면 출력용.
    private List<CharDeckSetBasic> _itemDeckSetList = new List<CharDeckSetBasic>();    // 덱 세트 효과 계산용. 
	/// <summary>
	/// Code of the set whose tooltip is open; reset to 0 when the tooltip closes.
	/// </summary>
	private uint _selectTooltipSetCode;

	private GameObject _objectToolTip;
	
	void Awake()
	{
		_uiWrapContent = gameObject.GetComponent<UIWrapContent>();
		// UIWrapContent calls this for each item it positions, which is where list data is bound.
		_uiWrapContent.onInitializeItem = OnInitializeItem;
		
		Transform parentTransform = gameObject.transform;
		
		for (int i = 0; i < _maxGridItem; i++)
        {
			GameObject itemObject = Instantiate(Resources.Load("Prefabs/BattleReadyGUI/BattleReadyExtendSetEffectItem", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
			Transform itemTransform = itemObject.transform;
			
			itemTransform.parent = parentTransform;
			itemTransform.localScale = Vector3.one;
			itemTransform.localPosition = Vector3.zero;
			// Items send their select, press and release triggers back to this object.
			itemObject.SendMessage("SetEventTrigger", gameObject);
			
			// Starts hidden; OnInitializeItem shows only items that map to a list entry.
			itemObject.SetActive(false);
		}
        
        // Without the manager the tooltip stays null and OnSetEffectHelpTooltip does nothing.
        if(FindObjectManager.instance != null)
        {
            _objectToolTip = FindObjectManager.instance.GetObject("TeamSetEffectTooltip");
        }
	}
	
	void OnEnable()
	{
        _objectNoneSetEffectLabel.SetActive(false);
		StartCoroutine("EnableDelay");
	}
	
	IEnumerator EnableDelay()
	{
		// Defers the rebuild to the next frame instead of running it inside OnEnable.
		yield return null;
		
		// 현재 부대창의 세트효과를 확인한다.
		SortList();
		
		// 제일윗부분으로
		StartPosition(0);
	}

	void SortList()
	{
		// Stays null when there is no owner play data, which makes OnInitializeItem skip every
		// item.
		_itemInvenSetList = null;
        _itemDeckSetList.Clear();

		BattlePlayData battlePlayData = BattlePlayManager.GetOwnerPlayData();
		if(battlePlayData == null)
		{
			return;
		}
		
		List<CharDeckSetBasic> battleCharDeckSetList = battlePlayData.GetBattleCharDeckSetList();

        _itemInvenSetList = CharInvenManager.CreateDeckSetEffect(BattlePlayManager.IsTerritorialExpansion());

        for(int i = 0; i < _itemInvenSetList.Count; ++i)
        {
            // Collects the inventory set entries that the battle deck list also contains.
            if(battleCharDeckSetList.Contains(_itemInvenSetList[i]) == true)
            {
                _itemDeckSetList.Add(_itemInvenSetList[i]);
            }
        }

		if(_itemInvenSetList.Count == 0)
		{
			_objectNoneSetEffectLabel.SetActive(true);
		}
        else
        {
            _objectNoneSetEffectLabel.SetActive(false);
        }
        
		_uiWrapContent.minIndex = 0;
		// Five entries give indices 0 to 4; an empty list gives maxIndex -1.
		_uiWrapContent.maxIndex = _itemInvenSetList.Count - 1;
	}

    void StartPosition(int _position)
    {
        gameObject.SendMessage("ResetChildPositions");

        if(_objectPanel)
        {
            _objectPanel.SendMessage("Init");
            // Scroll offset is position times item height, so position 0 is the top.
            _objectPanel.SendMessage("SetMovePanel", (float)(_position * _uiWrapContent.itemSize));
        }
    }

	void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
	{   
        if(gameObject.activeInHierarchy == false)
        {
            return;
        }

        if(_itemInvenSetList == null)
        {
            return;
        }
        
        int listCount = _itemInvenSetList.Count;
        // Abs maps a negative real index, such as -2, to entry 2; indices past the list end hide
        // the item.
        int index = Mathf.Abs(_realIndex);
        if(index < listCount)
        {
            _objectGrid.SetActive(true);
            _objectGrid.SendMessage("SetCharDeckSetBasic", _itemInvenSetList[index]);
        }
        else
        {
            _objectGrid.SetActive(false);
        }
	}

	void OnSelectTrigger(uint _uniqueIndex)
	{
        // 1. 현재공격 혹은 방어때 적용된 세트 효과를 확인을 한번 해준다.
        CharDeckSetBasic charDeckSetBasic = CharDeckSetData.GetDeckSetBasicByCode((int)_uniqueIndex);
        if(charDeckSetBasic == null)
        {
            return;
        }

        List<int> deckArrayList = CharDeckSetData.GetDeckArrayListBySetCode((int)_uniqueIndex, BattlePlayManager.GetOwnerBattleCharList());
        if(deckArrayList == null)
        {
            return;
        }
        
        // Asks the owner to sort characters only when the set is incomplete, for example 2 of 3
        // members in the deck.
        if(deckArrayList.Count < charDeckSetBasic._charCodeList.Count)
        {
            _ownerWindow.SendMessage("OnSetEffectCharSort", (int)_uniqueIndex);
        }
	}
	
	void OnSelectTriggerPress(uint _uniqueIndex)
	{
		_ownerWindow.SendMessage("OnOwnerDeckSetEffectShow", (int)_uniqueIndex);
	}

	void OnSelectTriggerRelease(uint _uniqueIndex)
	{
		_ownerWindow.SendMessage("OnOwnerDeckSetEffectHide");
	}

    void OnSetEffectHelpTooltip(CharDeckSetBasic _charDeckSetBasic)
    {
        if(_charDeckSetBasic == null)
        {
            return;
        }

        if(_objectToolTip != null)
        {
            // Stored so OnCloseToolTip can send the matching release.
            _selectTooltipSetCode = (uint)_charDeckSetBasic._code;
            
            _objectToolTip.SetActive(true);
            _objectToolTip.SendMessage("SetEventTrigger", gameObject);
            _objectToolTip.SendMessage("SetCharDeckSetBasic", _charDeckSetBasic);
        }
    }

    void OnCloseToolTip()
    {
        // Closing the tooltip ends the press highlight exactly as a release on that set would.
        OnSelectTriggerRelease(_selectTooltipSetCode);
        _selectTooltipSetCode = 0;
    }
}
