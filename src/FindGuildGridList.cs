/*
 * Fills a recycled scrolling list of guilds. Awake creates a fixed pool of row objects under this
 * transform, and the wrap component calls OnInitializeItem to bind a row whenever one needs
 * content. UpdateGridList rebuilds _itemBasicList from GuildManager's find list, skipping guilds
 * already requested and indexes with no data, then sets the index range and resets row positions.
 * A null label is shown when no guild remains.
 */
using UnityEngine;
using System.Collections.Generic;

public class FindGuildGridList : MonoBehaviour {

    public GameObject _objectPanel;
    public GameObject _objectcontain;
    public GameObject _objectNullLabel;

    UIWrapContent _uiWrapContent;
    List<GameObject> _itemList = new List<GameObject>();
    List<GuildHomeBasic> _itemBasicList = new List<GuildHomeBasic>();
  
    /// <summary>
    /// Number of row objects created once in Awake and reused for every list entry.
    /// </summary>
    int _maxGridItem = 8;

    void Awake()
    {
        _uiWrapContent = this.gameObject.GetComponent<UIWrapContent>();
        _uiWrapContent.onInitializeItem = new UIWrapContent.OnInitializeItem(OnInitializeItem);

        Transform tm = this.transform;

        for (int i = 0; i < _maxGridItem; i++)
        {
            GameObject _item = Instantiate(Resources.Load("Prefabs/GuildGUI/GuildListGridItem", typeof(GameObject)) as GameObject,
                                          new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
            Transform _tempTran = _item.transform;
            _tempTran.parent = tm;
            _tempTran.localScale = Vector3.one;
            _tempTran.localPosition = Vector3.zero;
            // Each row is told to send its events to _objectcontain.
            _item.SendMessage("SetEventTrigger", _objectcontain);
            _item.SetActive(false);
            _itemList.Add(_item);
        }
    }

    void OnDisable()
    {
        _objectNullLabel.SetActive(false);
    }

    void UpdateGridList()
    {
        _itemBasicList.Clear();
        _objectNullLabel.SetActive(false);

        List<uint> guildIndexList = GuildManager.GetFindGuildIndexList();
        for (int i = 0; i < guildIndexList.Count; i++)
        {
            // 리스트에 이미 요청한 길드이면 넘어갑니다.
            if (GuildManager.isPendingGuild(guildIndexList[i]) == true)
                continue;

            GuildHomeBasic _item = GuildManager.GetGuildHomeByIndex(guildIndexList[i]);

            if (_item == null)
            {
                continue;
            }
            _itemBasicList.Add(_item);
        }
        // Indexes run from 0 down to -(count - 1); for example, 5 guilds give minIndex -4 and
        // maxIndex 0.
        _uiWrapContent.minIndex = -(_itemBasicList.Count - 1);
        _uiWrapContent.maxIndex = 0;

        this.gameObject.SendMessage("ResetChildPositions");

        if (_objectPanel)
        {
            _objectPanel.SendMessage("Init");
        }

        if (_itemBasicList.Count == 0)
        {
            _objectNullLabel.SetActive(true);
        }
    }

     void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
     {
         // Rows are left untouched while this list is inactive in the hierarchy.
         if (this.gameObject.activeInHierarchy == false)
         {
             return;
         }

         int _count = _itemBasicList.Count;
         // Real indexes are zero or negative here, so their absolute value is the position in
         // _itemBasicList; a row past the end is hidden.
         int _realCount = Mathf.Abs(_realIndex);

         if (_realCount < _count)
         {
             _objectGrid.SetActive(true);
             _objectGrid.SendMessage("SetFindGuild", _itemBasicList[_realCount]);
         }
         else
         {
             _objectGrid.SetActive(false);
         }
     }
   
}
