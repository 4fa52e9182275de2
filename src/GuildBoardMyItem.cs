/*
 * Renders the local user's post bubble: it sets the text and time labels, sizes the background to
 * the printed text and re-runs the sort layout.
 */
using UnityEngine;

public class GuildBoardMyItem : MonoBehaviour {

	public GameObject _objectRemoveButton = null;
	public GameObject _objectSort = null;     // 정렬 스크립트	
	public UILabel _label = null;
	public UILabel _labelWriteSec = null;
	public UISprite _spriteBackground = null;
	public Vector2 _spriteDistanceSize = Vector2.zero;

	private void SetWriteSec(string _t)
	{
		_labelWriteSec.text = _t;
        _labelWriteSec.AssumeNaturalSize();
    }

	private void SetBoardItem(GuildPostsBasic _basic)
    {
        _label.text = _basic.GetDocument();
        // Forces a label refresh so printedSize matches the new text. The height then loses one
        // line height (fontSize + spacingY) before padding is added.
        _label.Update();
        float _height = _label.printedSize.y * _label.transform.localScale.y;
        float _width = _label.printedSize.x * _label.transform.localScale.x;

		_spriteBackground.height = Mathf.RoundToInt(_height + _spriteDistanceSize.y - (_label.fontSize + _label.spacingY));
		_spriteBackground.width = Mathf.RoundToInt(_width + _spriteDistanceSize.x);
		_objectSort.SendMessage("Sort");
    }
}
