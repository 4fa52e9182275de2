/// <summary>
/// Downloads the billing product table and rebuilds BillingManager from it. On success the manager
/// is cleared, and each element of the response root that carries a goods index becomes a
/// BillingDataBasic holding its Android and iOS codes, names and text strings. Price localization
/// then runs over the new list. On any other result the existing table is left untouched and only
/// RequestComplete runs.
/// </summary>
public class BillingRequest : WebRequestBasic
{
    public BillingRequest(RequestCompleteDelegate _onDelegate)
        : base("selectBillingDataBasic", _onDelegate)
    { }

    public override int OnRequestParse(JSONObject _json)
    {
        int result = System.Convert.ToInt32(GetJsonToString(_json, "result"));
        switch (result)
        {
            case 0:
                {
                    BillingManager.Instance.Clear();
                    for (int i = 0; i < _json.Count; ++i)
                    {
                        JSONObject arraySingle = _json[i];
                        if (arraySingle.GetField("_goodsIndex") == null)
                            continue;

                        BillingManager.Instance.SetDataBasic(new BillingDataBasic(System.Convert.ToInt32(GetJsonToString(arraySingle, "_code")),
                                                                                    System.Convert.ToInt32(GetJsonToString(arraySingle, "_goodsIndex")),
                                                                                    System.Convert.ToInt32(GetJsonToString(arraySingle, "_androidCode")),
                                                                                    GetJsonToString(arraySingle, "_androidName"),
                                                                                    GetJsonToString(arraySingle, "_androidTextString"),
                                                                                    System.Convert.ToInt32(GetJsonToString(arraySingle, "_iosCode")),
                                                                                    GetJsonToString(arraySingle, "_iosName"),
                                                                                    GetJsonToString(arraySingle, "_iosTextString")));
                    }

                    // Localization runs after the loop so that it sees the full rebuilt table.
                    PlatformManager.SetPriceLocalization();
                }
                break;
            default:
                break;
        }

        return RequestComplete(result);
    }
}
