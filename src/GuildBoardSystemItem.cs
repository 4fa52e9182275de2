/*
 * Shows a board entry without a bubble. When the post has a user id, a writer row is shown and the
 * text is shifted to _textPos; otherwise the row is hidden and the text sits at the origin.
 */
using UnityEngine;

public class GuildBoardSystemItem : MonoBehaviour {

    public GameObject _objectSort = null;
    public UILabel _labelWriterId = null;
    public UILabel _labelWriterLevel = null;
    public UILabel _label = null;
    public Vector3 _textPos = Vector3.zero;

    /// <summary>
    /// Has no body, but still gives the row's SetWriteSec message a receiver.
    /// </summary>
    private void SetWriteSec(string _t)
    {
    }

    private void SetBoardItem(GuildPostsBasic _basic)
    {
        if (!string.IsNullOrEmpty(_basic.GetUserId()))
        {
            _objectSort.SetActive(true);
            _labelWriterId.text = string.Format("[{0}]", _basic.GetUserId());
            _labelWriterId.AssumeNaturalSize();
            _labelWriterLevel.text = string.Format("{0}{1}", LocalTextData.GetLocalText(1121), _basic.GetUserLevel());
            _labelWriterLevel.AssumeNaturalSize();
            _objectSort.SendMessage("Sort");
            _label.transform.localPosition = _textPos;
        }
        else
        {
            _objectSort.SetActive(false);
            _label.transform.localPosition = Vector3.zero;
        }
        _label.text = _basic.GetDocument();
    }
}
