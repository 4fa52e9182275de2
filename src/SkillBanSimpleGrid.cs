/*
 * A scrolling grid of the buffs banned in the current battle mode. Awake builds seven icons under
 * a UIWrapContent, fills the buff list and resets the scroll position. The wrap content then calls
 * OnInitializeItem to bind icons to list entries. A tapped icon reports its list index back to
 * OnSelectTrigger, which shows a tooltip.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillBanSimpleGrid : MonoBehaviour
{
	public GameObject _objectPanel;
	
	UIWrapContent	_uiWrapContent;
	
	int _maxGridItem = 7;
	public Vector3 _iconScale = new Vector3(0.8f, 0.8f, 1.0f);
	
	List<BuffBasic> _buffBaiscList = new List<BuffBasic>();
	
	void Awake()
	{
		_uiWrapContent = gameObject.GetComponent<UIWrapContent>();
		_uiWrapContent.onInitializeItem = OnInitializeItem;
		
		Transform _thisT = gameObject.transform;
		
		for(int i = 0, size = _maxGridItem; i < size; i++)
		{
			GameObject _child = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Icon/BuffIcon", typeof(GameObject)), Vector3.zero, Quaternion.identity);
			Transform _tempT = _child.transform;
			_tempT.parent = _thisT;
			_tempT.localScale = _iconScale;
		}
		
		SortList();
	}
	
	void SortList()
	{
		BanBuffBasic banBuffBasic = BanBuffInfoData.GetBanBuffBasicByBattleModeType( BattlePlayManager.GetBattleModeType() );
		// With no ban data for the mode the list stays empty and the wrap indices are not set
		// here.
		if( banBuffBasic == null )
			return;

		for( int i = 0, count = banBuffBasic._uiBanBuffCode.Count; i < count; ++i )
			_buffBaiscList.Add( BuffInfoData.GetBuffBasicByCode( banBuffBasic._uiBanBuffCode[ i ] ) );

		_uiWrapContent.minIndex = 0;
        // An empty list gives a maxIndex of -1.
        _uiWrapContent.maxIndex = _buffBaiscList.Count - 1;

        StartPosition(0);
	}
	
	void StartPosition(int _position)
	{
		gameObject.SendMessage("ResetChildPositions");
		
		if(_objectPanel)
		{
			_objectPanel.SendMessage("Init");
            // The panel moves by position times item size, e.g. position 3 with an item size of
            // 100 gives 300.
            _objectPanel.SendMessage("SetMovePanel", (float)(_position * _uiWrapContent.itemSize));
		}
	}
	
	void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
	{
		if(!gameObject.activeInHierarchy)
		{
			return;
		}
		if(_buffBaiscList == null)
		{
			return;
		}
		
		// Indices past the end of the list hide the icon, and the index sent as the unique index
		// comes back in OnSelectTrigger.
		int _index = Mathf.Abs(_realIndex);
		
		if(_index < _buffBaiscList.Count)
		{
			_objectGrid.SetActive(true);
			_objectGrid.SendMessage("SetBuffBasic", _buffBaiscList[_index]);
			_objectGrid.SendMessage("SetEventTrigger", gameObject);
            _objectGrid.SendMessage("SetUniqueIndex", (uint)_index);
		}
		else
		{
			_objectGrid.SetActive(false);
		}
	}
	
    void OnSelectTrigger(uint _index)
    {
        if (_buffBaiscList == null)
        {
            return;
        }

        if (_buffBaiscList[(int)_index] == null)
        {
            return;
        }
        if (FindObjectManager.instance != null)
        {
            FindObjectManager.instance.SetBuffTooltip(new SkillBuffTooltipData(_buffBaiscList[(int)_index]));
        }
    }

}
