/*
 * A guild board button that opens the board window for its post type and shows a "new" marker. On
 * enable it looks up the board window by name once, then starts a coroutine. Every second the
 * coroutine hides the marker while the board is open, and otherwise shows it only when a new post
 * exists.
 */
using UnityEngine;
using System.Collections;

public class GuildPostButton : MonoBehaviour
{
    public GuildPostsWindowOpenType _type;
    public GameObject _objectNew;

    GameObject _objectReviewWindow;

    public void OnEnable ()
    {
        if(_objectReviewWindow == null)
            _objectReviewWindow = FindObjectManager.instance.GetObject("GuildBoardWindow");

        // Unity stops coroutines when the object is deactivated, so each enable starts the loop
        // again.
        StartCoroutine ("CheckIssueProcess");
    }

    public void OnClickButton ()
    {
        if(_objectReviewWindow != null)
        {
            _objectReviewWindow.SetActive(true);
            // The request carries the guild index from the stored guild info and this button's
            // post type.
            _objectReviewWindow.SendMessage("SetReviewWindow", new GuildPostsListData(19,
                                                                                      GuildManager.GetGuildMyInfoPlayerPrefs().GetGuildIndex(),
                                                                                      _type));
        }
    }

    IEnumerator CheckIssueProcess ()
    {
        while(true)
        {
            if(_objectReviewWindow.activeInHierarchy)
                _objectNew.SetActive(false);
            else
                _objectNew.SetActive(GuildPostsManager.IsNewPost());

            // The marker is refreshed once a second rather than every frame.
            yield return new WaitForSeconds(1);
        }
    }
}
