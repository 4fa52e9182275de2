/*
 * On Awake, reads whether battle repeat is allowed and tints every widget in _widgetColorObject
 * with the enable or disable color; the lock object is hidden only in the allowed case and
 * otherwise keeps its scene state.
 */
using UnityEngine;

public class BattleReadyExtendRepeatButton : MonoBehaviour
{
    public GameObject       _objectLock;
    public GameObject       _objectCheckIcon;

    public UIWidget[]       _widgetColorObject;

    public Color            _disableColor;
    public Color            _enableColor;

    void Awake()
    {
        bool isAbleBattleRepeat = GameDefaultData.IsAbleBattleRepeat();
        Color tempColor = _disableColor;
        if (isAbleBattleRepeat == true)
        {
            _objectLock.SetActive(!isAbleBattleRepeat);
            tempColor = _enableColor;
        }

        for (int i = 0; i < _widgetColorObject.Length; i++)
        {
            _widgetColorObject[i].color = tempColor;
        }
    }
}
