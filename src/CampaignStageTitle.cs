/*
 * Switches a stage button's header between a numbered title and a boss icon, and shows as many
 * star objects as the earned count.
 */
using UnityEngine;

public class CampaignStageTitle : MonoBehaviour
{
    public GameObject _objectTitle;              // 스테이지 숫자
    public GameObject _objectBossTitle;          // 보스 아이콘
    public GameObject[] _objectStars;

    private void SetStageTitle(string _text)
    {
        _objectTitle.SetActive(true);
        _objectBossTitle.SetActive(false);

        _objectTitle.SendMessage("SetText", _text);
    }

    private void SetBossTitle()
    {
        _objectTitle.SetActive(false);
        _objectBossTitle.SetActive(true);
    }

    /// <summary>
    /// Stars below _count are shown and the rest hidden: count 2 with three stars shows stars 0 and
    /// 1. Zero or less hides all, and counts above the array length show all.
    /// </summary>
    private void SetStar(int _count)
    {
        for (int i = 0; i < _objectStars.Length; ++i)
        {
            if (i < _count)
            {
                _objectStars[i].SetActive(true);
                continue;
            }

            _objectStars[i].SetActive(false);
        }
    }
}
