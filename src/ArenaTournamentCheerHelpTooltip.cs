/*
 * A help tooltip that registers with BackButtonManager while enabled and closes by deactivating
 * itself, from its close button or from OnClose.
 */
using UnityEngine;

public class ArenaTournamentCheerHelpTooltip : MonoBehaviour
{
    void OnEnable()
    {
        BackButtonManager.OpenWindow(gameObject);
    }

    //------------------------------------
    void OnDisable()
    {
        BackButtonManager.CloseWindow(gameObject);
    }

    //------------------------------------
    public void OnClickClose()
    {
        gameObject.SetActive(false);
    }

    //------------------------------------
    void OnClose()
    {
        OnClickClose();
    }
}
