/*
 * Loads the whole item inventory with a selectItemInven request. A failed result returns before
 * anything changes. On success the code clears ItemInvenManager, refills it from each child that
 * has inven_index, and then calls LoadPlayerPrefs.
 */
using System;


public class ItemInvenRequest : WebRequestBasic
{
	public ItemInvenRequest(RequestCompleteDelegate _onDelegate) 
            : base("selectItemInven", _onDelegate){}

    public override int OnRequestParse(JSONObject _json)
    {
        int result = Convert.ToInt32(RequestHelper.GetJsonToString(_json, "result"));
        if (result != (int)WebServerModule.WSRET_TYPE.WSRT_SUCCESS)
        {
            return RequestComplete(result);
        }

        // Clearing happens only after success is confirmed, so a failed reply never empties the
        // client inventory.
        ItemInvenManager.Clear();

        for (int i = 0; i < _json.Count; ++i) 
        {
            JSONObject inven_json = _json[i];
            if (inven_json.GetField("inven_index") == null)
            {
                continue;
            }

            uint index          = Convert.ToUInt32(RequestHelper.GetJsonToString(inven_json, "inven_index"));
            int code            = Convert.ToInt32(RequestHelper.GetJsonToString(inven_json, "code"));
            int count           = Convert.ToInt32(RequestHelper.GetJsonToString(inven_json, "count"));
            int category        = Convert.ToInt32(RequestHelper.GetJsonToString(inven_json, "category"));

            // One entry is built per child from index, code, count and category, with a trailing 0
            // and false.
            ItemInvenManager.InsertInven(new ItemInvenBasic(index, code, count, category, 0), false);
        }

        // Called only after every entry has been inserted.
        ItemInvenManager.LoadPlayerPrefs();
        return RequestComplete(result);
    }
}
