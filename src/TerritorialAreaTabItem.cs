using UnityEngine;

/// <summary>
/// An area tab of the territory's reward list (TerritorialRewardList, its event trigger): it shows its area's name
/// and whether it is selected; its tap sends the list SetData with the area's object index.
/// </summary>
public class TerritorialAreaTabItem : MonoBehaviour
{
    public GameObject _objectName;
    public GameObject _objectSelect;

    private GameObject _objectEventTrigger;
    private int _objectIndex;

    void SetEventTrigger(GameObject _object)
    {
        _objectEventTrigger = _object;
    }

    void SetData(TerritorialObjectBasic _objectBasic)
    {
        if (_objectBasic == null)
            return;

        _objectIndex = _objectBasic._index;
        _objectName.SendMessage("SetText", _objectBasic._name);
    }

    void SetSelect(bool _isSelect)
    {
        _objectSelect.SetActive(_isSelect);
    }

    public void OnClick()
    {
        _objectEventTrigger.SendMessage("SetData", _objectIndex);
    }
}
