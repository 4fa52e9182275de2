/*
 * Popup chat button that shows one channel chat item in a grid item for a limited time. It hides
 * itself at once when any watched object is active; otherwise each new item restarts the hide
 * timer. Disabling the object stops the timer, and closing with X also asks the channel manager to
 * pause button updates for _chatOffSeconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChannelChatButton : MonoBehaviour
{
    public GameObject _objectGridItem;
    public GameObject _objectChatWindow;
    public GameObject[] _objectCheckActiveList;
    public int _chatBarWidth;
    public float _disableSeconds;
    public float _chatOffSeconds = 5.0f;

    private ChannelChatItem _channelChatItem;

    private void OnDisable()
    {
        StopAllCoroutines();
    }

    private void SetChannelGridItem(ChannelChatItem _item)
    {
        if(CheckActiveList() == true)
        {
            gameObject.SetActive(false);
            return;
        }
     
        _channelChatItem = _item;
        _objectGridItem.SendMessage("SetTextLineLimitWidth", _chatBarWidth);
        _objectGridItem.SendMessage("SetChannelGridItem", _channelChatItem);

        // Stopping first makes each new item restart the countdown, so an older timer cannot hide
        // the button early.
        StopAllCoroutines();
        StartCoroutine("DisableProcess", _disableSeconds);
    }

    private IEnumerator DisableProcess(float _seconds)
    {
        yield return new WaitForSeconds(_seconds);
        gameObject.SetActive(false);
    }

    public void OnClickChatX()
    {
        ChannelManager.instance.OnChannelButtonUpdateOff(_chatOffSeconds);
        gameObject.SetActive(false);
    }

    private bool CheckActiveList()
    {
        // Null entries are ignored; any entry that is itself active returns true.
        for (int i = 0, max = _objectCheckActiveList.Length; i < max; ++i)
        {
            if (_objectCheckActiveList[i] != null)
            {
                if (_objectCheckActiveList[i].activeSelf == true)
                {
                    return true;
                }
            }
        }

        return false;
    }
}
