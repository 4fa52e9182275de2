/*
 * On each enable, fills both sides of a guild war match screen from cached data. For the player's
 * guild and for the enemy guild found by GuildWarManager's enemy index, it sets the guild name,
 * mark sprite, mark line sprite and rank. Any lookup that returns null leaves its labels and
 * sprites as they were.
 */
using UnityEngine;

public class GuildwarMatchEffect : MonoBehaviour
{
    public GameObject _objectOwnerGuildIcon;
    public GameObject _objectEnemyGuildIcon;
    public GameObject _objectOwnerGuildIconLine;
    public GameObject _objectEnemyGuildIconLine;

    public UILabel _labelOwnerGuildID;
    public UILabel _labelEnemyGuildID;
    public UILabel _labelOwnerGuildRank;
    public UILabel _labelEnemyGuildRank;

    void OnEnable()
    {
        GuildHomeBasic _basicOwner = GuildManager.GetMyGuildHomeInfo();

        if (_basicOwner != null)
        {
            _labelOwnerGuildID.text = _basicOwner.GetName();

            GuildMarkBasic _basicMark = GuildInfoData.GetGuildMarkBasicByIndex(_basicOwner.GetMark());
            GuildInfoBasic _basicInfo = GuildInfoData.GetGuildInfoBasicByLevel(_basicOwner.GetLevel());

            // Sprites are changed only on icons active in the hierarchy, because Unity does not
            // deliver SendMessage to inactive objects.
            if(_basicMark != null && _objectOwnerGuildIcon.activeInHierarchy)
            {
                _objectOwnerGuildIcon.SendMessage("ChangeSpriteByPath", _basicMark._markName);
            }

            if (_basicInfo != null && _objectOwnerGuildIconLine.activeInHierarchy)
            {
                _objectOwnerGuildIconLine.SendMessage("ChangeSpriteByPath", _basicInfo._markLineName);
            }
        }

        GuildwarRankingBasic _rankingOwner = GuildWarManager.GetOwnerGuildRankingBasic();

        if(_rankingOwner != null)
        {
            // A rank of 0 shows "-"; any other rank replaces "@" in a localized template, so rank
            // 5 puts "5" in its place.
            if (_rankingOwner._guildRank == 0)
            {
                _labelOwnerGuildRank.text = "-";
            }
            else
            {
                _labelOwnerGuildRank.text = LocalTextData.GetLocalText(3073).Replace("@", _rankingOwner._guildRank.ToString());
            }
        }
       
        GuildHomeBasic _basicEnemy = GuildManager.GetGuildHomeByIndex(GuildWarManager.GetEnemyGuildIndex());

        if (_basicEnemy != null)
        {
             _labelEnemyGuildID.text = _basicEnemy.GetName();
              
             GuildMarkBasic _basicMark = GuildInfoData.GetGuildMarkBasicByIndex(_basicEnemy.GetMark());
             GuildInfoBasic _basicInfo = GuildInfoData.GetGuildInfoBasicByLevel(_basicEnemy.GetLevel());

             if (_basicMark != null && _objectEnemyGuildIcon.activeInHierarchy)
             {
                 _objectEnemyGuildIcon.SendMessage("ChangeSpriteByPath", _basicMark._markName);
             }

             if (_basicInfo != null && _objectEnemyGuildIconLine.activeInHierarchy)
             {
                 _objectEnemyGuildIconLine.SendMessage("ChangeSpriteByPath", _basicInfo._markLineName);
             }
        }

        // The enemy rank comes from the ranking cache by enemy index, with the same "-" rule for
        // rank 0.
        GuildwarRankingBasic _rankingEnemy = GuildWarManager.GetGuildwarRankingBasicByIndex(GuildWarManager.GetEnemyGuildIndex());
        
        if(_rankingEnemy != null)
        {
            if (_rankingEnemy._guildRank == 0)
            {
                _labelEnemyGuildRank.text = "-";
            }
            else
            {
                _labelEnemyGuildRank.text = LocalTextData.GetLocalText(3073).Replace("@", _rankingEnemy._guildRank.ToString());
            }
        }      
    }
}
