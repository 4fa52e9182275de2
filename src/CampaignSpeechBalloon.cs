/*
 * Fills a speech balloon's text and resizes its background sprite to fit the printed text. It can
 * also show a talk button and place it near the bottom right.
 */
using UnityEngine;

public class CampaignSpeechBalloon : MonoBehaviour
{
    public UISprite _backGroundSprite;
    public UILabel _contentLabel;
    public UILabel _curLabelNpcName;

    public GameObject _talkButtonObject;
    private Transform _talkButtonTrans;

    /// <summary>
    /// Caches the talk button transform; it stays null when no button object is assigned.
    /// </summary>
    private void Awake()
    {
        if (_talkButtonObject != null)
        {
            _talkButtonTrans = _talkButtonObject.transform;
        }
    }

    private void SetSpeechBalloon(string _msg, bool _isAvailableTalkButton)
    {
        _contentLabel.text = _msg;

        if (_backGroundSprite != null)
        {
            float fHeight = _contentLabel.printedSize.y * _contentLabel.transform.localScale.y;
            Vector4 border = _backGroundSprite.border;

            // The height adds the scaled printed text height, the top and bottom borders, and 2.8
            // times the label's downward offset beyond the top border. For text 100, borders 10
            // and 10, and a label at y -30, that gives 100 + 20 + (30 - 10) * 2.8 = 176.
            fHeight = fHeight + border.y + border.w + (-_contentLabel.transform.localPosition.y - border.y) * 2.8f;

            if (_isAvailableTalkButton)
            {
                if (_talkButtonObject != null)
                {
                    NGUITools.SetActive(_talkButtonObject, true);
                }

                // With the button shown, the balloon is 20 shorter, and the button sits at x =
                // width - 79 and 25 above the new bottom edge.
                fHeight = fHeight + (float)(-20);

                Vector3 vPos = new Vector3(_backGroundSprite.width - 62f, -fHeight, 0f);
                _talkButtonTrans.localPosition = vPos + new Vector3(-17f, 25f, 0);
            }
            else
            {
                if (_talkButtonObject != null)
                {
                    NGUITools.SetActive(_talkButtonObject, false);
                }
            }

            _backGroundSprite.height = Mathf.RoundToInt(fHeight);
        }
    }

    private void SetSpeechBalloonByNoti(StoryDataBasic _storyBasic)
    {
        string strSpeechBalloonMessage = string.Empty;

        if (_storyBasic != null)
        {
            strSpeechBalloonMessage = _storyBasic._storyDescription;
            _curLabelNpcName.text = _storyBasic._ararmCharacterName;

            // The two-character sequence backslash-n is removed from the description, and this
            // path always hides the talk button; a null story leaves the balloon unchanged.
            strSpeechBalloonMessage = strSpeechBalloonMessage.Replace("\\n", string.Empty);
            SetSpeechBalloon(strSpeechBalloonMessage, false);
        }
    }
}
