/*
 * Sets one NGUI pivot on every widget in _widgetList and resets each widget's local x to 0,
 * keeping y and z. Init caches the widgets' transforms and rebuilds that cache only when it is
 * missing or the list length has changed.
 */
using UnityEngine;

public class nguiWidgetPivotController : MonoBehaviour
{
    public Vector3 _posParentLeft;
    public Vector3 _posParentCenter;
    public Vector3 _posParentRight;
    public UIWidget[] _widgetList;

    private Transform[] _widgetTransform;

    private void Init()
    {
        // Only the length is compared, so swapping a widget for another at the same index keeps
        // the old cached transform.
        if (_widgetTransform == null || _widgetList.Length != _widgetTransform.Length)
        {
            _widgetTransform = new Transform[_widgetList.Length];

            for (int i = 0, _length = _widgetList.Length; i < _length; ++i)
            {
                _widgetTransform[i] = _widgetList[i].transform;
            }
        }
    }

    private void SetPivot(UIWidget.Pivot _pivot)
    {
        if (_widgetList.Length == 0)
        {
            return;
        }

        Init();

        for (int i = 0, _length = _widgetList.Length; i < _length; ++i)
        {
            _widgetList[i].pivot = _pivot;

            // The pivot is set before this check, so a missing or destroyed cached transform skips
            // only the x reset.
            if (_widgetTransform[i] == null)
            {
                continue;
            }

            Vector3 _position = _widgetTransform[i].transform.localPosition;
            _position.x = 0;
            _widgetTransform[i].transform.localPosition = _position;
        }
    }
}
