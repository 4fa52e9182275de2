/*
 * Reloads the whole equipment inventory from the server. On success it clears the local inventory,
 * inserts each returned item, applies the stored client preferences and then sorts the list, in
 * that order.
 */
using System;

public class EquipInvenRequest : WebRequestBasic
{
    public EquipInvenRequest(WebRequestBasic.RequestCompleteDelegate _onDelegate) : base("selectEquipInven", _onDelegate)
    {
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int _returnCode = Convert.ToInt32(base.GetJsonToString(_json, "result"));
        if (_returnCode == 0)
        {
            EquipInvenManager.Clear();
            for (int i = 0; i < _json.Count; i++)
            {
                JSONObject data = _json[i];
                if (data.GetField("inven_index") != null)
                {
                    EquipInvenBasic _basic = new EquipInvenBasic(Convert.ToUInt32(base.GetJsonToString(data, "inven_index")), int.Parse(base.GetJsonToString(data, "code")), 0);
                    EquipInvenManager.InsertInven(_basic, false);
                }
            }
            EquipInvenManager.LoadPlayerPrefs();
            // Sorting runs once, after every item and the stored preferences are loaded.
            EquipInvenManager.SortEquipInvenBasicList();
        }
        return base.RequestComplete(_returnCode);
    }
}
