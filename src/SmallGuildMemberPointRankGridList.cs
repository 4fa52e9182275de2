/*
 * Drives the scrolling guild war ranking screens: a point ranking of members inside the user's own
 * guild, and a guild ranking with the user's own guild shown apart. Each grid list creates six
 * pooled rows under a UIWrapContent and answers its onInitializeItem callback by mapping the real
 * index to a list entry, which it sends to the row by method name. The member list builds and
 * ranks its entries on each enable from GuildManager data, while the guild list reads
 * GuildWarManager's top ranking list. SmallGuildRankingContain hides both parts, then shows them
 * again once any needed server requests call back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pairs a guild member with the display rank that SortList assigns.
/// </summary>
public class GuildMemberPointRankBasic
{
    public int _rank;
    public GuildMemberBasic _memberBasic;

    public GuildMemberPointRankBasic( GuildMemberBasic _memberBasic )
    {
        this._memberBasic = _memberBasic;
    }

    public long GetSortValue()
    {
        return _memberBasic.GetSortValue();
    }
}

public class SmallGuildMemberPointRankGridList : MonoBehaviour {

    public GameObject _objectPanel;
    public GameObject _objectGuildWindow;


    UIWrapContent _uiWrapContent;
    UIPanel _uiPanel;
    /// <summary>
    /// Number of pooled row objects; the wrap content recycles these rows while scrolling instead
    /// of creating one per member.
    /// </summary>
    int _maxGridItem = 6;
    List<GuildMemberPointRankBasic> _itemSortList = new List<GuildMemberPointRankBasic>();


	void Awake () {
        _uiWrapContent = gameObject.GetComponent<UIWrapContent>();
        // Routes the wrap content's row refresh callback to OnInitializeItem, which fills rows
        // from _itemSortList.
        _uiWrapContent.onInitializeItem = OnInitializeItem;

        Transform _transform = transform;
        for( int i = 0; i < _maxGridItem; i++ )
        {
            GameObject _object = Instantiate(Resources.Load("Prefabs/GuildGUI/GuildMemberPointRankItem", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
            Transform _childTransform = _object.transform;
            _childTransform.parent = _transform;
            _childTransform.localScale = Vector3.one;
            _childTransform.localPosition = Vector3.zero;
            // Each row gets the guild window as its click target for showing a player card.
            _object.SendMessage("SetEventTrigger", _objectGuildWindow);
            // Rows stay hidden until OnInitializeItem finds an entry for them.
            _object.SetActive( false );
        }
	}

    void OnEnable()
    {
        // Rebuilds the ranking on every enable; with no guild home or no member list the previous
        // entries are kept.
        GuildHomeBasic _homeBasic = GuildManager.GetMyGuildHomeInfo();
        if (_homeBasic == null)
            return ;
        if (_homeBasic.GetMemberBasicList() == null)
            return ;

        SortList( _homeBasic );
    }


    /// <summary>
    /// Orders by descending sort value, because y is compared to x.
    /// </summary>
    static Comparison<GuildMemberPointRankBasic> compare = (x, y) =>
    {
        return y.GetSortValue().CompareTo(x.GetSortValue());
    };

    void SortList( GuildHomeBasic _homeBasic )
    {
        List<GuildMemberBasic> _memberList = _homeBasic.GetMemberBasicList();
        _itemSortList.Clear();
        for (int i = 0, max = _memberList.Count; i < max; ++i)
        {
            if (_memberList[i] == null)
                continue;

            // Sort values are prepared by SortUtil before sorting; null members are skipped and
            // get no row.
            SortUtil.SetGuildBattleMemberPointRankSortValue( _memberList[i] );
            _itemSortList.Add(new GuildMemberPointRankBasic(_memberList[i]));
        }

        if (_itemSortList.Count > 0)
            _itemSortList.Sort(compare);

        // Equal points share a rank, and the next lower point takes the next number. For points
        // 500, 500, 300 in list order the ranks are 1, 1, 2; a point not below the previous one
        // keeps the current rank.
        int tempRank = 1;
        int tempPrePoint = 0;
        for (int i = 0, max = _itemSortList.Count; i < max; ++i)
        {
            if (tempPrePoint > _itemSortList[i]._memberBasic.GetGuildBattlePoint())
                _itemSortList[i]._rank = ++tempRank;
            else
                _itemSortList[i]._rank = tempRank;

            tempPrePoint = _itemSortList[i]._memberBasic.GetGuildBattlePoint();
        }

        // Real indices run from 0 down to -(Count-1), so three entries give minIndex -2, and
        // OnInitializeItem maps them back with Mathf.Abs.
        _uiWrapContent.minIndex = -(_itemSortList.Count - 1);
        _uiWrapContent.maxIndex = 0;

        // The reset runs before UpdateAllItem, which then refills every row from the new list.
        StartPosition(0);
        _uiWrapContent.UpdateAllItem();
    }

    void StartPosition( int _position )
    {
        gameObject.SendMessage("ResetChildPositions");
        if (_objectPanel)
            _objectPanel.SendMessage("Init");
    }

    void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
    {
        // Callbacks that arrive while the list is inactive are ignored.
        if (!gameObject.activeInHierarchy)
            return;

        int _count = _itemSortList.Count;
        // Example: real index -4 reads entry 4, and a position at or past the count hides the row.
        int _realPos = Mathf.Abs(_realIndex);

        if (_realPos < _count)
        {
            _objectGrid.SetActive(true);
            _objectGrid.SendMessage("SetGuildMemberPointRankBasic", _itemSortList[_realPos]);
        }
        else {
            _objectGrid.SetActive(false);
        }
    }
}

public class SmallGuildRankingContain : MonoBehaviour
{
    public GameObject _objectMyGuildItem;
    public GameObject _objectGrid;

    /// <summary>
    /// Set on quit so OnDisable skips hiding while the application shuts down.
    /// </summary>
    bool _applicationQuit = false;

    void OnApplicationQuit()
    { _applicationQuit = true; }

    void OnDisable()
    {
        if (_applicationQuit)
            return;
        // Also skipped when LoadingManager.IsNotChangeLevel() is true; otherwise disabling hides
        // both parts.
        if (LoadingManager.IsNotChangeLevel())
            return;
        UnSelectWindow();
    }

    void SelectWindow()
    {
        // Both parts are hidden first and reappear only from their callbacks, so old content is
        // not shown while a request is pending.
        UnSelectWindow();

        // When this check is true, the own guild entry is requested from the server with
        // SetMyGuildRankingItem as the callback; otherwise the stored entry is shown at once.
        if (GuildWarManager.IsOwnerGuildRankingSync())
        {
            WebServerModule.instance.Request(new TargetGuildwarRankingRequest(GuildManager.GetGuildMyInfoPlayerPrefs().GetGuildIndex(), SetMyGuildRankingItem));
        }
        else
            SetMyGuildRankingItem();

        if (GuildWarManager.IsTotalGuildRankingSync())
        {
            WebServerModule.instance.Request(new GuildwarRankingListRequest(OnCompleteGuildTopRankingList));
        }
        else
            OnCompleteGuildTopRankingList();
    }

    void OnCompleteGuildTopRankingList()
    {
        _objectGrid.SetActive(true);
    }
    
    void UnSelectWindow()
    {
        _objectMyGuildItem.SetActive(false);
        _objectGrid.SetActive(false);
    }

    void SetMyGuildRankingItem()
    {
        // With no owner entry the item stays hidden.
        if (GuildWarManager.GetOwnerGuildRankingBasic() != null)
        {
            _objectMyGuildItem.SetActive(true);
            _objectMyGuildItem.SendMessage("SetOwnerGuildwarRankingBasic", GuildWarManager.GetOwnerGuildRankingBasic());
        }
    }
}

public class SmallGuildRankingGridList : MonoBehaviour
{
    public GameObject _objectPanel;
    public GameObject _objectGuildWindow;

    UIWrapContent _uiWrapContent;

    List<GuildwarRankingBasic> _itemBasicList;

    int _maxGridItem = 6;

    void Awake()
    {
        _uiWrapContent = gameObject.GetComponent<UIWrapContent>();
        _uiWrapContent.onInitializeItem = OnInitializeItem;

        Transform _transform = transform;
        for (int i = 0; i < _maxGridItem; i++)
        {
            GameObject _object = Instantiate(Resources.Load("Prefabs/GuildGUI/GuildBattleRankingItem", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
            Transform _childTransform = _object.transform;
            _childTransform.parent = _transform;
            _childTransform.localScale = Vector3.one;
            _childTransform.localPosition = Vector3.zero;
            _object.SendMessage("SetEventTrigger", _objectGuildWindow);

            _object.SetActive(false);
        }
    }

    void OnEnable()
    {
        // Reads the top ranking list again on each enable.
        _itemBasicList = GuildWarManager.GetGuildwarTopRankingList();

        // Same index mapping as the member list: real indices 0 down to -(Count-1).
        _uiWrapContent.minIndex = -(_itemBasicList.Count - 1);
        _uiWrapContent.maxIndex = 0;

        int _postion = 0;

        StartPosition( _postion );
        _uiWrapContent.UpdateAllItem();
    }

    void StartPosition(int _position)
    {
        gameObject.SendMessage("ResetChildPositions");
        if (_objectPanel)
            _objectPanel.SendMessage("Init");
    }

    void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
    {
        // No rows are filled before the list has been read.
        if (_itemBasicList == null)
            return;
        if (!gameObject.activeInHierarchy)
            return;

        int _count = _itemBasicList.Count;
        int _realPos = Mathf.Abs((int)_realIndex);

        if (_realPos < _count)
        {
            _objectGrid.SetActive(true);
            _objectGrid.SendMessage("SetGuildwarRankingBasic", _itemBasicList[_realPos]);
        }
        else
        {
            _objectGrid.SetActive(false);
        }
    }
}

public class SmallGuildRankingGridListItem : MonoBehaviour
{
    public UILabel _labelRank;
    public UILabel _labelName;
    public UILabel _labelPoint;
    public Vector3 _iconPos;
    public Vector3 _iconScale;

    GameObject _objectIcon;

    GameObject _objectEventTrigger;
    GuildwarRankingBasic _basic = null;

    void SetEventTrigger(GameObject _object)
    { _objectEventTrigger = _object; }

    void CreateIcon()
    {
        if (_objectIcon == null)
        {
            _objectIcon = Instantiate(Resources.Load("Prefabs/Icon/GuildIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
            Transform _transform = _objectIcon.transform;
            _transform.parent = transform;
            _transform.localPosition = _iconPos;
            _transform.localScale = _iconScale;
            _objectIcon.SetActive(false);
        }
    }

    void SetOwnerGuildwarRankingBasic(GuildwarRankingBasic _basic)
    {
        // A null entry is ignored here and keeps the last shown entry, whereas
        // SetGuildwarRankingBasic would clear _basic.
        if (_basic == null)
            return;

        SetGuildwarRankingBasic(_basic);
    }

    void SetGuildwarRankingBasic( GuildwarRankingBasic _guildwarRankingBasic )
    {
        _basic = _guildwarRankingBasic;
        if (_basic == null)
            return;

        CreateIcon();
        if (_objectIcon != null)
        {
            GuildMarkBasic _guildMarkBasic = GuildInfoData.GetGuildMarkBasicByIndex(_basic._guildMark);
            GuildInfoBasic _guildInfoBasic = GuildInfoData.GetGuildInfoBasicByLevel(_basic._guildLevel);

            if (_guildMarkBasic != null)
            {
                _objectIcon.SetActive(true);
                _objectIcon.SendMessage("SetGuildMarkBasic", _guildMarkBasic);
                _objectIcon.SendMessage("OnColliderEnabled", false);
                _objectIcon.SendMessage("SetUniqueIndex", (uint)_guildMarkBasic._index);

                // The mark line is sent only when the guild level has an info entry.
                if (_guildInfoBasic != null)
                {
                    _objectIcon.SendMessage("SetMarkLine", _guildInfoBasic._markLineName);
                }
            }
        }

        // Rank 0 is shown as "-".
        if (_basic._guildRank == 0)
        {
            _labelRank.text = "-";
        }
        else {
            _labelRank.text = _basic._guildRank.ToString();
        }

        _labelName.text = _basic._guildName;
        _labelPoint.text = _basic._guildPoint.ToString();
        gameObject.SendMessage("Sort");
    }

    public void OnClickInfo()
    {
        if (_basic == null)
            return;
        if (_objectEventTrigger  != null && _objectEventTrigger.activeInHierarchy )
        {
            GuildHomeBasic _guildHomeBasic = GuildManager.GetGuildHomeByIndex(_basic._guildIndex);
            // A guild not yet cached gets a placeholder home that holds only its index. It is
            // inserted into GuildManager so the info window has an entry to open.
            if (_guildHomeBasic == null)
            {
                _guildHomeBasic = new GuildHomeBasic(_basic._guildIndex, string.Empty, string.Empty, string.Empty, 0, 0, 1, 0);
                GuildManager.InsertGuildHome(_guildHomeBasic, false);
            }
            _objectEventTrigger.SendMessage("ShowGuildInfoByData", new ShowGuildInfoData(_guildHomeBasic,null,false));
        }
    }
}
