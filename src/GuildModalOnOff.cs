/*
 * Ties the visibility of the modal panel and reward grid to this object's enabled state, skipping
 * either reference if it is unassigned. Disabling hides them in the reverse order.
 */
using UnityEngine;

public class GuildModalOnOff : MonoBehaviour {
    public  GameObject      _objectModalPanel;
    public  GameObject      _objectRewardGrid;

    private void OnEnable()
    {
        if( _objectModalPanel != null ) _objectModalPanel.SetActive( true );
        if( _objectRewardGrid != null ) _objectRewardGrid.SetActive( true );
    }
    private void OnDisable()
    {
        if( _objectRewardGrid != null ) _objectRewardGrid.SetActive( false );
        if( _objectModalPanel != null ) _objectModalPanel.SetActive( false );
    }
}
