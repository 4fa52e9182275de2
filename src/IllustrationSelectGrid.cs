/*
 * Fills a recycled NGUI UIWrapContent grid with illustration entries, five slots per row, and
 * tracks which entry is selected. Awake creates the rows and loads the campaign story and default
 * character group that the leading empty entry displays. SetCharList finds the current selection
 * for the mode and sizes the scroll range. OnInitializeItem fills each row's slots as the wrap
 * content asks for them. Slot clicks arrive through SetSelectCharIllust and OnclickCharInfo, and
 * OnSelectOK saves the choice.
 */
using System.Collections.Generic;
using UnityEngine;

public class IllustrationSelectGrid : MonoBehaviour
{
    public GameObject _objectParent;
    public GameObject _objectPanel;
    public GameObject _objectCharInfo;


    private UIWrapContent _uiWrapContent;
    private List<IllustrationSelectBasic> _itemIllustrationList;
    private CharGroup _gruopBasic;
    private StoryDataBasic _storyBasic;
    private IllustrationSelectBasic _illustationSelectBasic;
    private IllustrationTabType _type;

    /// <summary>
    /// _maxGridItem is how many row objects are created; _itemInMaxItem is how many entries one row
    /// holds.
    /// </summary>
    private int _maxGridItem = 5;
    private int _itemInMaxItem = 5;

    // == == == == == == == == == == == == == == == == == ==

    void Awake()
    {
        _uiWrapContent = base.gameObject.GetComponent<UIWrapContent>();
        _uiWrapContent.onInitializeItem = OnInitializeItem;

        // Story data comes from the last played stage of the last selected campaign season; the
        // empty entry shows it in main lobby mode.
        int nSeasonUniqueCode = UserCampaignManager.GetLastSelectModeSeason();
        int nLastPlayStageNumber = UserCampaignManager.GetLastPlayStageNumber(nSeasonUniqueCode);
        CampaignModeBattleBasic battleBasic = CampaignModeData.Data(nSeasonUniqueCode).GetCampaignBattleBasicByNumber(nLastPlayStageNumber, false);
        _storyBasic = StoryData.GetStoryDataBasicByCode(battleBasic._storyDataListCode);
        _gruopBasic = CharGroupData.GetCharGroupByDefaultChar();

        Transform tfParent = base.gameObject.transform;

        // Only five row objects exist, and the wrap content reuses them as the list scrolls.
        for (int i = 0; i < _maxGridItem; ++i)
        {
            GameObject _objectResult = (GameObject)GameObject.Instantiate((GameObject)Resources.Load("Prefabs/IllustrationSelectGrid/IllustrationSelectGridItemx5", typeof(GameObject)), Vector3.zero, Quaternion.identity);
            Transform objectTransform = _objectResult.transform;
            objectTransform.parent = tfParent;
            objectTransform.localScale = Vector3.one;
            objectTransform.localPosition = Vector3.zero;
        }
    }

    void SetTabType(IllustrationTabType _ty)
    {
        _type = _ty;
    }

    void SetCharList(List<IllustrationSelectBasic> _list)
    {
        _itemIllustrationList = _list;

        int nCharCode = 0;
        int nDesignCode = 0;
        if (_type == IllustrationTabType.ITT_MAIN_LOBBY)
        {
            nCharCode = UserDataManager.UserData.GetIllustCharCode();
            nDesignCode = UserDataManager.UserData.GetIllustDesignCode();
            // A saved character with design 0 is changed to that character's design 0 code, which
            // is also saved.
            if (nCharCode != 0 && nDesignCode == 0)
            {
                CharBasic basic = CharInfoData.GetCharBasicByCode(nCharCode);
                if (basic != null)
                {
                    nDesignCode = basic.GetCharDesignBasic(0)._designCode;

                    UserDataManager.UserData.SaveMainIllustDesignCode(nCharCode, nDesignCode);
                }
            }

            // List.Find returns the first match, or a default entry with codes 0 and 0 if there is
            // none.
            _illustationSelectBasic = _itemIllustrationList.Find((r) => {
                return r.GetCharCode() == nCharCode && r.GetDesignCode() == nDesignCode;
            });
        }
        else
        {
            nCharCode = 0;
            nDesignCode = 0;
            // In costume mode only the design code is matched. An unknown or zero costume code
            // leaves it 0, which first matches the empty entry at index 0.
            CostumeBasic costume = CostumeData.GetCostumeBasicByCostumeCode(UserDataManager.UserData.GetInfoCostumeCode());
            if (costume != null)
            {
                nDesignCode = costume._charDesignCode;
            }
            _illustationSelectBasic = _itemIllustrationList.Find((r) => {
                return r.GetDesignCode() == nDesignCode;
            });
        }

        // Row indices run from 0 down to -nMaxIndex. With 12 entries, (12 + 1 + 4) / 5 - 1 = 2,
        // giving rows 0, -1 and -2, which is 15 slots. With 10 entries the result is also 2.
        int nMaxIndex = (_itemIllustrationList.Count + 1 + (_itemInMaxItem - 1)) / _itemInMaxItem - 1;
        _uiWrapContent.minIndex = -nMaxIndex;
        _uiWrapContent.maxIndex = 0;

        StartPosition(0);
    }

