/*
 * Animates a number through messages to this GameObject. BeforeNumberByFloat shows the start value
 * at once, and AfterNumberByFloat rolls from it to the new value over _rollingTime scaled seconds
 * on an ease-out sine curve. Each frame sends SetText formatted with _option, or SetNumberOfComma
 * when _numberOfComma is set, and asks _sortObject to Sort.
 */
using System.Collections;
using UnityEngine;

public class nguiTextNumberRolling : MonoBehaviour
{
    public float _rollingTime;
    public GameObject _sortObject;
    public string _option;
    public bool _numberOfComma;

    private float _beforeValue;
    private float _afterValue;

    private void OnDestroy()
    {
        StopAllCoroutines();
    }

    private void OnDisable()
    {
        StopAllCoroutines();
    }

    private void BeforeNumberByFloat(float _value)
    {
        _beforeValue = _value;
        gameObject.SendMessage("SetText", string.Format(_option, _value));
        
        if (_sortObject)
        {
            _sortObject.SendMessage("Sort");
        }
    }

    private void AfterNumberByFloat(float _value)
    {
        StopAllCoroutines();
        // _beforeValue is not moved to the end value, so a second AfterNumberByFloat rolls again
        // from the last BeforeNumberByFloat value.
        _afterValue = _value;
        StartCoroutine("Process");
    }

    private IEnumerator Process()
    {
        float _currentTime = 0.0f;

        while (true)
        {
            _currentTime += Time.deltaTime;

            // Once _rollingTime is reached, _afterValue is drawn before the loop exits.
            bool _finished = _currentTime >= _rollingTime;

            // The sine ease-out runs ahead early; for example, rolling from 0 to 100 over 1 s
            // shows about 71 at 0.5 s.
            float _value = _finished ? _afterValue : (_beforeValue + (_afterValue - _beforeValue) * Mathf.Sin(_currentTime / _rollingTime * (Mathf.PI / 2)));

            if (_numberOfComma)
            {
                // The cast truncates toward zero, for example 12.9 shows as 12.
                gameObject.SendMessage("SetNumberOfComma", (int)_value);
            }
            else
            {
                gameObject.SendMessage("SetText", string.Format(_option, _value));
            }

            if (_sortObject)
            {
                _sortObject.SendMessage("Sort");
            }

            if (_finished)
            {
                break;
            }
            
            yield return null;
        }
    }
}
