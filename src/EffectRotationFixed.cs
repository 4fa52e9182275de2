/*
 * On each enable, gives every listed transform the same local rotation as this object's parent;
 * nothing happens when the list is null or empty or there is no parent.
 */
using UnityEngine;

public class EffectRotationFixed : MonoBehaviour
{
    public Transform[] _transformFixedList;

    void OnEnable()
    {
        if (_transformFixedList == null)
        {
            return;
        }

        if (_transformFixedList.Length == 0)
        {
            return;
        }

        Transform _parentTr = this.gameObject.transform.parent;

        if (_parentTr == null)
        {
            return;
        }

        for(int i = 0; i < _transformFixedList.Length; ++i)
        {
            _transformFixedList[i].localRotation = _parentTr.localRotation;
        }
    }
}
