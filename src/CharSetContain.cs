/*
 * Runs a character dictionary tab. It keeps a sort type and direction, shows each filter button
 * only when dictionary data exists for that button's index, and marks buttons with new-title and
 * issue icons. The grid list receives the sort settings. Messages from the grid open a card
 * viewer, a reward window or an illustration window, and SelectWindow resets the sort state each
 * time the tab is chosen.
 */
using UnityEngine;

public class CharSetContain : MonoBehaviour
{
	public GameObject       _objectTabMain;
	public GameObject       _objectGridPanel;
    public GameObject		_objectGridList;
	public GameObject		_objectCardWindow;
	
    public GameObject       _objectDictionaryRewardWindow;
    public GameObject       _objectIllustrationWindow;
	
	public GameObject[]	_objectSortButtonList;

	public GameObject[] _NewCharIconList;

    public GameObject[] _objectIssueIconList;

    /// <summary>
    /// Button index i doubles as the filter type passed to CharDictionaryData, so button order must
    /// match the filter types.
    /// </summary>
    private int _currentSortType  = 0;
    private bool _descending = true;
	
	void SelectWindow()
	{	
		// Choosing the tab always starts at type 0, descending.
		_currentSortType = 0;
        _descending = true;
		
		if (!_objectGridPanel.activeInHierarchy)
			_objectGridPanel.SetActive(true);

		SetSortButtonList();
    }
	void UnSelectWindow()
	{
		_objectGridPanel.SetActive(false);
	}
	void OnDisable()
	{
		if (LoadingManager.IsNotChangeLevel())
			return;
		
		UnSelectWindow();
	}
	/// <summary>
	/// The three icon arrays are indexed together by i, so the new-title and issue lists need at
	/// least as many entries as the sort button list.
	/// </summary>
	void SetSortButtonList()
	{	
		for (int i = 0; i < _objectSortButtonList.Length; ++i)
		{
            if (CharDictionaryData.GetCharDictionaryByFilterType(i) != null)
            {
                _objectSortButtonList[i].SetActive(true);
                _objectSortButtonList[i].SendMessage("SetSelectSortButton", _currentSortType);
                _objectSortButtonList[i].SendMessage("SetSortDecending", _descending);
            }
            else
            {
                _objectSortButtonList[i].SetActive(false);
            }

            NewTitleDictionaryBasic newInfo = CharDictionaryData.GetNewTitleDictionayBasic(i);

            // A title code of 0 counts as no new title, and the icon is hidden.
            if(newInfo != null && newInfo._titleCode != 0)
            {
				_NewCharIconList[i].SetActive(true);
				_NewCharIconList[i].SendMessage("SetTitleCodeObject", newInfo);
            }
            else
            {
                _NewCharIconList[i].SetActive(false);
            }
		}

		_objectGridList.SendMessage("SetSortType", new SortInfoData(_currentSortType, _descending, false, 5));

        SetIssueIconList();
    }

    void SetIssueIconList()
    {
        // Buttons hidden for lack of data are skipped, so their issue icons keep whatever state
        // they had.
        for (int i = 0; i < _objectSortButtonList.Length; ++i)
        {
            if (!_objectSortButtonList[i].activeInHierarchy)
                continue;

            bool bIssue = false;
            bIssue = CharDictionaryData.IsRewardPossibleCharByFilterType(i) || CharDictionaryData.IsNewStoryCharByFilterType(i);

            _objectIssueIconList[i].SetActive(bIssue);
        }
    }

	void OnClickSortTypeButton(int _type)
	{
        // Clicking the current type flips the direction; a new type starts descending.
        if (_currentSortType == _type)
        {
            _descending = !_descending;
        }
        else
        {
            _currentSortType = _type;
            _descending = true;
        }

		SetSortButtonList();
	}
	
	void ShowCharViewer(CharBasic _charBasic)
	{	
        // The viewer shows the character by code at its maximum growth level.
        BattleCharData      data        = new BattleCharData(GameUtil.ConvertSimpleByCharCode(_charBasic._code, (byte)_charBasic._growthInfo._maxLevel, 0));
	
		_objectCardWindow.SetActive(true);
        _objectCardWindow.SendMessage("SetCharAbilltyGridInfo", new CharCardModalViewerInfo((int)POPUPTYPE.POPUP_CHAR_TOTAL_VIEWER, data));
    }
    private void OpenDictionaryRewardWindow(CharDictionaryBasic _dictionaryBasic)
    {
        _objectDictionaryRewardWindow.SetActive(true);
        _objectDictionaryRewardWindow.SendMessage("SetData", _dictionaryBasic);
    }
    private void OpenIllustrationWindow(CharBasic _charBasic)
    {
        bool ModelRight = false;

        CharDesignBasic charDesignData = _charBasic.GetCharDesignBasic(0);
        string japris = charDesignData._npcPrefeb;

        // The right-hand prefab is used, and ModelRight is set, unless its name is "none".
        if (charDesignData._npcPrefebR != "none")
        {
            ModelRight = true;
            japris = charDesignData._npcPrefebR;
        }


        _objectIllustrationWindow.SetActive(true);
        _objectIllustrationWindow.SendMessage("SetEventTrigger", _objectGridList);
        _objectIllustrationWindow.SendMessage("SetCharInfo", new IllustrationViewInfo(_charBasic, _charBasic._name, charDesignData.GetNpcHelpText(), japris, ModelRight));
        _objectIllustrationWindow.SendMessage("SelectTabIndex", GameUtil.ParseInt(0));
    }
}
