/*
 * Tints the auto-deploy button once, on Awake, from GameDefaultData.IsAbleAutoBatch(): the enabled
 * color and a hidden lock when allowed, the disabled color otherwise.
 */
using UnityEngine;

// =====================================
// 
// 자동배치 버튼 컨트롤러
// 
// =====================================

public class BattleReadyExtendAutoDeckBatchButton : MonoBehaviour
{
    public GameObject _objectLock;

    public UIWidget[] _widgetColorObject;

    public Color _disableColor;
    public Color _enableColor;
    
    //--------------------------------------
    //
    //      Event
    //
    //--------------------------------------

    void Awake()
    {
        bool _isAbleAutoBatch = GameDefaultData.IsAbleAutoBatch();

        Color _changeColor = _disableColor;
        
        // The lock object is touched only when auto placement is allowed; otherwise it keeps its
        // scene state.
        if(_isAbleAutoBatch == true)
        {
            _objectLock.SetActive(!_isAbleAutoBatch);
            _changeColor = _enableColor;
        }

        for(int i = 0; i < _widgetColorObject.Length; i++)
        {
            _widgetColorObject[i].color = _changeColor;
        }
    }
}
