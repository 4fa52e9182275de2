/*
 * Shows one battle slot: SetPlayCount puts the number in place of "@" in local text 4007, SetPoint
 * prints the score, and SetFocus toggles the highlight.
 */
using UnityEngine;

public class WorldBossMyPointItem : MonoBehaviour
{
    public GameObject _objectPlayCount;
    public GameObject _objectPoint;
    public GameObject _objectFocus;

    void SetPlayCount(int _playCount)
    {
        _objectPlayCount.SendMessage("SetText", LocalTextData.GetLocalText(4007).Replace("@", _playCount.ToString()));
    }

    void SetPoint(int _point)
    {
        _objectPoint.SendMessage("SetText", _point.ToString());
    }

    void SetFocus(bool _isFocus)
    {
        _objectFocus.SetActive(_isFocus);
    }
}
