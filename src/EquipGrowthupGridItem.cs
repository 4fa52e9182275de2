/*
 * A grid cell for growth-up equipment lists. In Awake it creates an EquipIcon prefab as a child.
 * SetInvenIndex fills the cell from an inventory entry, or clears it when the index is 0, and
 * CreateButton passes the entry to the icon and shows the grade, power level and random option
 * slots. Clicking the icon sends the entry's unique index to the event trigger, and the info
 * button opens the equipment viewer.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipGrowthupGridItem : MonoBehaviour
{
    public GameObject _objectSelect;
    public GameObject _objectInfo;

    public GameObject _objectEquipLevel;
    public GameObject _objectMainGradeIcon;
    public GameObject _objectMainGradeBackground;

    public GameObject[] _objectRanOptionList;

    GameObject _objectEquipIcon;
    GameObject _objectEventTrigger;

    public Vector3 _iconPos = Vector3.zero;
    public Vector3 _iconScale = Vector3.one;

    EquipInvenBasic _equipInvenBasic;

    /// <summary>
    /// Does nothing without a trigger or an entry, and a unique index of 0 is not sent.
    /// </summary>
    public void OnClickIcon()
    {
        if ( _objectEventTrigger == null )
            return;
        
        uint uniqueIndex = 0;
        
        if( _equipInvenBasic != null )
        {
            uniqueIndex = _equipInvenBasic.GetIndex();
            if(uniqueIndex != 0)
                _objectEventTrigger.SendMessage("OnSelectTrigger", uniqueIndex);
        }
    }

    void Awake()
    {
        // The icon is created under this cell with the Inspector's scale and position, and stays
        // hidden until the cell gets data.
        _objectEquipIcon = ( GameObject )Instantiate((GameObject)Resources.Load("Prefabs/Icon/EquipIcon", typeof(GameObject)), Vector3.zero, Quaternion.identity);
        Transform trans = _objectEquipIcon.transform;
        trans.parent = transform;
        trans.localScale = _iconScale;
        trans.localPosition = _iconPos;
        _objectEquipIcon.SetActive(false);
    }

    void SetEventTrigger(GameObject _object)
    {
        _objectEventTrigger = _object;
    }
 
    /// <summary>
    /// An index of 0 means an empty cell.
    /// </summary>
    void SetInvenIndex(uint _invenIndex)
    {
        if (_invenIndex == 0)
            SetEmpty();
        else
        {
            _objectEquipIcon.SetActive(true);
            _equipInvenBasic = EquipInvenManager.GetEquipInvenByIndex(_invenIndex);

            if (_equipInvenBasic == null)
            {
                GameUtil.Log("EquipGrowthupGridItem - SetInvenIndex Inven = null");
                return;
            }

            CreateButton();
        }
    }

    void SetSelect(bool _isSelect)
    {
        _objectSelect.SetActive(_isSelect);
    }
    // 비워 있는 상태일 시.

    void SetEmpty()
    {
        _objectInfo.SetActive(false);
        _objectSelect.SetActive(false);
        _objectEquipIcon.SetActive(false);
        _objectEquipLevel.SetActive(false);

        _objectMainGradeIcon.SetActive(false);
        _objectMainGradeBackground.SetActive(false);

        for( int count =0, totalCount = _objectRanOptionList.Length; count < totalCount ; count++ )
        {
            _objectRanOptionList[count].SetActive(false);
        }
    }

    /// <summary>
    /// The icon gets _objectEventTrigger at this point, so SetEventTrigger must be called before
    /// SetInvenIndex for icon clicks to reach the trigger.
    /// </summary>
    void CreateButton()
    {
        if ( _equipInvenBasic != null )
        {
            EquipmentBasic equipmentBasic = _equipInvenBasic.GetBasic();
            if (equipmentBasic == null)
            {
                SetEmpty();
                GameUtil.Log("EquipGrowthupGridItem - CreateButton Equip 1 = null");
                return;
            }

            _objectInfo.SetActive(true);
            _objectEquipIcon.SetActive(true);

            _objectEquipIcon.SendMessage("SetUniqueIndex", _equipInvenBasic.GetIndex());
            _objectEquipIcon.SendMessage("SetEventTrigger", _objectEventTrigger);
            _objectEquipIcon.SendMessage("SetEquipInvenBasic", _equipInvenBasic);
            _objectEquipIcon.SendMessage("SetEquipmentBasic", _equipInvenBasic.GetBasic());
            _objectEquipIcon.SendMessage("DisableEquipmentGrade");

            _objectMainGradeIcon.SetActive(true);
            _objectMainGradeIcon.SendMessage("SetIconGrade", _equipInvenBasic.GetBasic()._mainBasic._basicGrade);
            _objectMainGradeBackground.SetActive(true);
            _objectMainGradeBackground.SendMessage("SetBackgroundGrade", _equipInvenBasic.GetBasic()._mainBasic._basicGrade );

            // For example, a power grade of 3 shows "+3"; a grade of 0 hides the level label.
            if (_equipInvenBasic.GetBasic()._subBasic._powerGrade > 0)
            {
                _objectEquipLevel.SetActive(true);
                _objectEquipLevel.SendMessage("SetText", string.Format("+{0}", _equipInvenBasic.GetBasic()._subBasic._powerGrade));
            }
            else
                _objectEquipLevel.SetActive(false);


            // Fills option slots in order. An item with more options than _objectRanOptionList
            // holds would index past the end of the array. Slots beyond this item's options are
            // hidden.
            List<int> ranOptionList = _equipInvenBasic.GetBasic()._subBasic.GetEquipRandomOptions();
            for (int count = ranOptionList.Count, totalCount = _objectRanOptionList.Length; count < totalCount; count++ )
            {
                _objectRanOptionList[count].SetActive(false);
            }
            // Each shown slot gets its option position and the equipment data. For example, with
            // two options, slots 0 and 1 are shown with indices 0 and 1.
            for (int count = 0, maxCount = ranOptionList.Count; count < maxCount; count++ )
            {
                _objectRanOptionList[count].SetActive(true);
                _objectRanOptionList[count].SendMessage("SetRandomOptionIndex", count);
                _objectRanOptionList[count].SendMessage("SetEquipmentBasic", _equipInvenBasic.GetBasic() );
            }        
        }
    }

    public void OnClickEquipInfo()
    {
        if (_equipInvenBasic == null)
            return;

        // Opens the viewer for this equipment's code, with "OnCompleteClose" as the callback name.
        if (FindObjectManager.instance)
            FindObjectManager.instance.SetViewer(new ViewerCardInfo(ViewerType.VT_EQUIPMENT, _equipInvenBasic.GetCode(), 0, 0, 0, null, null, "OnCompleteClose", false, 0));
    }
}
