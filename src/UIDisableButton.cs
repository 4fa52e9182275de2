/*
 * Each click flips the shared UI-out state.
 */
using UnityEngine;

public class UIDisableButton : MonoBehaviour
{
    public void OnClickDisableButton()
    {
        UIDisableManager.SetUIOut ( !UIDisableManager.IsUIOut () );
    }
}
