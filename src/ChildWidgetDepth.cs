/*
 * Adds a fixed amount to the depth of every widget on this object and all its descendants, walking
 * the hierarchy depth first.
 */
using UnityEngine;

public class ChildWidgetDepth : MonoBehaviour
{
    void AddDepth(int _depth)
    {
        OnAddDepth(gameObject.transform, _depth);
    }

    void OnAddDepth(Transform _transform, int _depth)
    {
        UIWidget widget = _transform.gameObject.GetComponent<UIWidget>();
        if (widget != null)
        {
            widget.depth = widget.depth + _depth;
        }

        for (int i = 0; i < _transform.childCount; i++)
            OnAddDepth(_transform.GetChild(i), _depth);
    }
}
