/*
 * Fills a recycled scrolling list with the guilds the player is waiting to join. Awake makes eight
 * hidden rows that send their events to the containing window. Each enable, or an UpdateGridItem
 * message, rebuilds the list from the pending guild ids, resets scrolling and shows an empty-list
 * label when nothing is left. The wrap content then asks OnInitializeItem to fill each visible row
 * from that list.
 */
using UnityEngine;
using System.Collections.Generic;

/*******************************************************************************
 * 
 * @file	PendingGridList.cs
 * @brief	가입을 대기 중인 길드 정보 그리드를 관리하는 클래스.
 *******************************************************************************/
public class PendingGridList : MonoBehaviour 
{
    public GameObject _objectPanel;
    public GameObject _objectcontain;
    public GameObject _objectNullLabel;

    private UIWrapContent               _uiWrapContent;
    private List<uint> _guildList;
    private List<GameObject>            _itemList       = new List<GameObject>();
    private int                         _maxGridItem    = 8;
    private List<GuildHomeBasic>        _itemSortList   = new List<GuildHomeBasic>();

    #region MonoBehaviour

    private void Awake()
    {
        _uiWrapContent = gameObject.GetComponent<UIWrapContent>();
        _uiWrapContent.onInitializeItem = OnInitializeItem;

        Transform parent = transform;

        for (int i = 0; i < _maxGridItem; ++i)
        {
            GameObject resourcesObject  = UnityEngine.Object.Instantiate( Resources.Load( "Prefabs/GuildGUI/GuildListGridItem", typeof( GameObject ) ) as GameObject , Vector3.zero , Quaternion.identity ) as GameObject;
            Transform resourceTransform = resourcesObject.transform;

            resourceTransform.parent        = parent;
            resourceTransform.localScale    = Vector3.one;
            resourceTransform.localPosition = Vector3.zero;

            // Row clicks go to _objectcontain, the pending window, not to this grid.
            resourcesObject.SendMessage("SetEventTrigger", _objectcontain);

            resourcesObject.SetActive(false);

            _itemList.Add(resourcesObject);
        }
    }

    private void OnEnable()
    {
        // The list is rebuilt on every enable, so it reflects the pending ids at the moment the
        // grid is shown.
        UpdateGridItem();
    }

    private void OnDisable()
    {
        _objectNullLabel.SetActive(false);
    }
    #endregion MonoBehaviour

    /** @brief  대기 중인 길드 그리드 전체 갱신 */
    private void UpdateGridItem()
    {
        _guildList = GuildManager.GetPendingGuildList();

        _itemSortList.Clear();

        for( int i = 0; i < _guildList.Count; ++i )
        {
            // An id with no loaded guild data is skipped, so the grid can show fewer rows than the
            // pending count in the counter.
            GuildHomeBasic homeBasic = GuildManager.GetGuildHomeByIndex( _guildList[i] );
            if( null == homeBasic )
            {
                continue;
            }
            _itemSortList.Add( homeBasic );
        }

        // With 3 guilds the range is -2 to 0. OnInitializeItem maps each index back to 0 to 2 with
        // Mathf.Abs.
        _uiWrapContent.minIndex = -(_itemSortList.Count -1);
        _uiWrapContent.maxIndex = 0;

        gameObject.SendMessage( "ResetChildPositions" );
        
        if( _objectPanel )
        {
            _objectPanel.SendMessage( "Init" );
        }

        // The empty label depends on resolved guilds, not on raw ids, so it also shows when ids
        // exist but none of them resolve.
        if( 0 == _itemSortList.Count )
        {
            _objectNullLabel.SetActive( true );
        }
        else
        {
            _objectNullLabel.SetActive( false );
        }
    }

    #region Event

    /// 컨텐츠 아이템이 설정되었을 때 발생하는 콜백
    private void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
    {
        // Early exit. OnInitializeItem is already pending but we're not active
        if (!gameObject.activeInHierarchy)
            return;

        int dataCount = _itemSortList.Count;
        int realIndex = Mathf.Abs(_realIndex);

        // Rows past the end of the list are hidden. Filled rows receive their guild through the
        // "SetPending" message.
        if (realIndex < dataCount)
        {
            _objectGrid.SetActive( true );
            _objectGrid.SendMessage( "SetPending" , _itemSortList[ realIndex ] );
        }
        else
        {
            _objectGrid.SetActive(false);
        }
    }

    #endregion Event
}
