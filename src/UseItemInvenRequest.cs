/// <summary>
/// Loads the user's active items. On success, each response entry carrying active_item_index
/// becomes a UseItemInvenBasic with its index, code and remaining seconds, and is inserted into
/// UseItemInvenManager.
/// </summary>
public class UseItemInvenRequest : WebRequestBasic
{
    public UseItemInvenRequest(RequestCompleteDelegate _onDelegate) : base("selectActiveItem", _onDelegate)
    {
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int _result = System.Convert.ToInt32(this.GetJsonToString(_json, "result"));

        if (_result == (int)RequestResultCode.RRC_OK)
        {
            // Entries without active_item_index are skipped. Every code, including a failure,
            // reaches RequestComplete.
            for (int i = 0; i < _json.Count; i++)
            {
                JSONObject _useItemJson = _json[i];

                if (_useItemJson.GetField("active_item_index") == null)
                    continue;

                uint _useItemNumber = System.Convert.ToUInt32(this.GetJsonToString(_useItemJson, "active_item_index"));
                int _useItemCode = System.Convert.ToInt32(this.GetJsonToString(_useItemJson, "code"));
                int _remainSeconds = System.Convert.ToInt32(this.GetJsonToString(_useItemJson, "remain_seconds"));

                UseItemInvenManager.InsertUseItemInvenBaisic(new UseItemInvenBasic(_useItemNumber, _useItemCode, _remainSeconds));
            }
        }

        return this.RequestComplete(_result);
    }
}
