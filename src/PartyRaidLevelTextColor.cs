/*
 * Colors a level label with a top and bottom gradient, chosen by a 1-based level from two
 * inspector color arrays.
 */
using UnityEngine;


////////////////////////////////////////////////////////////////////////////////////////////////////
// class : PartyRaidLevelTextColor
using System;
using Random = UnityEngine.Random;
using Object = UnityEngine.Object;

public class PartyRaidLevelTextColor : MonoBehaviour
{
    public GameObject _objectLevelText;
    public Color[] _colorTopArray;
    public Color[] _colorBottomArray;
    
    void SetLevelColor(int _level)
    {
        // Valid levels are 1 to the length of the top array; level 2, for example, uses element 1
        // of each array.
        if(_level <= 0 || _level > _colorTopArray.Length)
            return;
            
        _objectLevelText.SendMessage("SetTextTopGradation", _colorTopArray[_level - 1]);
        _objectLevelText.SendMessage("SetTextBottomGradation", _colorBottomArray[_level - 1]);
    }
}
