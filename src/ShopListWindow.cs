/*
 * Hub window that sends the player to one of several shops. Each button fades the screen to black
 * and, once the fade completes, hides this hub and opens the chosen shop. The recommend and
 * package shops are festival windows, and their handlers also start a 0.3-second fade-out; the
 * other targets are only activated here. OnEnable sets the costume shop button each time the hub
 * appears, depending on whether that shop is open.
 */
using UnityEngine;


public class ShopListWindow : MonoBehaviour {
    public GameObject _objectScoutShopWindow;
    public GameObject _objectShopWindow;
    public GameObject _objectCostumeShop;
    public GameObject _objectSoulItemShop;
    public UIButton _costumeShopEnterButton;
    public GameObject _objectCostumeShopCaution;

    /// <summary>
    /// A zero result disables the costume button and shows the caution object; any other value
    /// re-enables the button and hides the caution.
    /// </summary>
    void OnEnable() {
        if (0 == CostumeData.GetCostumeShopOpen()) {
            _costumeShopEnterButton.enabled = false;
            _objectCostumeShopCaution.SetActive(true);
        } else {
            _costumeShopEnterButton.enabled = true;
            _objectCostumeShopCaution.SetActive(false);
        }
    }

    public void OnClickShopWindow() {
        BlackScene.instance.SetFadeIn(OnCompleteFadeInShop);
    }

    void OnCompleteFadeInShop() {
        gameObject.SetActive(false);
        _objectShopWindow.SetActive(true);
        _objectShopWindow.SendMessage("CreateShop");
    }

    public void OnClickScoutShop() {
        BlackScene.instance.SetFadeIn(OnCompleteFadeInScoutShop);
    }

    void OnCompleteFadeInScoutShop() {
        gameObject.SetActive(false);
        _objectScoutShopWindow.SetActive(true);
    }

    public void OnClickCostumeShop() {
        BlackScene.instance.SetFadeIn(OnCompleteFadeIn);
    }

    public void OnClickSoulItemShop() {
        BlackScene.instance.SetFadeIn(OnCompleteFadeInSoulItemShop);
    }

    public void OnClickRecommendShop() {
        BlackScene.instance.SetFadeIn(OnCompleteFadeInRecommendShop);
    }

    public void OnClickPackageShop() {
        BlackScene.instance.SetFadeIn(OnCompleteFadeInPackageShop);
    }

    private void OnCompleteFadeInRecommendShop() {
        BlackScene.instance.SetFadeOut(null, 0.3f);

        gameObject.SetActive(false);
        // The festival window opens only if its manager exists; the hub is hidden either way.
        if (FestivalManager.Instance != null) {
            FestivalManager.Instance.OpenWindow(new ExtendFestivalWindowOpenData(FestivalWindowOpenType.RECOMMEND_SHOP, null));
        }
    }

    private void OnCompleteFadeInPackageShop() {
        BlackScene.instance.SetFadeOut(null, 0.3f);

        gameObject.SetActive(false);
        if (FestivalManager.Instance != null) {
            FestivalManager.Instance.OpenWindow(new ExtendFestivalWindowOpenData(FestivalWindowOpenType.PACKAGE_SHOP, null));
        }
    }

    void OnCompleteFadeInSoulItemShop() {
        gameObject.SetActive(false);
        _objectSoulItemShop.SetActive(true);
    }

    void OnCompleteFadeIn() {
        gameObject.SetActive(false);
        _objectCostumeShop.SetActive(true);
        // The costume shop receives its sales list and title text 64000 when it opens.
        _objectCostumeShop.SendMessage("SetCostumeShopWindow", new CostumeWindowData(0, CostumeWindowOpenType.CWOP_SHOPWINDOW, CostumeData.GetCostumeBasicListSalesList(), LocalTextData.GetLocalText(64000)));
    }
}
