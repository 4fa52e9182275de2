/*
 * A modal picker for growth-up targets that passes all list data and sort settings to the item
 * list object through SendMessage. Each time it opens it resets to descending grade order and
 * registers with the back-button manager; it unregisters when disabled. The grade sort button
 * flips the direction and its arrow sprite, then has the list re-sort. Confirm tells the list to
 * commit its target list before the picker hides.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipGrowthlupTargetSelectWindow : MonoBehaviour
{
    public GameObject _objectSelectItemList;
    public GameObject _objectSortButton;
    public GameObject _objectSortButtonImage;
    public string _strUpArrow = "inventoryicon_2";
    public string _strDownArrow = "inventoryicon_9";

    bool _isSortDesecending = true;

    void Awake()
    {
        // Sends Sort to the sort button once, when the object first wakes.
        _objectSortButton.SendMessage( "Sort" );
    }

    void OnEnable()
    {
        // Resets the direction and the up arrow on every open, but does not send the sort type to
        // the list. SetSelectList sends it.
        _isSortDesecending = true;
        _objectSortButtonImage.SendMessage( "ChangeSpriteByName", _strUpArrow );
        BackButtonManager.OpenWindow( gameObject );
    }

    void OnDisable()
    {
        BackButtonManager.CloseWindow( gameObject );
    }


    public void OnClickCancel()
    {
        OnClose();
    }

    public void OnClickConfirm()
    {
        _objectSelectItemList.SendMessage("UpdateTargetList");
        OnClose();

    }

    public void OnClickGradeSort()
    {
        _isSortDesecending = !_isSortDesecending;
        // The up arrow means descending. Each click flips the direction, resends the grade sort
        // and rebuilds the grid.
        _objectSortButtonImage.SendMessage("ChangeSpriteByName", (_isSortDesecending ? _strUpArrow : _strDownArrow));
        _objectSelectItemList.SendMessage("SetSortType", new EquipSortInfoData((int)EquipSortType.EST_GRADE, _isSortDesecending) );
        _objectSelectItemList.SendMessage("UpdateGridItem");
    }

    void SetSelectList( List<uint> _targetEquipList )
    {
        // The sort type is sent before Initialize, so the list's first build already uses the
        // current direction.
        _objectSelectItemList.SendMessage("SetSortType", new EquipSortInfoData((int)EquipSortType.EST_GRADE, _isSortDesecending)) ;
        _objectSelectItemList.SendMessage("Initialize", _targetEquipList );
    }

    void SetStuffList( List< EquipGrowRequestData > _growDataList )
    {
        _objectSelectItemList.SendMessage("SetStuffList", _growDataList );
    }

    void OnClose()
    {
        gameObject.SetActive(false);
    }
};
