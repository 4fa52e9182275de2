/*
 * Shows a search screen for a guild battle. The player's guild name and mark sit on one side, and
 * a mark on the enemy side cycles through every known guild mark, next to a countdown label.
 * SetGuildBattleSerchingWindow builds the two icons once and fills the owner side. It then
 * restarts two coroutines by name: one rotates the enemy mark and one counts down, handing
 * _objectParent to GuildWarStateCheckManager when the count runs out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class GuildBattleSerchingEffect : MonoBehaviour
{
    public GameObject _objectParent;
    public UILabel _labelRemainSec;
    public UILabel _labelOnerGuildName;
    public UILabel _labelEnemyGuildName;
    
    public Vector3 _ownerIconPos;
    public Vector3 _enemyIconPos;
    public Vector3 _iconScale;

    private GameObject _objectOwnerGuildIcon;
    private GameObject _objectEnemyGuildIcon;

    /// <summary>
    /// Filled from GuildInfoData when the rotation coroutine starts; the coroutine reads its count
    /// only once, so the cycle length stays fixed for that run.
    /// </summary>
    private List<GuildMarkBasic> _markList;

    public float _rotationDelay = 0.3f;

    /// <summary>
    /// Each icon is instantiated only while its field is null, so repeated window setups reuse the
    /// same two icons.
    /// </summary>
    void CreateIcon()
    {
        if (_objectOwnerGuildIcon == null)
        {
            _objectOwnerGuildIcon = Instantiate(Resources.Load("Prefabs/Icon/GuildIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;

            Transform t = _objectOwnerGuildIcon.transform;
            // The icon is parented before localPosition and localScale are set, so the offsets are
            // relative to this object and not to the world origin used at instantiation.
            t.parent = transform;
            t.localPosition = _ownerIconPos;
            t.localScale = _iconScale;
            
            _objectOwnerGuildIcon.SetActive(true);
            // Turns the icon's colliders off by a message to the prefab's own components.
            _objectOwnerGuildIcon.SendMessage("OnColliderEnabled", false);          
        }

        if (_objectEnemyGuildIcon == null)
        {
            _objectEnemyGuildIcon = Instantiate(Resources.Load("Prefabs/Icon/GuildIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;

            Transform t = _objectEnemyGuildIcon.transform;
            t.parent = transform;
            t.localPosition = _enemyIconPos;
            t.localScale = _iconScale;

            _objectEnemyGuildIcon.SetActive(true);
            _objectEnemyGuildIcon.SendMessage("OnColliderEnabled", false);
        }
    }

    void SetGuildBattleSerchingWindow(GuildHomeBasic _homeBasic)
    {
        CreateIcon();
        _labelOnerGuildName.text = _homeBasic.GetName();
 
        _labelEnemyGuildName.text = LocalTextData.GetLocalText(3048);

        GuildMarkBasic _markBasic = GuildInfoData.GetGuildMarkBasicByIndex(_homeBasic.GetMark());

        if (_markBasic != null)
        {
            _objectOwnerGuildIcon.SendMessage("SetGuildMarkBasic", _markBasic);
        }

        // Coroutines started by name can only be stopped by name; stopping first keeps repeated
        // calls from running two rotations or two countdowns at once.
        StopCoroutine("RotationEnemyGuildMark");
        StopCoroutine("CheckNextBattleRemainSec");

        StartCoroutine("RotationEnemyGuildMark");
        StartCoroutine("CheckNextBattleRemainSec");  
    }

    IEnumerator RotationEnemyGuildMark()
    {
        _markList = GuildInfoData.GetGuildMarkBasicList();

        if (_markList == null)
        {
            GameUtil.Log("GuildMarList is null");

            yield break;
        }
             
        int _array = 0;
        int _max = _markList.Count;

        while (true)
        {
            if (_objectEnemyGuildIcon != null)
            {
                _objectEnemyGuildIcon.SetActive(true);
                // The post-increment sends the current mark and then advances; with three marks
                // the index runs 0, 1, 2 and wraps back to 0 just below.
                _objectEnemyGuildIcon.SendMessage("SetGuildMarkBasic", _markList[_array++]);
            }

            if (_array >= _max)
            { 
                _array = 0; 
            }

            yield return new WaitForSeconds(_rotationDelay);
         }        
    }

    IEnumerator CheckNextBattleRemainSec()
    {
        _labelRemainSec.text = string.Empty;

        StringBuilder _sb = new StringBuilder();
        // The remaining seconds are read once and then counted down locally, one per loop.
        int _sec = GuildWarManager.GetGlobalTypeRemainSec();
        int _hour = 0;
        int _min = 0;

        string _text1 = LocalTextData.GetLocalText(2942);

        while (true)
        {
            _sb.Length = 0;
            _sb.Append(_text1).Append(" ");

            _hour = GameUtil.GetRemainHour(_sec);
            _min = GameUtil.GetRemainMin(_sec);
            int _remainSec = GameUtil.GetRemainSec(_sec);

            // Only the two largest non-zero units are shown: hours and minutes, or minutes and
            // seconds, or seconds alone.
            if (_hour > 0)
            {
                _sb.Append(_hour).Append(LocalTextData.GetLocalText(10));
                _sb.Append(_min).Append(LocalTextData.GetLocalText(9));
            }
            else if (_min > 0)
            {
                _sb.Append(_min).Append(LocalTextData.GetLocalText(9));
                _sb.Append(_remainSec).Append(LocalTextData.GetLocalText(8));
            }
            else
            {
                _sb.Append(_remainSec).Append(LocalTextData.GetLocalText(8));
            }

            _labelRemainSec.text = _sb.ToString();

            yield return new WaitForSeconds(1.0f);

            // The label is written before the decrement, so zero is never displayed. Starting at
            // 2, it shows 2, then 1, and after the next wait the value reaches 0 and the loop
            // ends. A start value of 0 or less is shown once and ends after one wait.
            _sec--;

           if (_sec <= 0)
            {
                GuildWarStateCheckManager.Instance.CheckStartGuildWarDateInfo(_objectParent);
                break;
            }
        }
    }
}
