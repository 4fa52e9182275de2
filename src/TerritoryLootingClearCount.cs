/*
 * On each enable, shows the daily territory clear count by putting it in place of every @ in a
 * localized text.
 */
using UnityEngine;

public class TerritoryLootingClearCount : MonoBehaviour {

    public GameObject _objectClearCountText;

    private void OnEnable() {
        _objectClearCountText.SendMessage("SetText", LocalTextData.GetLocalText(2697).Replace("@", UserDataManager.DailyData.GetTerritoryClearCount().ToString()));
    }


}
