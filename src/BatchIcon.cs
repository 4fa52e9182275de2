/*
 * Fills a saved deck slot's title and total cost labels from the given custom deck.
 */
using UnityEngine;

public class BatchIcon : MonoBehaviour 
{
    public UILabel _labelCost;
    public UILabel _labelTitle;

    public void SetSaveDeck(CustomDeckBasic _customDeckBasic)
    {
        _labelTitle.text = _customDeckBasic.GetSlotName();
        _labelCost.text = _customDeckBasic.GetDeckCost().ToString();
    }
}
