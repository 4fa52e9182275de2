/*
 * Shows the detail panel for a selected castle and starts a battle against it. SetInfo routes the
 * castle to the my-team panel for attacker castles and to the enemy panel otherwise. The owner
 * window set by SetOwnerWindow receives the formation and close messages.
 */
using UnityEngine;

public class GuildWarsCastleInfo : MonoBehaviour
{
    public GameObject _objectMyTeam;
    public GameObject _objectEnemyTeam;
    GameObject _objectOwnerWindow;
    GuildWarCastleBasic _castleBasic;

    void SetOwnerWindow(GameObject _ownerWindow)
    {
        _objectOwnerWindow = _ownerWindow;
    }

    void SetInfo(GuildWarCastleBasic _basic)
    {
        _castleBasic = _basic;

        _objectMyTeam.SetActive(false);
        _objectEnemyTeam.SetActive(false);

        if ((int)_castleBasic.GetGuildwarsCastleType() == (int)GuildWarCastleType.GWCT_ATTACKER)
        {
            _objectMyTeam.SetActive(true);
            _objectMyTeam.SendMessage("SetCastleInfo", _castleBasic);
        }
        else
        {
            _objectEnemyTeam.SetActive(true);
            _objectEnemyTeam.SendMessage("SetCastleInfo", _castleBasic);
        }
    }

    public void OnClickFormation()
    {
        if (_castleBasic == null)
        {
            return;
        }

        _objectOwnerWindow.SendMessage("OnClickShowPlayerFormation", _castleBasic._ownerIndex);
    }

    public void OnClickBattleEnter()
    {
        if (_castleBasic == null)
        {
            return;
        }

        // IsBattleAble is checked first, and the join request is sent only when it returns true.
        if (GuildwarMapManager.IsBattleAble(_castleBasic, true))
        {
            WebServerModule.instance.Request(new GuildwarBattleJoinRequest(_castleBasic, OnCompleteBattleJoinRequest));
        }
    }

    void OnBattleJoinFail()
    {
    }

    void OnCompleteBattleJoinRequest()
    {
        // After the join succeeds, the battle state is set up in this order: repeat state reset,
        // map index, guild wars mode, play data from this castle and zero simulation seconds. The
        // battle then starts before the fade.
        BattleRepeatManager.Initialize();
        BattlePlayManager.SetBackgroundMapIndex(_castleBasic._objectBasic._battleMapIndex);
        BattlePlayManager.SetBattleModeType(BattleModeType.BATTLE_MODE_GUILDWARS, true);
        BattlePlayManager.SetPlayDataByGuildwarCastleSelecter(_castleBasic);
        BattlePlayManager.SetSimulationSeconds(0);
        BattlePlayManager.StartBattle();
        // The scene loads only after the fade-in completes, using the map index set above.
        BlackScene.instance.SetFadeIn(LoadBattleViewScene);
    }

    void LoadBattleViewScene()
    {
        LoadingManager.LoadLevelAsync(7, BackgroundMapData.GetUiMapPath(BattlePlayManager.GetBackgroundMapIndex() ));
    }

    void OnCloseCastleInfo()
    {
        // The owner is notified only while it is active in the hierarchy, and this panel hides
        // itself either way.
        if (_objectOwnerWindow != null && _objectOwnerWindow.activeInHierarchy)
        {
            _objectOwnerWindow.SendMessage("OnCloseCastleInfo");
        }

        gameObject.SetActive(false);
    }
}
