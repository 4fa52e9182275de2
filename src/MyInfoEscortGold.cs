/*
 * Shows escort gold with thousands separators and animates its changes. OnEnable writes the
 * current value at once, and Process polls every half second. Each change restarts UpdateText,
 * which counts from the previous value to the new one over one second.
 */
using System.Collections;
using UnityEngine;

public class MyInfoEscortGold : MonoBehaviour
{
    public UILabel _labelText = null;

    private int _gold;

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
        _gold = UserDataManager.UserData.GetEscortGold();
        _labelText.text = string.Format("{0:n0}", _gold);

        StopAllCoroutines();
        StartCoroutine("Process");
    }

    IEnumerator Process()
    {
        while (true)
        {
            if (_gold != UserDataManager.UserData.GetEscortGold())
            {
                StopCoroutine("UpdateText");
                StartCoroutine("UpdateText", UserDataManager.UserData.GetEscortGold());

                _gold = UserDataManager.UserData.GetEscortGold();
            }

            yield return new WaitForSeconds(0.5f);
        }
    }

    IEnumerator UpdateText(int _targetGold)
    {
        float _timeSec = 1f;
        float _currentTime = 0;

        // _gold still holds the old amount here, because Process starts this routine before
        // assigning the new value; the final frame writes _gold, which by then is the target.
        int _prev = _gold;
        int _current = _prev;

        while (true)
        {
            _currentTime += Time.deltaTime;
            if (_currentTime >= _timeSec)
            {
                _labelText.text = string.Format("{0:n0}", _gold);
                break;
            }

            float _rate = _currentTime / _timeSec;
            // Example: from 1,000 to 3,000, half a second in, this gives 1,000 + 2,000 * 0.5 =
            // 2,000.
            _current = _prev + (int)((_targetGold - _prev) * _rate);
            _labelText.text = string.Format("{0:n0}", _current);

            yield return null;
        }
    }
}
