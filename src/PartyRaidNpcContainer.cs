/*
 * Shows an NPC with a speech bubble and sizes the bubble background to the label's printed text.
 * SetNpc places the NPC, and SetHelpText sets the text and resizes.
 */
using UnityEngine;


////////////////////////////////////////////////////////////////////////////////////////////////////
// class : PartyRaidNpcContainer

public class PartyRaidNpcContainer : MonoBehaviour
{
    public string _npcName;
    public GameObject _objectNpc;
    public UILabel _contentLabel;
    public UISprite _backGroundSprite;
    public bool _isRotate = true;

    void SetNpc()
    {
        _objectNpc.SendMessage("SetNpc", _npcName);
        // Turns the NPC 180 degrees about Y when _isRotate is set.
        if(_isRotate) _objectNpc.transform.localEulerAngles = new Vector3(0, 180.0f, 0);
    }
    void SetHelpText(string _helpText)
    {
        _contentLabel.text = _helpText;
        // Resized after the text is set, because the size depends on the label's printed size.
        SetSpeechBackGroundSize();
    }
    void SetSpeechBackGroundSize()
    {
        float height;

        // Height = scaled printed text height + bottom and top borders + twice the gap between the
        // label's offset and the bottom border, minus 3. Example: text 40 at scale 1, borders 10
        // and 10, label at y -20: 40 + 20 + (20 - 10) * 2 - 3 = 77.
        height = _contentLabel.printedSize.y * _contentLabel.transform.localScale.y;
        height += _backGroundSprite.border.y + _backGroundSprite.border.w + (-_contentLabel.transform.localPosition.y - _backGroundSprite.border.y) * 2f;
        height += -3;

        _backGroundSprite.height = Mathf.RoundToInt(height);
    }
}
