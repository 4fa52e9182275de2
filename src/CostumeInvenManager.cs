/*
 * Keeps a process-wide list of costume inventory entries (CostumeInvenBasic) that every caller
 * shares. Entries enter through InsertInven, which can also record them in PlayerPrefs under a key
 * built from the user index and the inventory index. AddInvenByClient changes the count of an
 * entry found by its inventory index. The lookups search by inventory index or by costume code and
 * return the first match. Clear empties only the in-memory list and leaves PlayerPrefs as it is.
 */
using System.Collections.Generic;
using UnityEngine;

public class CostumeInvenManager
{
    /// <summary>
    /// Shared state: GetCostumeInvenList hands out this same list object, so a change made through
    /// it changes the manager's contents.
    /// </summary>
    private static List<CostumeInvenBasic> _costumeInvenList = new List<CostumeInvenBasic>();

  	public static void Clear()
  	{
        _costumeInvenList.Clear();
  	}

    // 클라이언트에서 인덱스를 통한 추가 연산
    public static CostumeInvenBasic AddInvenByClient(uint _invenindex, int _count)
    {
        // On no match nothing changes and null is returned, so callers must check the result.
        // _count is added as given, so a negative value lowers the count.
        CostumeInvenBasic findInvenBasic = _costumeInvenList.Find(r => r.GetInvenIndex()==_invenindex );
        if(findInvenBasic != null){
            findInvenBasic.AddCostumeCount(_count);
        }
        return findInvenBasic;
    }

    public static void InsertInven(CostumeInvenBasic _basic, bool _save){
        // There is no duplicate check, so a second entry with the same inventory index is also
        // added, and the lookups return only the first one.
        _costumeInvenList.Add(_basic);
        if(_save){
            SaveInvenPlayerPrefs(_basic, _save);
        }
    }

    public static void SaveInvenPlayerPrefs(CostumeInvenBasic _basic, bool _save)
    {
        // The key is "_costumeInven" + user index + "_" + inventory index. PlayerPrefs.Save runs
        // only when _save is true; otherwise the write waits for a later save.
        PlayerPrefs.SetString("_costumeInven" + UserDataManager.UserData.GetUserIndex() + "_" + _basic.GetInvenIndex().ToString(), string.Empty);
        if(_save){
            PlayerPrefs.Save();
        }
    }

    public static int GetCount()
    {
        return _costumeInvenList.Count;
    }

    public static bool IsInvenCostume(int _code)
    {
        if(_costumeInvenList.Find(r => r.GetCostumeCode()==_code) != null){
            return true;
        }

        return false;
    }

    public static List<CostumeInvenBasic> GetCostumeInvenList()
    {
        return _costumeInvenList;
    }

    public static CostumeInvenBasic GetCostumeBasicByInvenindex(uint _invenIndex)
    {
        CostumeInvenBasic returnBasic = _costumeInvenList.Find(r => r.GetInvenIndex() == _invenIndex);
        // A miss is logged and returns null instead of throwing.
        if(returnBasic == null){
            GameUtil.Log("GetCostumeBasicByInvenindex Function InvenBasic is Null");
        }
        return returnBasic;
    }

    public static CostumeInvenBasic GetCostumeBasicByCostumeCode(int _code)
    {
        CostumeInvenBasic returnBasic = _costumeInvenList.Find( r => r.GetCostumeCode() == _code );
        if(returnBasic == null){
            GameUtil.Log("GetCostumeBasicByCostumeCode Function InvenBasic is Null CostumeCode : " + _code);
        }
        return returnBasic;
    }
}
