/*
 * Shows the duel ranking grid while the window is open and sets the help text for whichever duel
 * mode is active. In any other mode the help text is left unchanged.
 */
using UnityEngine;

public class DuelRankingWindow : MonoBehaviour
{
    public GameObject _objectGrid;
    public GameObject _objectHelpText;

    void OnEnable()
    {
        _objectGrid.SetActive( true );

        SetHelpText();
    }

    void OnDisable()
    {
        _objectGrid.SetActive( false );
    }

    void SetHelpText()
    {
        if ( BattlePlayManager.IsDuelBattleMainMode() )
        {
            _objectHelpText.SendMessage( "SetText", LocalTextData.GetLocalText( 1655 ) );
        }
        else if ( BattlePlayManager.IsNewStarDuelMainMode() )
        {
            _objectHelpText.SendMessage( "SetText", LocalTextData.GetLocalText( 2867 ) );
        }
    }
}
