/*
 * Shows the daily energy value, polling it once a second and rewriting the label only when it
 * changes; a click opens the shop window on a configured tab.
 */
using System.Collections;
using UnityEngine;

public class MyInfoEnergy : MonoBehaviour
{
    public UILabel _labelText = null;
    public GameObject _objectShopWindow = null;
    public int _showTabIndex = 0; //열림버튼 클릭시 상점창에서 어떤 탭으로 열지 결정

    int _energy;

    private void Start()
    {
        StartCoroutine("Process");
    }

    void OnDestroy()
    {
        StopAllCoroutines();
    }

    void OnEnable()
    {
        StopAllCoroutines();
        StartCoroutine("Process");
    }

    IEnumerator Process()
    {
        while (true)
        {
            if (_energy != UserDataManager.DailyData.GetEnergy())
            {
                if (_labelText)
                {
                    _labelText.text = UserDataManager.DailyData.GetEnergy().ToString();
                }
                _energy = UserDataManager.DailyData.GetEnergy();
            }

            yield return new WaitForSeconds(1f);
        }
    }

    public void OnClickButton()
    {
        if (_objectShopWindow)
        {
            _objectShopWindow.SetActive(true);
            _objectShopWindow.SendMessage("CreateShop");
            // The shop is created before the tab chosen by _showTabIndex is selected.
            _objectShopWindow.SendMessage("SelectTabIndex", _showTabIndex);
        }
    }
}
