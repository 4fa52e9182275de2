/*
 * Lays out the listed objects in a horizontal row each time this component is enabled, setting
 * each active object's local x from its width times scale plus a per-slot gap. Init caches the
 * widget, label and transform of each listed object once, and WidgetSort then measures all active
 * entries and positions them. Inactive entries are skipped and use no gap slot.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChildWidgetSort : MonoBehaviour
{
    public WidgetSortType _sortType = WidgetSortType.WST_CENTER;

    public GameObject[] _sortObject;
    /// <summary>
    /// Read once per active element in order, so it needs at least as many entries as there are
    /// active objects.
    /// </summary>
    public float[] _sortOffset;
    public float _startOffset;

    struct SortElement
    {
        public UIWidget _widget;
        public UILabel _label;
        public Transform _transform;

        public SortElement(UIWidget _w, UILabel _l, Transform _t)
        {
            _widget = _w;
            _label = _l;
            _transform = _t;
        }

        public void AssumeNaturalSize()
        {
            if (_label == null)
            {
                return;
            }

            // Labels that clamp or shrink keep their set size; other labels are resized to fit
            // their text before they are measured.
            if ((_label.overflowMethod != UILabel.Overflow.ClampContent) && (_label.overflowMethod != UILabel.Overflow.ShrinkContent))
            {
                _label.AssumeNaturalSize();
            }
        }


        public int GetWidth()
        {
            if (_label != null)
            {
                return _label.width;
            }
            else
            {
                return _widget.width;
            }
        }
    }
    List<SortElement> _childElementList;

    void OnEnable()
    {
        Sort();
    }

    void Sort()
    {
        Init();
        WidgetSort();
    }

    void Init()
    {
        if (_childElementList == null)
        {
            _childElementList = new List<SortElement>(_sortObject.Length);

            for (int i = 0; i < _sortObject.Length; i++)
            {
                _childElementList.Add(new SortElement(_sortObject[i].GetComponent<UIWidget>(), _sortObject[i].GetComponent<UILabel>(), _sortObject[i].transform));
            }
        }
    }

    void WidgetSort()
    {
        int n;
        int len;
        float index = 0.0f;

        len = _childElementList.Count;
        int useChildCount = 0;

        for (n = 0; n < len; n++)
        {
            if (_childElementList[n]._transform.gameObject.activeInHierarchy == false)
            {
                continue;
            }

            _childElementList[n].AssumeNaturalSize();

            // Sums the total row width: with widths 100 and 50 at scale 1 and gaps of 10 each,
            // index is 170.
            index += (_childElementList[n].GetWidth() * _childElementList[n]._transform.localScale.x + _sortOffset[useChildCount++]);
        }
        useChildCount = 0;

        float Offset = 0.0f;
        if (_sortType == WidgetSortType.WST_CENTER)
        {
            // Centering starts half the total width to the left, which is -85 in that example, so
            // the second element lands at -85 + 110 = 25.
            Offset = -index * 0.5f;
        }

        Offset += _startOffset;

        for (n = 0; n < len; n++)
        {
            if (_childElementList[n]._transform.gameObject.activeInHierarchy == false)
                continue;

            Transform t = _childElementList[n]._transform;

            Vector3 newPosition = t.localPosition;
            newPosition.x = Offset;
            t.localPosition = newPosition;

            if (_sortType == WidgetSortType.WST_CENTER)
            {
                Offset += _childElementList[n].GetWidth() * t.localScale.x + _sortOffset[useChildCount++];
            }
            else if (_sortType == WidgetSortType.WST_LEFT)
            {
                Offset += _childElementList[n].GetWidth() * t.localScale.x + _sortOffset[useChildCount++];
            }
            else if (_sortType == WidgetSortType.WST_RIGHT)
            {
                // Right alignment steps toward negative x from _startOffset, so each later element
                // sits left of the previous one.
                Offset -= _childElementList[n].GetWidth() * t.localScale.x + _sortOffset[useChildCount++];
            }
        }
    }
}
