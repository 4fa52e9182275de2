/*
 * Shows an NPC for a story entry: the icon path goes to the NPC sprite, and the whole story data
 * goes to the speech object.
 */
using UnityEngine;

public class CampaignNpcController : MonoBehaviour
{
    public GameObject _curNpcObject;
    public GameObject _objcetStaroy;

    private void ShowNpc(StoryDataBasic _storyBasic)
    {
        _curNpcObject.SendMessage("ChangeSpriteByPath", _storyBasic._ararmIconFile);
        _objcetStaroy.SendMessage("SetSpeechBalloonByNoti", _storyBasic);
    }
}
