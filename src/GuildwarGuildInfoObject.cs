/*
 * Fills one guild's row in a guild war view with its name, remaining and total points, a progress
 * bar and a guild mark icon, then sends Sort to _objectSort.
 */
using UnityEngine;

public class GuildwarGuildInfoObject : MonoBehaviour
{
    public GameObject _objectSort;
    public UILabel _labelGuildName;
    public UILabel _labelPoint;
    public UILabel _labeMaxPoint;
    public UISprite _spritePrograss;

    public Vector3 _vIconPos;
    public Vector3 _vIconScale;

    private GameObject _objectIcon;

    /// <summary>
    /// The icon is created once and left inactive until a mark is found for it.
    /// </summary>
    void CreateIcon()
    {
        if(_objectIcon == null)
        {
            _objectIcon = Instantiate(Resources.Load("Prefabs/Icon/GuildIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
            
            Transform t = _objectIcon.transform;
            t.parent = transform;
            t.localPosition = _vIconPos;
            t.localScale = _vIconScale;

            _objectIcon.SetActive(false);        
        }
    }


    void SetGuildInfo(GuildwarGuildinfo _data)
    {
        _labelGuildName.text = _data._guildName;
        _labelPoint.text = _data._remainPoint.ToString();
        _labeMaxPoint.text = string.Format("/{0}", _data._totalPoint.ToString());

        // Progress is remaining over total; for example, 30 of 120 gives a fill of 0.25 and a
        // total label of "/120".
        float fillAmount = (float)_data._remainPoint / (float)_data._totalPoint;
        _spritePrograss.fillAmount = fillAmount;

        GuildMarkBasic _basicMark = GuildInfoData.GetGuildMarkBasicByIndex(_data._guildMark);
       
        if(_basicMark != null)
        {
            CreateIcon();

            if (_basicMark != null)
            {
                _objectIcon.SetActive(true);
                _objectIcon.SendMessage("SetGuildMarkBasic", _basicMark);

                _objectIcon.SendMessage("OnColliderEnabled", false);
                // The icon receives the mark's index as a uint and a mark line chosen by guild
                // level; with no entry for that level, the line is left as it was.
                _objectIcon.SendMessage("SetUniqueIndex", (uint)_basicMark._index);

                GuildInfoBasic _basicGuild = GuildInfoData.GetGuildInfoBasicByLevel(_data._guildLevel);

                if (_basicGuild != null)
                {
                    _objectIcon.SendMessage("SetMarkLine", _basicGuild._markLineName);
                }
            }
        }

        _objectSort.SendMessage("Sort");
    }
}
