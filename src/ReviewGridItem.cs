/*
 * Displays one post as a row in a scrolling list: writer ID and level, best badge, post age, a
 * like or delete button, and the post text, which starts clipped and expands when tapped. The grid
 * that creates the row wires it by SendMessage (SetEventTrigger, SetReveiwWindow, SetUniqueIndex).
 * On each refresh the grid sends SelectTabType before SetReviewItem, because SetButton reads
 * _selectTabType. Expanding the text grows _spriteBackground and sends SelectItem with this row's
 * index back to the event trigger, which restacks the rows by background height.
 */
using UnityEngine;

public class ReviewGridItem : MonoBehaviour {

    public GameObject _objectTitleSort;
    public GameObject _objectBestIcon;

    public GameObject _objectButton;
    public UILabel _labelWriterId;
    public UILabel _labelWriterLevel;
    public UISprite _spriteButtonIcon;

    public UILabel _labelPostsThanksPoint;

    public UILabel _labelDocument;
    public UILabel _labelSystemDocument;
    public UISprite _spriteBackground;
    public UILabel _writeSecText;
    
    public Vector3 _buttonActivePos;
    public Vector3 _buttonDisablePos;
    public Vector3 _defaultPostIconPos;

    private ReviewPostsBasic _reviewPostsBasic;
    private bool _isCliping = false;
    /// <summary>
    /// Replaced in Awake by the background sprite's prefab height. This is the clipped row height
    /// that expansion adds to.
    /// </summary>
    private int _spriteDefaultheight = 100;
    /// <summary>
    /// _clippingLine is the line count while collapsed. _maxLine caps the line count while
    /// expanded.
    /// </summary>
    public int _clippingLine = 2;
    public int _maxLine = 5;
    private string _deleteSpriteName = "inventoryicon_23";
    private string _thanksSpriteName = "inventoryicon_22";

    /// <summary>
    /// Set by the grid that instantiates this row. It receives SelectItem, onDragStarted and
    /// UpdatePostsList from this row.
    /// </summary>
    GameObject _objectEventTrigger;
    /// <summary>
    /// Receives error prompts and writer ID clicks, and is passed to the like request.
    /// </summary>
    GameObject _objectReviewWindow;

    /// <summary>
    /// This row's position in the grid's list. It is sent back with SelectItem and used there
    /// directly as a list index.
    /// </summary>
    private uint _uniqueIndex = 0;
    void Awake() {
        _spriteDefaultheight = _spriteBackground.height;
    }

    void SetUniqueIndex(uint _uindex) {
        _uniqueIndex = _uindex;
    }

    void SetEventTrigger(GameObject _object) {
        _objectEventTrigger = _object;
    }

    void SetReveiwWindow(GameObject _object) {
        _objectReviewWindow = _object;
    }

    private int _selectTabType = 0;
    void SelectTabType(int _tabType) {
        _selectTabType = _tabType;
    }

    /// <summary>
    /// _isCliping is forced to false first so that SetItemDocument(true) passes its equality guard.
    /// A reused row therefore always starts clipped.
    /// </summary>
    void SetReviewItem(ReviewPostsBasic _postsBasic) {
        _reviewPostsBasic = _postsBasic;
        _isCliping = false;
        SetItemTitle();
        SetButton();
        SetItemDocument(true);
        SetWriteSec();
    }

	private void SetItemTitle() {
        _objectBestIcon.SetActive(_reviewPostsBasic.IsBest());
        _labelWriterId.text = string.Format("[{0}]", _reviewPostsBasic.GetUserId());
        _labelWriterId.AssumeNaturalSize();
		_labelWriterLevel.text = string.Format("{0}{1}",LocalTextData.GetLocalText(1121),_reviewPostsBasic.GetUserLevel());
        _labelWriterLevel.AssumeNaturalSize();
        // The labels are resized first, so the sort lays them out at their new widths.
        _objectTitleSort.SendMessage("Sort");
    }

	private void SetWriteSec(){
		// Negative ages clamp to 0, and all thresholds are strict. For example, 90000 seconds
		// gives 90000/86400 = 1 day unit, while exactly 86400 falls to the hour branch and gives
		// 24. Sixty seconds or less shows a single fixed text.
		int sec = Mathf.Max(0, (int)_reviewPostsBasic.GetWriteSec());
		string tSec = string.Empty;
		if (sec > 24*60*60){
			tSec = string.Format("{0}{1}", sec/(24*60*60),LocalTextData.GetLocalText(2012));
		}else if(sec > 60*60){
			tSec = string.Format("{0}{1}", sec/(60*60),LocalTextData.GetLocalText(2011));
		}else if(sec > 60){
			tSec = string.Format("{0}{1}", sec/(60),LocalTextData.GetLocalText(2010));
		}else{
			tSec = LocalTextData.GetLocalText(1556);
		}
		_writeSecText.text = tSec;
	}

