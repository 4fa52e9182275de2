/*
 * Shows a tutorial text bubble whose box is 50 units wider than its label; for example, a 200-wide
 * label gets a 250-wide box.
 */
using UnityEngine;

public class TutorialTextBox : MonoBehaviour
{
	public UILabel _labelTitle;
    public UISprite _spriteBox;
    public UISprite _spriteArrow;

    // text setter
    private void SetTitle ( string _text )
    {
        _labelTitle.gameObject.SetActive(true);
        _labelTitle.text = _text;
        // The label must be resized to its new text before its width is read for the box.
        _labelTitle.AssumeNaturalSize();
        _spriteBox.gameObject.SetActive(true);
        _spriteBox.width = _labelTitle.width + 50;
        _spriteArrow.gameObject.SetActive(true);
    }
}
