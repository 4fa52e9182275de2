/*
 * Drives a UIWrapContent list of guild-level previews using six reused row objects. Awake creates
 * the rows and hooks up OnInitializeItem. OnEnable reads the player's guild level, loads the level
 * table once, and scrolls to the row whose level matches. OnInitializeItem maps each wrap index to
 * a table entry and sends the row both that entry and the player's level.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuildLevelPrevList : MonoBehaviour
{
    public GameObject _objectPanel;              // 전체 Drag Panel 

    /// <summary>
    /// Number of pooled rows; the wrap content recycles them across every table entry.
    /// </summary>
    int _maxGridItem = 6;
    UIWrapContent _uiWrapContent;
    List<GuildInfoBasic> _itemBasicList;       // 해당 길드 레벨 기본 정보 

    // 현재 자신의 길드 레벨
    int _guildLevel = 0;
    private UIPanel _uiPanel;


    void Awake()
    {
        _uiWrapContent = gameObject.GetComponent<UIWrapContent>();
        _uiWrapContent.onInitializeItem = OnInitializeItem;

        Transform cacheTransform = transform;
        GameObject itemObject;
        for (int i = 0; i < _maxGridItem; ++i)
        {
            itemObject = Instantiate(Resources.Load("Prefabs/GuildGUI/GuildLevelPrevItem", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
            Transform itemTransform = itemObject.transform;
            itemTransform.parent = cacheTransform;
            itemTransform.localScale = Vector3.one;
            itemTransform.localPosition = Vector3.zero;
            itemObject.SetActive(false);
        }
    }

    void OnEnable()
    {
        // 가입 유무 체크 
        GuildHomeBasic guildBasic = GuildManager.GetMyGuildHomeInfo();
        // With no guild, _guildLevel keeps its earlier value (0 at first), and the search below
        // may then match no row.
        if (guildBasic != null)
        {
            _guildLevel = guildBasic.GetLevel();
        }

        // 가입시 스타트 셀 위치를 이동 시키기.
        if (_itemBasicList == null)
        {
            _itemBasicList = GuildInfoData.GetGuildInfoBasicList();
            // Table entry i sits at real index -i, so the range -(Count-1)..0 covers every entry;
            // for example, 10 levels give -9..0.
            _uiWrapContent.minIndex = -(_itemBasicList.Count-1);
            _uiWrapContent.maxIndex = 0;
        }
        int _prevStartPosition = 0;

        // 현재 위치할 시작 위치 포지션 찾기. 
        for(int i = 0, iMax = _itemBasicList.Count; i < iMax; ++i)
        {
            // The loop does not break, so with duplicate levels the last match wins; with no match
            // the list starts at entry 0.
            if (_itemBasicList[i]._guildLevel == _guildLevel)
                _prevStartPosition = i;
        }

        StartPosition(_prevStartPosition);
    }

    void StartPosition(int _position)
    {
        gameObject.SendMessage("ResetChildPositions");
        if (_objectPanel)
        {
            if(_uiPanel == null)
                _uiPanel = GameUtil.GetSafeComponent<UIPanel>( _objectPanel );
            float dragPanelSize = _uiPanel.GetViewSize().y;

            // Total content height, the number of entries times the row size.
            float maxSize = _itemBasicList.Count * _uiWrapContent.itemSize;

            _objectPanel.SendMessage("Init");
            // The offset is capped at content minus view so the last page does not overshoot. For
            // example, 10 rows of 100 in a 400-high view: row 8 asks for 800, which is capped to
            // 600.
            _objectPanel.SendMessage("SetMovePanel",Mathf.Min(maxSize - dragPanelSize,_position * _uiWrapContent.itemSize));
        }
    }

    void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
    {
        if (!gameObject.activeInHierarchy)
            return;
        int maxListCount = _itemBasicList.Count;
        // Abs turns the negative real index back into a list position.
        int currentListIndex = Mathf.Abs(_realIndex);

        if (currentListIndex < maxListCount)
        {
            _objectGrid.SetActive(true);
            _objectGrid.SendMessage("SetGuildLevelPrevInfoByBasic", _itemBasicList[currentListIndex]);
            _objectGrid.SendMessage("SetOwnerGuildLevel", _guildLevel);
        }
        else
            _objectGrid.SetActive(false);
    }
}
