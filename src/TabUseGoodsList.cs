/*
 * Shows one currency button for each entry of the selected tab's use-goods list. Buttons are
 * pooled: SetUseGoodsList hides every button, then reuses or creates one per entry, sets its code
 * and type by SendMessage, and lays out the active ones. The pool only grows, and hidden buttons
 * are reused first.
 */
using System.Collections.Generic;
using UnityEngine;

public class TabUseGoodsList : MonoBehaviour
{
    public Vector3 _currencyPos;
    public Vector3 _currencyGap;
    private List<GameObject> _currencyButtonList = new List<GameObject>();

    private void OnDisable()
    {
        // Uses the same IsNotChangeLevel rule as ShopWindow, keeping the buttons visible for that
        // kind of disable.
        if (LoadingManager.IsNotChangeLevel())
        {
            return;
        }
        InActiveCurrencyButtonList();
    }

    /// <summary>
    /// Returns the first inactive pooled button, or creates one from the Resources prefab. A new
    /// button is parented here at scale 0.9 and added to the pool, so later calls can reuse it.
    /// </summary>
    private GameObject GetCurrencyButton()
    {
        for (int i = 0; i < _currencyButtonList.Count; i++)
        {
            if (!_currencyButtonList[i].activeSelf)
            {
                return _currencyButtonList[i];
            }
        }
        GameObject currencyButton = Instantiate(
            Resources.Load("Prefabs/GlobalGUI/Button - Currency", typeof(GameObject))
            as GameObject, Vector3.zero, Quaternion.identity);
        currencyButton.transform.parent = transform;
        currencyButton.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
        currencyButton.transform.localPosition = Vector3.zero;
        _currencyButtonList.Add(currencyButton);
        return currencyButton;
    }

    /// <summary>
    /// Places the active buttons in list order from _currencyPos, stepping by _currencyGap. For
    /// example, with pos (0,0,0), gap (-80,0,0) and three active buttons, they land at x = 0, -80
    /// and -160.
    /// </summary>
    private void SetCurrencyButtonPosition()
    {
        Vector3 contentsGap = _currencyPos;
        for (int i = 0; i < _currencyButtonList.Count; i++)
        {
            if (!_currencyButtonList[i].activeSelf)
            {
                continue;
            }
            _currencyButtonList[i].transform.localPosition = contentsGap;
            contentsGap += _currencyGap;
        }
    }

    private void InActiveCurrencyButtonList()
    {
        for (int i = 0; i < _currencyButtonList.Count; i++)
        {
            _currencyButtonList[i].SetActive(false);
        }
    }

    private void SetUseGoodsList(List<TabUseGoods> _list)
    {
        // Hiding every button first lets GetCurrencyButton reuse them in pool order.
        InActiveCurrencyButtonList();
        for (int i = 0; i < _list.Count; i++)
        {
            GameObject currencyButton = GetCurrencyButton();
            if (currencyButton)
            {
                currencyButton.SetActive(true);
                currencyButton.SendMessage(
                    "SetCurrencyElementCode", _list[i]._resourceCode);
                currencyButton.SendMessage(
                    "SetCurrencyElementType", _list[i]._elementType);
            }
        }
        SetCurrencyButtonPosition();
    }
}
