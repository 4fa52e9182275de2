/*
 * Registers this tooltip with BackButtonManager while enabled and passes the current guild war
 * castle to this object's components through SetCastleInfo, closing at once when there is no
 * castle.
 */
using UnityEngine;

public class GuildWarBattleReadyTooltip : MonoBehaviour
{
    void OnEnable()
    {
        BackButtonManager.OpenWindow(gameObject);

        GuildWarCastleBasic _currentCastleBasic = BattlePlayManager.GetGuildwarCastleBasic();

        if (_currentCastleBasic != null)
        {
            gameObject.SendMessage("SetCastleInfo", _currentCastleBasic);
        }
        else
        {
            OnClose();
        }
    }

    void OnDisable()
    {
        BackButtonManager.CloseWindow(gameObject);
    }

    public void OnClose()
    {
        gameObject.SetActive(false);
    }
}
