/*
 * Fills one result-screen bag slot from a ResourcesBasic. It reads the owned count for that code
 * from the Moneys inventory, sends sprite paths to the main, upper and under icon objects, and
 * writes the count label.
 */
#region

using UnityEngine;

#endregion

public class BattleResultBagItem : MonoBehaviour
{
    public GameObject   _objectIcon;
    public GameObject   _objectIconUpper;
    public GameObject   _objectIconUnder;
    public UILabel      _labelCount;

    //--------------------------------
    //리소스
    private void SetResourceBasic(ResourcesBasic _resourcesBasic)
    {
        // Stays 0 when the inventory has no entry for this code, so the label then shows 0.
        var _count = 0;

        var _resourceInven = ItemInvenManager.GetItemInvenByCode(_resourcesBasic._code, ItemCategory.Moneys);
        if(_resourceInven != null)
            _count = _resourceInven.GetCount();

        _objectIcon.SendMessage("ChangeSpriteByPath", _resourcesBasic._imageBigIcon);

        // The string "none" marks a missing layer, and that layer object is switched off instead
        // of being given a sprite.
        if (_resourcesBasic._imageBigIconUpper != "none")
        {
            _objectIconUpper.SendMessage("ChangeSpriteByPath", _resourcesBasic._imageBigIconUpper);
        }
        else
        {
            _objectIconUpper.SetActive(false);
        }

        if (_resourcesBasic._imageBigIconUnder != "none")
        {
            _objectIconUnder.SendMessage("ChangeSpriteByPath", _resourcesBasic._imageBigIconUnder);
        }
        else
        {
            _objectIconUnder.SetActive(false);
        }

        if (_resourcesBasic._resourceType == 8)
        {
            _objectIcon.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
            _objectIconUnder.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
            // Example: a count of 1234 and _magicValue1 of 5000.0 give "1,234/5,000" under an
            // en-US culture, and the int cast drops any fraction of _magicValue1.
            _labelCount.text = string.Format("{0:n0}", _count) + string.Format("/{0:n0}", (int)_resourcesBasic._magicValue1);
        }
        else
        {
            _labelCount.text = string.Format("{0:n0}", _count) ;
        }
    }
}
