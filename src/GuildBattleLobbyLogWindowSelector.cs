/*
 * During a guild war match this opens the battle log window; otherwise it opens the previous
 * result window.
 */
using UnityEngine;

public class GuildBattleLobbyLogWindowSelector : MonoBehaviour
{
    public GameObject _objectBattleLogWindow;
    public GameObject _objectPrevResultWindow;

    public void OnClickLobbyLogButton()
    {
        if (GuildWarManager.GetGuildWarMatchType() == GuildWarMatchType.GWMT_MATCH)
        {
            _objectBattleLogWindow.SetActive(true);
        }
        else
        {
            _objectPrevResultWindow.SetActive(true);
        }
    }
}
