/*
 * Holds the four strings from a purchase response and checks that the fields needed to use it are
 * present.
 */
using UnityEngine;

//Android 결제성공후 response에서 받아오는 값들
public class PurchasePaymentData
{
    public string _dev_payload = string.Empty;
    public string _purchase_token = string.Empty;
    public string _transaction_id = string.Empty;
    public string _pay_id = string.Empty;

    public PurchasePaymentData(string _dp, string _pt, string _ti, string _pi)
    {
        _dev_payload    = _dp;
        _purchase_token = _pt;
        _transaction_id = _ti;
        _pay_id         = _pi;
    }

    /// <summary>
    /// Only the dev payload and purchase token are required. IsNullOrEmpty treats both null and
    /// empty as missing, and the transaction and pay ids are not checked.
    /// </summary>
    public bool IsOk()
    {
        if (string.IsNullOrEmpty(_dev_payload) == true)
            return false;

        if (string.IsNullOrEmpty(_purchase_token) == true)
            return false;

        return true;
    }
}
