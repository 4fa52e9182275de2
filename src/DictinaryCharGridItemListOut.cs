/*
 * Fills one row of dictionary cells from a list of entries. It forwards the event trigger to each
 * cell before that cell's data, so clicks reach the same viewer.
 */
using UnityEngine;
using System.Collections.Generic;

public class DictinaryCharGridItemListOut : MonoBehaviour
{
    public int _lineMaxChar = 6;
    public List<GameObject> _objectGridItemIconList;

    List<CharDictionaryBasic> _charDictionaryBasicList;

    GameObject _objectEventTrigger;

    void SetEventTrigger( GameObject _object )
    {
        _objectEventTrigger = _object;
    }

    void SetCharDictionaryBasic( List<CharDictionaryBasic> _list )
    {
        _charDictionaryBasicList = _list;

        for ( int i = 0; i < _objectGridItemIconList.Count; i++ )
        {
            // Cells past the end of the list are hidden. A list of 4 entries across 6 cells fills
            // cells 0 to 3 and hides cells 4 and 5.
            if ( i >= _charDictionaryBasicList.Count )
            {
                _objectGridItemIconList[i].SetActive( false );
            }
            else
            {
                _objectGridItemIconList[i].SetActive( true );
                _objectGridItemIconList[i].SendMessage( "SetEventTrigger", _objectEventTrigger );
                _objectGridItemIconList[i].SendMessage( "SetDictionaryBasic", _charDictionaryBasicList[i] );
            }
        }
    }
}
