/*
 * One selectable guild-mark cell. Awake creates a hidden GuildIcon child. SetGuildMarkBasic shows
 * that icon with the mark and forwards the event trigger and the mark's index to it, so
 * SetEventTrigger has to come first for the icon to get a trigger. SelectIndex turns the highlight
 * line on only when the stored mark's index equals the selected index.
 */
using UnityEngine;

public class GuildMarkGridItem : MonoBehaviour 
{
    public GameObject _objectLineEff;

    private GameObject _objectIcon;
    private GuildMarkBasic _markBasic;
    private int _selectIndex = 0;
    private GameObject _objectEventTrigger;

    void Awake()
    {
        _objectIcon = Instantiate(Resources.Load("Prefabs/Icon/GuildIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);

        Transform cacheTransform = _objectIcon.transform;
        cacheTransform.parent = transform;
        cacheTransform.localPosition = Vector3.zero;
        cacheTransform.localScale = Vector3.one;

        _objectIcon.SetActive(false);
    }

    void SetEventTrigger(GameObject _object) { _objectEventTrigger = _object; }
    void SetGuildMarkBasic(GuildMarkBasic _basic)
    {
        _markBasic = _basic; 
        _objectIcon.SetActive(true);
        _objectIcon.SendMessage("SetGuildMarkBasic",_markBasic);
        _objectIcon.SendMessage("SetEventTrigger", _objectEventTrigger);
        _objectIcon.SendMessage("SetUniqueIndex", (uint)_markBasic._index);
    }

    void SelectIndex(int _currentIndex)
    {
        _selectIndex = _currentIndex;
        // A cell with no mark yet is never highlighted.
        if (_markBasic == null)
            _objectLineEff.SetActive(false);
        else if (_markBasic._index == _selectIndex)
            _objectLineEff.SetActive(true);
        else
            _objectLineEff.SetActive(false);
    }
}
