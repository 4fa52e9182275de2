/*
 * Lobby button for the battle history window. It is visible only while history is open, checks
 * once a second whether to show its new marker, and on click opens the window at the default tab.
 */
using UnityEngine;
using System.Collections;

public class ShowBattleHistoryButton : MonoBehaviour
{
    public GameObject _objectNew = null;
    public GameObject _objectBattleHistoryWindow = null;
    public LobbyWindowType _returnLobbyWindowType;
    public BattleModeType _defaultTabType = BattleModeType.BATTLE_MODE_ARENA_TOURNAMENT;

    void Awake()
    {
        // An object deactivated here gets no OnEnable, so polling never starts for it.
        gameObject.SetActive(BattleHistoryData.IsBattleHistoryOpen());
    }

    void OnEnable()
    {
        // Started by name so OnDisable can stop it by the same name.
        StartCoroutine("ProcessCheckNew");
    }

    void OnDisable()
    {
        StopCoroutine("ProcessCheckNew");
    }

    public void OnClickBattleHistory()
    {
        // The default tab's enum value serves as the history index; a null entry makes the click
        // do nothing.
        BattleHistoryBasic basic = BattleHistoryData.GetBattleHistoryBasicByIndex((int)_defaultTabType);
        if (basic != null)
        {
            if (BattleHistoryManager.IsHistoryNew())
            {
                BattleHistoryManager.SaveHistorySeason();
            }

            BattleHistoryManager.ReturnLobbyWindowType = _returnLobbyWindowType;

            // Activating first runs the window's Awake and OnEnable before it receives the open
            // message.
            _objectBattleHistoryWindow.SetActive(true);
            _objectBattleHistoryWindow.SendMessage("OpenBattleHistoryContain", basic);
        }
    }

    IEnumerator ProcessCheckNew()
    {
        while (true)
        {
            _objectNew.SetActive(BattleHistoryManager.IsHistoryNew());
            yield return new WaitForSeconds(1.0f);
        }
    }
}
