/*
 * Holds event indexes that have been recorded as cleared, in a static list that every caller
 * shares until Clear is called; inserts ignore duplicates.
 */
using UnityEngine;
using System.Collections.Generic;

public class RecoveryRewardManager : MonoBehaviour
{

    static List<uint> _recoveryEventClearData = new List<uint>();

    public static void Clear()
    {
        _recoveryEventClearData.Clear();
    }

    public static void InsertRecoveryEventData(uint _createIndex)
    {
        if (_recoveryEventClearData.Contains(_createIndex))
        {
            return;
        }

        _recoveryEventClearData.Add(_createIndex);
    }

    public static bool IsRecoveryEventData(uint _creteIndex)
    {
        return _recoveryEventClearData.Contains(_creteIndex);
    }
}
