/*
 * Fills the guild battle season reward table with a recycled scrolling list and scrolls it to the
 * player's current reward tier. Awake reads the reward list, creates enough hidden rows for
 * scrolling and hooks the wrap content's callback. Each OnEnable reloads the current tier, sets
 * the index range, scrolls and refreshes all rows. OnInitializeItem sends each visible row the
 * current tier index before its reward data, so the row can highlight itself.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SmallGuildBattleSeasonRewardGridList : MonoBehaviour 
{
    public GameObject _objectPanel;

    private UIWrapContent                           _uiWrapContent;
    private List<GuildBattleRewardBasic>            _itemBasicList;
    private GuildBattleRewardBasic                  _currentRewardBasic;

    private UIPanel                                 _uiPanel;
    private int                                     _maxGridItem    = 6;
    #region MonoBehaviour

    private void Awake()
    {
        _itemBasicList          = GuildInfoData.GuildBattleRewardBasicList();

        _uiWrapContent          = gameObject.GetComponent<UIWrapContent>();
        _uiWrapContent.onInitializeItem = OnInitializeItem;

        // At least 6 rows are made, or half the reward count plus one if that is larger: 20
        // rewards make 11 rows, while 4 rewards keep 6.
        _maxGridItem = Mathf.Max( _maxGridItem , (int)( _itemBasicList.Count*0.5f ) + 1);

        Transform parent        = transform;

        for (int i = 0; i < _maxGridItem; ++i)
        {
            GameObject resourcesObject      = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/GuildGUI/GuildBattleSeasonRewardItem", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
            Transform resourceTransform     = resourcesObject.transform;

            resourceTransform.parent        = parent;
            resourceTransform.localScale    = Vector3.one;
            resourceTransform.localPosition = Vector3.zero;

            resourcesObject.SetActive(false);
        }
    }


    private void OnEnable()
    {
        if( _itemBasicList == null)
        {
            _itemBasicList      = GuildInfoData.GuildBattleRewardBasicList();
        }

        // The current tier is read on every enable. Without one, the list starts at the top.
        _currentRewardBasic     = GuildWarManager.GetCurrentRankRewardBasic();

        int position = 0;
        if( null != _currentRewardBasic )
        {
            // The position is the tier's _index minus 1 and is used as a row offset, so an _index
            // of 3 scrolls to offset 2.
            position = _currentRewardBasic._index - 1;
        }
        
        // With N rewards the range is -(N-1) to 0, and OnInitializeItem maps each index back with
        // Mathf.Abs.
        _uiWrapContent.minIndex = -( _itemBasicList.Count - 1 );
        _uiWrapContent.maxIndex = 0;

        StartPosition( position );
        
        _uiWrapContent.UpdateAllItem();
    }
    #endregion MonoBehaviour

    private void StartPosition( int _position)
    {
        gameObject.SendMessage("ResetChildPositions");

        if (_objectPanel)
        {
            if( _uiPanel == null )
            {
                // The panel component is fetched once and then cached.
                _uiPanel        = GameUtil.GetSafeComponent<UIPanel>( _objectPanel );
            }

            float viewSize  = _uiPanel.GetViewSize().y;

            float contentSize = _itemBasicList.Count * _uiWrapContent.itemSize;

            _objectPanel.SendMessage("Init");
            // The scroll is capped at content size minus view size. With 10 rewards of size 100
            // and a 400 view, position 8 asks for 800 but scrolls to 600, which keeps the last
            // rows at the bottom of the view.
            _objectPanel.SendMessage("SetMovePanel", Mathf.Min(contentSize - viewSize, _position * _uiWrapContent.itemSize) );
        }
    }

    #region Event

    /// 컨텐츠 아이템이 설정되었을 때 발생하는 콜백
    private void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
    {
        if( _itemBasicList == null )
        {
            return;
        }

        // Early exit. OnInitializeItem is already pending but we're not active
        if (!this.gameObject.activeInHierarchy)
            return;

        int dataCount = _itemBasicList.Count;
        int realIndex = Mathf.Abs(_realIndex);

        if (realIndex < dataCount)
        {
            _objectGrid.SetActive( true );

            // The tier index is sent first because the row compares against it when it receives
            // its reward data.
            if( null!= _currentRewardBasic)
            {
                _objectGrid.SendMessage("CurrentBasicIndex", _currentRewardBasic._index );
            }
            _objectGrid.SendMessage("SetGuildBattleSeasonRewardBasic", _itemBasicList[ realIndex ] );
        }
        else
        {
            // Rows past the end of the reward list are hidden.
            _objectGrid.SetActive(false);   
        }
    }
    #endregion Event
}
