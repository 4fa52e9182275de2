/*
 * Picks the buttons shown after an escort battle. All four are hidden first. A win shows either
 * the next-stage button or the safe-area button, labelled with the current point's name, and a
 * loss shows the retry and OK buttons.
 */
#region

using UnityEngine;

#endregion

public class EscortButtonList : MonoBehaviour
{
    public GameObject             _objectNextStageButton;
    public GameObject             _objectSafetyAreaButton;
    public GameObject             _objectRecoverEndRetryButton;
    public GameObject             _objectOk;

    //--------------------------------
    //수송전 전투 결과
    private void SetEscortResultButton(bool _win)
    {
        _objectRecoverEndRetryButton.SetActive(false);
        _objectOk.SetActive(false);

        _objectNextStageButton.SetActive(false);
        _objectSafetyAreaButton.SetActive(false);

        if(_win)
        {
            var _escortBattlePointBasic = EscortBattleInfoData.GetPointBasicByIndex(EscortBattleManager.GetProgressStage());
            // If no point data exists for the progress stage, a win leaves every button hidden.
            if(_escortBattlePointBasic != null)
            {
                // Only a battle-point zone counts as a next stage; any other zone type takes the
                // safe-area branch.
                if(_escortBattlePointBasic._zoneType == (int)EscortBattleZoneType.ESCORT_ZONE_BATTLEPOINT)
                {
                    //다음 스테이지
                    _objectNextStageButton.SetActive(true);
                    // The label is local text 1202 joined directly to the point name, then a space
                    // and local text 1340.
                    _objectNextStageButton.SendMessage("SetText", string.Format("{0}{1} {2}", LocalTextData.GetLocalText(1202), _escortBattlePointBasic._name, LocalTextData.GetLocalText(1340)));
                }
                else
                {
                    //안전지대 도달
                    _objectSafetyAreaButton.SetActive(true);
                    _objectSafetyAreaButton.SendMessage("SetText", string.Format("{0} {1}", _escortBattlePointBasic._name, LocalTextData.GetLocalText(1340)));
                }
            }
        }
        else
        {
            //패배     
            _objectRecoverEndRetryButton.SetActive(true);
            _objectOk.SetActive(true);
        }
    }
}
