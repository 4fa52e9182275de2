/*
 * Shows the character's cost on _objectCost, passing the number on through
 * SendMessage("SetNumber"). It hides the cost on deck out and when the component is disabled.
 * SetBattleCharData supplies the character whose cost is shown.
 */
using UnityEngine;

/*
=========================================================================================================
    전투 캐릭터 cost
=========================================================================================================
*/
public class BattleCharCost : MonoBehaviour
{
    public GameObject _objectCost;

    // battle char data
    private BattleCharData _battleCharData;

    #region unity event

    private void OnDisable()
    {
        _objectCost.SetActive(false);
    }

    #endregion

    #region deck

    // deck out -> cost숨김
    private void SetDeckOut()
    {
        SetCostHide();
    }

    // cost보임
    private void SetCostShow()
    {
        // In no-cost mode the cost object is never shown, and nothing happens while no character
        // data is set.
        if (BattlePlayManager.IsNoneCostMode())
        {
            return;
        }

        if (_battleCharData != null && _battleCharData.GetChar() != null)
        {
            _objectCost.SetActive(true);
            _objectCost.SendMessage("SetNumber", _battleCharData.GetChar()._cost);
        }
    }
    // cost숨김
    private void SetCostHide()
    {
        _objectCost.SetActive(false);
    }

    private void SetBattleCharData(BattleCharData _battleCharData)
    {
        this._battleCharData = _battleCharData;
    }
    #endregion

}
