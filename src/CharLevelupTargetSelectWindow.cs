/*
 * Dialog around a target selection list. Each time it opens it resets to descending grade order
 * and registers with BackButtonManager. It forwards the current targets and materials to the list.
 * Confirm makes the list apply its choice before the dialog hides, while cancel only hides.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharLevelupTargetSelectWindow : MonoBehaviour
{
    public GameObject _objectSelectItemList;
    public GameObject _objectSortButton;
    public GameObject _objectSortButtonImage;

    public string _strUpArrow = "inventoryicon_2";
    public string _strDownArrow = "inventoryicon_9";

    /// <summary>
    /// True shows the up arrow; OnEnable resets it to true, so each opening starts descending.
    /// </summary>
    private bool _isSortDesecending = true;

    // Use this for initialization
    void Awake()
    {
        _objectSortButton.SendMessage("Sort");
    }

    void OnEnable()
    {
        _isSortDesecending = true;
        _objectSortButtonImage.SendMessage("ChangeSpriteByName", _strUpArrow);

        BackButtonManager.OpenWindow(gameObject);
    }

    void OnDisable()
    {
        BackButtonManager.CloseWindow(gameObject);
    }

    public void OnClickCancel()
    {
        OnClose();
    }

    public void OnClickConfirm()
    {
        // UpdateTargetList is sent before hiding, so the list applies the choice while it is still
        // active.
        _objectSelectItemList.SendMessage("UpdateTargetList");
        OnClose();
    }

    public void OnClickGradeSort()
    {
        _isSortDesecending = !_isSortDesecending;
        _objectSortButtonImage.SendMessage("ChangeSpriteByName", _isSortDesecending ? _strUpArrow : _strDownArrow);

        // Sends the same sort settings as SetSelectList but with the flipped direction, then
        // redraws the grid.
        _objectSelectItemList.SendMessage("SetSortType", new SortInfoData(1, _isSortDesecending, false, 5));
        _objectSelectItemList.SendMessage("UpdateGridItem");
    }

    private void SetSelectList(List<uint> _targetCharList)
    {
        _objectSelectItemList.SendMessage("SetSortType", new SortInfoData(1, _isSortDesecending, false, 5));
        _objectSelectItemList.SendMessage("Initialize", _targetCharList);
    }

    private void SetStuffList(List<CharGrowthUpRequestData> _growthUpDataList)
    {
        _objectSelectItemList.SendMessage("SetStuffList", _growthUpDataList);
    }

    private void OnClose()
    {
        gameObject.SetActive(false);
    }
}
