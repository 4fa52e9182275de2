/*
 * Shows honor points with thousands separators and animates their changes. OnEnable writes the
 * current value at once, and Process polls every half second. Each change restarts UpdateText,
 * which counts from the previous value to the new one over one second.
 */
using System.Collections;
using UnityEngine;

public class MyInfoHonorPoint : MonoBehaviour
{
    public UILabel _labelText = null;

    private int _honor;

    private void Start()
    {
        StartCoroutine("Process");
    }

    void OnDestroy()
    {
        StopAllCoroutines();
    }

    void OnEnable()
    {
        _honor = UserDataManager.UserData.GetHonorPoint();
        _labelText.text = string.Format("{0:n0}", _honor);

        StopAllCoroutines();
        StartCoroutine("Process");
    }

    IEnumerator Process()
    {
        while (true)
        {
            if (_honor != UserDataManager.UserData.GetHonorPoint())
            {
                StopCoroutine("UpdateText");
                StartCoroutine("UpdateText", UserDataManager.UserData.GetHonorPoint());

                _honor = UserDataManager.UserData.GetHonorPoint();
            }

            yield return new WaitForSeconds(0.5f);
        }
    }

    IEnumerator UpdateText(int _targetHonor)
    {
        float _timeSec = 1f;
        float _currentTime = 0;

        // _honor still holds the old amount here, because Process starts this routine before
        // assigning the new value; the final frame writes _honor, which by then is the target.
        int _prev = _honor;
        int _current = _prev;

        while (true)
        {
            _currentTime += Time.deltaTime;
            if (_currentTime >= _timeSec)
            {
                _labelText.text = string.Format("{0:n0}", _honor);
                break;
            }

            float _rate = _currentTime / _timeSec;
            // Example: from 100 to 300, half a second in, this gives 100 + 200 * 0.5 = 200.
            _current = _prev + (int)((_targetHonor - _prev) * _rate);
            _labelText.text = string.Format("{0:n0}", _current);

            yield return null;
        }
    }
}
