/*
 * Tints the direct children of this object with one color while each child keeps its own alpha,
 * skipping listed objects. The first SetColor call scans the children and caches their widgets.
 * Later calls reuse that cache, so children added or removed afterwards are not picked up.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChildWidgetColor : MonoBehaviour
{
    //색상 동기화시 적용 되지 않아도 되는 오브젝트들의 리스트
    public GameObject[] _passObject;
    List<UIWidget> _childList;

    void OnDestroy()
    {
        StopAllCoroutines();
    }

    bool IsPassObject(GameObject _object)
    {
        //Menu에서 @@Clone 오브젝트가 색상 보정하는 버그
        if (_object.name == "TouchFocus(Clone)")
            return true;

        if (_passObject == null)
            return false;

        for (int i = 0; i < _passObject.Length; i++)
        {
            if (_passObject[i] == _object)
                return true;
        }

        return false;
    }

    void SetColor(Color _c)
    {
        if (_childList == null)
        {
            _childList = new List<UIWidget>();

            Transform parent = gameObject.transform;
            for (int i = 0; i < parent.childCount; ++i)
            {
                Transform row = parent.GetChild(i);

                if (IsPassObject(row.gameObject))
                    continue;

                UIWidget widget = GameUtil.GetSafeComponent<UIWidget>(row.gameObject);
                if (widget)
                {
                    // Only RGB comes from the argument: with _c = (1,0,0,1) and a widget alpha of
                    // 0.5, the widget becomes (1,0,0,0.5).
                    Color outColor = _c;
                    outColor.a = widget.color.a;
                    widget.color = outColor;

                    _childList.Add(widget);
                }
            }
        }
        else
        {
            for (int i = 0; i < _childList.Count; ++i)
            {
                Color outColor = _c;
                outColor.a = _childList[i].color.a;
                _childList[i].color = outColor;
            }
        }
    }
}
