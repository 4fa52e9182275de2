/*
 * On enable, hides every object in _objectInActiveList when the battle is in any of the listed
 * duel, guild or territorial setting modes, and shows them otherwise.
 */
using UnityEngine;

public class BattleReadyExtendSequence : MonoBehaviour
{
	public GameObject[] _objectInActiveList;

	void OnEnable()
	{
        // Visible by default; any single matching mode turns the whole list off.
        bool isActive = true;
        if(BattlePlayManager.IsDuelBattleSettingMode() == true
            || BattlePlayManager.IsGuildDeckSetting() == true
            || BattlePlayManager.IsGuildWar() == true
            || BattlePlayManager.IsTerritorialDefenceAllocate() == true
            || BattlePlayManager.IsTerritorialDefenceRelocate() == true
            || BattlePlayManager.IsNewStarDuelSettingMode() == true
            )
        {
            isActive = false;
        }

        for(int i = 0, count = _objectInActiveList.Length; i < count; ++i)
        {
            _objectInActiveList[i].SetActive(isActive);
        }
	}
}
