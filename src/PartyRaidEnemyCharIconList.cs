/*
 * Scrolling list of party raid enemy character icons. Each sort entry wraps a character code and
 * level into battle data and flags it as a boss when the character's first skill is marked as one.
 * UIWrapContent recycles four grid rows of nine icons: Awake builds the rows, Initialize takes the
 * sort list and sets the scroll range, and OnInitializeItem fills each row as it comes into view.
 * Clicking an icon opens the card modal window for that character.
 */
using UnityEngine;
using System.Collections.Generic;

public struct PartyRaidEnemyCharSortData
{
    public bool _isBoss;
    public SimpleBattleData _charData;
    
    public PartyRaidEnemyCharSortData(int _charCode, int _charLevel) {
        // Only code and level are set; every other stat passed in is zero.
        _charData = new SimpleBattleData(_charCode, (short)_charLevel, 0, 0, 0, 0, 0, 0, 0, 0, 0, false, 0, 0);
        _isBoss = false;

        CharBasic basic = CharInfoData.GetCharBasicByCode(_charData._code);
        if(basic != null)
        {
            var skillBasic = SkillInfoData.GetSkillBasicByCode(basic.GetSkillCode(0));
            // An entry is a boss only when the character exists and its skill at slot 0 has a
            // nonzero _isBoss.
            _isBoss = (skillBasic != null && skillBasic._isBoss != 0);
        }
    }
}

public class PartyRaidEnemyCharIconList : MonoBehaviour {
    public GameObject _objectCardModalWindow;
    public GameObject _objectPanel;
    
    private UIWrapContent _uiWrapContent;
    private List<PartyRaidEnemyCharSortData> _itemSortList;
    private List<GridItemListOut> _itemList = new List<GridItemListOut>();
    
    /// <summary>
    /// Four reused rows, each from a prefab holding nine icons, matching _itemInMaxItem.
    /// </summary>
    private int _maxGridItem = 4;
    private int _itemInMaxItem = 9;
    

    private void Awake() {
        _uiWrapContent = gameObject.GetComponent<UIWrapContent>();
        _uiWrapContent.onInitializeItem = OnInitializeItem;
        
        Transform trans = gameObject.transform;
        for (int i = 0; i < _maxGridItem; i++) {
            GameObject obj = Instantiate(Resources.Load("Prefabs/PartyRaid/PartyRaidSimpleCharIcon_x9", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
            Transform objTransform = obj.transform;
            objTransform.parent = trans;
            objTransform.localScale = Vector3.one;
            objTransform.localPosition = Vector3.zero;
            
            GridItemListOut list = GameUtil.GetSafeComponent<GridItemListOut>(obj);
            for (int j = 0; j < list.GetCount(); j++)
            {
                GameObject listObject = list.GetItem(j);
                if(listObject == null) {
                    continue;
                }

                // Each icon gets this object as its main window, so its clicks reach
                // OnCharIconClick.
                listObject.SendMessage("SetMainWindow", gameObject);
            }
            
            _itemList.Add(list);
        }
    }
    
    private void Initialize(List<PartyRaidEnemyCharSortData> _sortList) {
        _itemSortList = _sortList;
        // Row indexes run from minIndex up to 0. minIndex is -(count/9 + 1): 20 entries give -3,
        // so rows -3..0. Even 18 entries give -3, one row past the full ones.
        _uiWrapContent.minIndex = -(_itemSortList.Count / _itemInMaxItem + 1);
        _uiWrapContent.maxIndex = 0;
        
        int startPosition = 0;
        StartPosition(startPosition);
    }
    
    private void StartPosition(int _position) {
        gameObject.SendMessage("ResetChildPositions");
        if(_objectPanel) {
            _objectPanel.SendMessage("Init");
        }
        _uiWrapContent.UpdateAllItem();
    }
   
    // 뒤로가기 설정
    private void OnEnable() {
        BackButtonManager.OpenWindow(gameObject);
    }
    
    private void OnDisable() {
        BackButtonManager.CloseWindow(gameObject);
    }
    
    // Wrap Contents
    private void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex) {
        // Callbacks are ignored while the list is inactive.
        if(gameObject.activeInHierarchy == false) {
            return;
        }

        _objectGrid.SetActive(true);

        int count = _itemSortList.Count;
        // The row at realIndex r starts at entry |r|*9, e.g. r = -2 starts at 18. Icons past the
        // end of the list are hidden.
        int dataIndex = Mathf.Abs(_realIndex)*_itemInMaxItem;
        GridItemListOut list = GameUtil.GetSafeComponent<GridItemListOut>(_objectGrid);
        for (int i = 0; i < list.GetCount(); i++)
        {
            GameObject listObject = list.GetItem(i);
            if(listObject == null) {
                continue;
            }

            listObject.SetActive(true);
            if(dataIndex < count) {
                listObject.SendMessage("SetCharIcon", _itemSortList[dataIndex]._charData);
                listObject.SendMessage("SetBossEffect", _itemSortList[dataIndex]._isBoss);
            }
            else {
                listObject.SetActive(false);
            }

            dataIndex++;
        }
    }

    // 캐릭터 클릭
    private void OnCharIconClick(SimpleBattleData _charData) {
        if(_objectCardModalWindow == null)
            return;

        // The clicked simple data is wrapped in a BattleCharData before being sent to the modal
        // window.
        BattleCharData battleCharData = new BattleCharData(_charData);

        _objectCardModalWindow.SetActive(true);
        _objectCardModalWindow.SendMessage("SetCharacterSimpleData", battleCharData);
    }
}