    /// <summary>
    /// The icon depends on _selectTabType: 1 shows the delete sprite and any other value shows the
    /// thanks sprite. MakePixelPerfect resizes the sprite before it returns to its default spot.
    /// OnCompeletePush calls this method again to refresh the count.
    /// </summary>
    private void SetButton() {

        _writeSecText.transform.localPosition = _buttonActivePos;
        _objectButton.SetActive(true);
        if (_selectTabType == 1) {
            _spriteButtonIcon.spriteName = _deleteSpriteName;
        }
        else {
            _spriteButtonIcon.spriteName = _thanksSpriteName;
        }
        _spriteButtonIcon.MakePixelPerfect();
        _spriteButtonIcon.transform.localPosition = _defaultPostIconPos;

        _labelPostsThanksPoint.text = _reviewPostsBasic.GetMagicValue().ToString();
    }

    /// <summary>
    /// Returns at once if the row is already in the requested state, so repeated calls do nothing.
    /// </summary>
    private void SetItemDocument(bool _clipping) {
        if (_isCliping == _clipping) {
            return;
        }
        _isCliping = _clipping;
        UILabel tempLabel;
        // NBT_LORD board posts whose GetMagicValue is 1 use the system label. Every other post
        // uses the normal label. The unused label is hidden.
        if ((NetBoardType)_reviewPostsBasic.GetMainCode() == NetBoardType.NBT_LORD && _reviewPostsBasic.GetMagicValue() == 1) {
            tempLabel = _labelSystemDocument;
            _labelDocument.gameObject.SetActive(false);
        }
        else {
            tempLabel = _labelDocument;
            _labelSystemDocument.gameObject.SetActive(false);
        }
        tempLabel.gameObject.SetActive(true);

        if (_isCliping) {
            tempLabel.maxLineCount = _clippingLine;
            _spriteBackground.height = _spriteDefaultheight;
            tempLabel.text = _reviewPostsBasic.GetDocument();
            _spriteBackground.ResizeCollider();
        }
        else {
            tempLabel.maxLineCount = _maxLine;
            tempLabel.text = _reviewPostsBasic.GetDocument();
            // Line height is font size plus vertical spacing. For example, font 20 with spacing 4
            // gives 24, so a printed height of 96 is 4 lines. With _clippingLine at 2, the
            // background grows by (4-2)*24 = 48.
            int tempHeight = (int)(tempLabel.fontSize + tempLabel.floatSpacingY);
            int tempLine = (int)(tempLabel.printedSize.y / tempHeight);
            // Text that fits within the clipped lines leaves the background at its current height.
            if (tempLine > _clippingLine) {
                _spriteBackground.height = _spriteDefaultheight + ((tempLine - _clippingLine) * tempHeight);
                _spriteBackground.ResizeCollider();
            }


            // Tells the grid that this row is now open, so the grid can collapse the other rows
            // and shift the stack.
            _objectEventTrigger.SendMessage("SelectItem", _uniqueIndex);
        }
    }

    /// <summary>
    /// Tapping an expanded row is routed like a drag start, which makes the grid collapse the
    /// selected row. Tapping a clipped row expands it.
    /// </summary>
    public void OnClickPostsItem() {
        if (_isCliping == false) {
            _objectEventTrigger.SendMessage("onDragStarted");
        }
        else {
            SetItemDocument(false);
        }
    }

    /// <summary>
    /// On tab 1, a yes/no box opens, and its answers come back to this object as OnMsgOk or OnMsgX.
    /// On other tabs, a like is refused locally for the user's own post or an already-liked post,
    /// before any request is sent.
    /// </summary>
    public void OnClickButton() {
        if (_selectTabType == 1) {
            if (FindObjectManager.instance) {
                FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2180), this.gameObject, MsgBoxType.MSG_YESNO, 0, 2184, 1693));
            }
        }
        else {
            if (_reviewPostsBasic.GetUserIndex() == UserDataManager.UserData.GetUserIndex()) {
                _objectReviewWindow.SendMessage("RequestExceptionPushMyPosts");
            }
            else if (ReviewPostsManager.IsPushBestPosts(_reviewPostsBasic.GetMainCode(), _reviewPostsBasic.GetSubCode(), _reviewPostsBasic.GetPostsIndex())) {
                _objectReviewWindow.SendMessage("FailPushPostsErrorMsg", GameUtil.ParseInt((int)BoardLikeResult.BLR_ALREADY_LIKE));
            }
            else {
                WebServerModule.instance.Request(new BoardLikeRequest(_reviewPostsBasic, _objectReviewWindow, OnCompeletePush));
            }
        }



    }

    void OnMsgOk() {
        WebServerModule.instance.Request(new BoardDeleteRequest(_reviewPostsBasic, OnCompelteDelete));
    }

    void OnMsgX() {

    }

    void OnCompelteDelete() {
        // Falls back to 0 when no post is set. The list data treats index 0 as "remove nothing".
        uint postsIndex = 0;
        if (_reviewPostsBasic != null) {
            postsIndex = _reviewPostsBasic.GetPostsIndex();
        }
        _objectEventTrigger.SendMessage("UpdatePostsList", postsIndex);
    }

    void OnCompeletePush() {
        SetButton();
    }

    public void OnIDButtonClick() {
        _objectReviewWindow.SendMessage("OnIDButtonClick", _reviewPostsBasic.GetUserIndex());
    }
}
