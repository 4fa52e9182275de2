/*
 * Steps a set of objects through a list of x/y scales, keeping each object's own z scale. Entry 0
 * is applied at once on enable; each later entry holds the target x and y in x and y and the tween
 * duration in z. ScaleProcess starts itself again for the next entry until the list runs out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EffectScale : MonoBehaviour
{
    public GameObject[] _objectEffect;
    public Vector3[] _scaleList;
    public EffectTimeType _effectTimeType;

    private int _scaleIndex = 0;
    /// <summary>
    /// Holds each object's scale at the start of the current step, in _objectEffect order, so every
    /// frame interpolates from the same origin.
    /// </summary>
    private ArrayList _scaleStartList = new ArrayList();

    void OnDestroy()
    {
        StopAllCoroutines();
    }

    void OnEnable()
    {
        if(_scaleList == null)
        {
            return;
        }

        if (_objectEffect == null)
        {
            return;
        }

        _scaleIndex = 0;
        for (int i = 0; i < _objectEffect.Length; ++i)
        {
            Transform _transform = _objectEffect[i].transform;
            // Expects at least one entry in _scaleList; entry 0's z is not used as a time.
            _transform.localScale = new Vector3(_scaleList[_scaleIndex].x, _scaleList[_scaleIndex].y, _transform.localScale.z);
        }

        StopAllCoroutines();
        // Pre-increments so the first tween goes to entry 1, and the index passed always equals
        // _scaleIndex.
        StartCoroutine("ScaleProcess", ++_scaleIndex);
    }

    IEnumerator ScaleProcess(int _index)
    {     
        if (_index < _scaleList.Length)
        {
            int i = 0;
            _scaleStartList.Clear();

            for (i = 0; i < _objectEffect.Length; ++i)
            {
                _scaleStartList.Add(_objectEffect[i].transform.localScale);
            }

            float _currentTime = 0;
            Vector3 _scaleData = _scaleList[_index];

            while (true)
            {
                _currentTime += Time.deltaTime;
    
                // Snaps to the exact target once the step's time is up, so each step ends on its
                // target whatever the last eased value was.
                if (_currentTime > _scaleData.z)
                {
                    for (i = 0; i < _objectEffect.Length; ++i)
                    {
                        Transform _transform = _objectEffect[i].transform;
                        _transform.localScale = new Vector3(_scaleData.x, _scaleData.y, _transform.localScale.z);
                    }

                    break;
                }

                int _count = 0;
                float _rate = 0f;

                switch(_effectTimeType)
                {
                    case EffectTimeType.ETT_NORMAL: _rate = _currentTime / _scaleData.z; break;
                    case EffectTimeType.ETT_SIN: _rate = Mathf.Sin( (_currentTime / _scaleData.z) * (Mathf.PI / 2)); break;
                    case EffectTimeType.ETT_COS: _rate = 1 - Mathf.Cos( (_currentTime / _scaleData.z) * (Mathf.PI / 2) ); break;
                }

                for (i = 0; i < _objectEffect.Length; ++i)
                {                    
                    Transform _transform = _objectEffect[i].transform;
                   
                    Vector3 _tatget = new Vector3(_scaleData.x, _scaleData.y, _transform.localScale.z);
                    // Going from (1,1) to (2,3) over 0.5 s, NORMAL at 0.25 s gives (1.5,2).
                    _transform.localScale = (Vector3)_scaleStartList[_count] - ((Vector3)_scaleStartList[_count] - _tatget) * _rate;

                    ++_count;
                }

                yield return null;
            }


            StartCoroutine("ScaleProcess", ++_scaleIndex);
        }
    }
}
