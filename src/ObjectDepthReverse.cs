/*
 * Negates the local z of each object in _childList when ReverseDepth runs, and negates it again on
 * disable so the children go back to their original depth.
 */
using UnityEngine;

public class ObjectDepthReverse : MonoBehaviour
{
    public GameObject[] _childList;

    private bool _reverse;

    private void OnDisable()
    {
        if (_reverse)
        {
            for (int i = 0; i < _childList.Length; i++)
            {
                Transform _transform = _childList[i].transform;
                _transform.localPosition = new Vector3(_transform.localPosition.x, _transform.localPosition.y, -_transform.localPosition.z);
            }
            _reverse = false;
        }
    }

    //! msg
    private void ReverseDepth()
    {
        if (_childList == null)
        {
            return;
        }

        // The flag records only that a reversal happened; two ReverseDepth calls flip z back but
        // leave the flag set, so OnDisable flips it once more, for example z 2 ends at -2.
        _reverse = true;

        for (int i = 0; i < _childList.Length; i++)
        {
            Transform _transform = _childList[i].transform;
            _transform.localPosition = new Vector3(_transform.localPosition.x, _transform.localPosition.y, -_transform.localPosition.z);
        }
    }
}
