/*
 * Requests the hot deal packages, sending the package index HotDealManager holds, and rebuilds
 * HotDealManager's package data from the reply. InitHotDealPackage runs before the result is
 * checked, so it runs on failure too. On success the reply's index replaces the stored one. Each
 * package entry becomes a HotdealPackageBasic with its goods and colour, each bought entry adds a
 * bought index, and the packages are sorted last.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Request that loads the hot deal packages: each package with its start and end seconds, price,
/// titles, look and item list, and the packages already bought.
/// </summary>
public class HotdealPackageShopRequest : WebRequestBasic
{
    public HotdealPackageShopRequest(RequestCompleteDelegate _onDelegate)
            : base("selectHotdealPackage", _onDelegate)
    {
        // The stored index is sent, and on success the reply's index is written back, so the
        // manager's index follows the server's.
        _requestJson.AddField("hotdeal_package_index", HotDealManager.GetHotDealPackageIndex().ToString());
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int result = Convert.ToInt32(RequestHelper.GetJsonToString(_json, "result"));

        // 핫딜 패키지 정보 초기화
        HotDealManager.InitHotDealPackage();

        // Only success fills the manager; the reset above has already run for every result.
        if (result == (int)WebServerModule.WSRET_TYPE.WSRT_SUCCESS)
        {
            // uint.Parse throws on a negative or non-numeric index.
            HotDealManager.SetHotDealPackageIndex(uint.Parse(RequestHelper.GetJsonToString(_json, "hotdeal_package_index")));

            // An entry with "package_index" is a package; otherwise an entry with "buy_index"
            // marks a package already bought.
            for (int i = 0; i < _json.Count; ++i)
            {
                JSONObject resultJson = _json[i];
                // An entry that has both fields is treated only as a package, because the bought
                // check is an else-if.
                if (resultJson.GetField("package_index") != null)
                {
                    List<RandomGoodsBasic> goodsList = new List<RandomGoodsBasic>();
                    JSONObject itemListJson = resultJson.GetField("item_list");
                    // The null check is in the loop condition, so a missing item_list gives an
                    // empty goods list instead of an error.
                    for (int j = 0; itemListJson != null && j < itemListJson.Count; ++j)
                    {
                        RandomGoodsBasic goodsBasic = new RandomGoodsBasic();
                        goodsBasic._type = int.Parse(RequestHelper.GetJsonToString(itemListJson[j], "type"));
                        goodsBasic._code = int.Parse(RequestHelper.GetJsonToString(itemListJson[j], "code"));
                        goodsBasic._count = int.Parse(RequestHelper.GetJsonToString(itemListJson[j], "count"));
                        goodsList.Add(goodsBasic);
                    }

                    // Each channel arrives as a 0..255 integer and is divided by 255f into Unity's
                    // 0..1 range; for example, 128 gives about 0.502. Alpha keeps Color's default
                    // of 1.
                    Color color = new Color(int.Parse(RequestHelper.GetJsonToString(resultJson, "color_r")) / 255f,
                                            int.Parse(RequestHelper.GetJsonToString(resultJson, "color_g")) / 255f,
                                            int.Parse(RequestHelper.GetJsonToString(resultJson, "color_b")) / 255f);
                    // The start and end seconds, buy fields and sort value go through int.Parse,
                    // so one non-numeric field throws and stops the whole parse. The titles and
                    // the npc and icon strings are passed as they arrive.
                    HotDealManager.AddHotDealPackageBasic(new HotdealPackageBasic(uint.Parse(RequestHelper.GetJsonToString(resultJson, "package_index")),
                                                                                  int.Parse(RequestHelper.GetJsonToString(resultJson, "start_seconds")),
                                                                                  int.Parse(RequestHelper.GetJsonToString(resultJson, "end_seconds")),
                                                                                  int.Parse(RequestHelper.GetJsonToString(resultJson, "buy_type")),
                                                                                  int.Parse(RequestHelper.GetJsonToString(resultJson, "buy_code")),
                                                                                  int.Parse(RequestHelper.GetJsonToString(resultJson, "buy_count")),
                                                                                  int.Parse(RequestHelper.GetJsonToString(resultJson, "sort_value")),
                                                                                  RequestHelper.GetJsonToString(resultJson, "title_kor"),
                                                                                  RequestHelper.GetJsonToString(resultJson, "title_jap"),
                                                                                  RequestHelper.GetJsonToString(resultJson, "title_eng"),
                                                                                  RequestHelper.GetJsonToString(resultJson, "title_tw"),
                                                                                  RequestHelper.GetJsonToString(resultJson, "title_th"),
                                                                                  color,
                                                                                  RequestHelper.GetJsonToString(resultJson, "npc"),
                                                                                  RequestHelper.GetJsonToString(resultJson, "icon"),
                                                                                  goodsList));
                }
                else if (resultJson.GetField("buy_index") != null)
                {
                    // A bought entry is stored as a bare package index, in reply order.
                    HotDealManager.AddBuyHotDealPackageBasic(uint.Parse(RequestHelper.GetJsonToString(resultJson, "buy_index")));
                }
            }

            // Sorting runs once, after every package and bought entry has been added.
            HotDealManager.ListSortHotDealPackageBasic();
        }

        // Every result, success or not, is passed on to RequestComplete.
        return RequestComplete(result);
    }
}
