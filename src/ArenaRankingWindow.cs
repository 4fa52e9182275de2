/*
 * Turns the ranking grid object on and off along with this window.
 */
using UnityEngine;

public class ArenaRankingWindow : MonoBehaviour
{
    public GameObject _objectGrid;

    void OnEnable()
    {
        _objectGrid.SetActive( true );
    }

    void OnDisable()
    {
        _objectGrid.SetActive( false );
    }
}