    void StartPosition(int _position)
    {
        base.gameObject.SendMessage("ResetChildPositions");

        if (_objectPanel)
        {
            _objectPanel.SendMessage("Init");
            // The panel is moved by the row count times the item size; SetCharList always passes
            // 0.
            _objectPanel.SendMessage("SetMovePanel", ((float)(_position * _uiWrapContent.itemSize)));
        }
    }

    void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
    {
        if (!base.gameObject.activeInHierarchy)
            return;

        if (_itemIllustrationList == null)
            return;

        _objectGrid.SetActive(true);

        int nMax = _itemIllustrationList.Count;

        // The row index is negative, so its absolute value times five gives the first entry; row
        // -2 starts at entry 10.
        int nCur = Mathf.Abs(_realIndex) * _itemInMaxItem;

        GridItemListOut gridList = GameUtil.GetSafeComponent<GridItemListOut>(_objectGrid);


        for (int i = 0; i < gridList.GetCount(); ++i)
        {
            GameObject objectItem = gridList.GetItem(i);
            if (objectItem == null)
                continue;

            // Slots past the end of the list are hidden.
            objectItem.SetActive(true);
            if (nCur < nMax)
            {
                // The setters go in this order because the slot's SetIllustCharItem reads the
                // mode, group and story data set before it.
                objectItem.SendMessage("SetIllustChangeWindowObject", base.gameObject);
                objectItem.SendMessage("SetTabType", _type);
                objectItem.SendMessage("SetCharGroup", _gruopBasic);
                objectItem.SendMessage("SetCampaingCharItem", _storyBasic);
                objectItem.SendMessage("SetIllustCharItem", _itemIllustrationList[nCur]);
                objectItem.SendMessage("SetSelect", _illustationSelectBasic);
            }
            else
            {
                objectItem.SetActive(false);
            }

            ++nCur;
        }
    }

    public void OnSelectOK()
    {
        // Main lobby mode saves the character and design codes through UserData. Costume mode
        // sends a server request with the costume code for the design, or 0 if none is found, and
        // closes the parent window when the request completes.
        if (_type == IllustrationTabType.ITT_MAIN_LOBBY)
        {
            UserDataManager.UserData.SaveMainIllustDesignCode(_illustationSelectBasic.GetCharCode(), _illustationSelectBasic.GetDesignCode());

        }
        else
        {
            int nCostumeCode = 0;
            CostumeBasic costume = CostumeData.GetCostumeBasicByCharDesignCode(_illustationSelectBasic.GetDesignCode());
            if(costume != null)
            {
                nCostumeCode = costume._costumeCode;
            }
            else
            {
                GameUtil.Log("CostumeBasic is null Set Default Char");
            }
            WebServerModule.instance.Request(new UpdateUserInfoCostume(nCostumeCode, OnCompleteUpdateUserInfoCostume));
        }
    }

    void SetSelectCharIllust(IllustrationSelectBasic _basic)
    {
        _illustationSelectBasic = _basic;
        // Refreshes all items so that every visible slot runs SetSelect again and the highlight
        // moves.
        _uiWrapContent.UpdateAllItem();
    }

    void OnclickCharInfo(IllustrationSelectBasic _illustrationBasic)
    {
        if (_objectCharInfo != null)
        {
            bool _bReverType = false;
            string strPrefebName = _illustrationBasic._designBasic._npcPrefeb;
            // The reversed prefab is used, with the mirror flag, whenever its name is not "none".
            if (_illustrationBasic._designBasic._npcPrefebR != "none")
            {
                _bReverType = true;
                strPrefebName = _illustrationBasic._designBasic._npcPrefebR;

            }
            _objectCharInfo.SetActive(true);
            _objectCharInfo.SendMessage("SetCharInfo", new IllustrationViewInfo(_illustrationBasic._charBasic, _illustrationBasic.GetName(), _illustrationBasic._designBasic.GetNpcHelpText(),
                strPrefebName, _bReverType));
            _objectCharInfo.SendMessage("SelectTabIndex", GameUtil.ParseInt(0));
        }
    }

    
    void OnCompleteUpdateUserInfoCostume()
    {
        _objectParent.SendMessage("OnCloseWindow");
    }
}
