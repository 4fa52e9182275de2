/*
 * Drives the notice detail pane. The notice list sends it OnSelectItem, LateUpdateOnSelectItem or
 * NullData through SendMessage. It fills the title, the scrolling body and the link button from
 * the selected notice, and marks that notice confirmed in NoticeManager. Disabling the pane clears
 * the selection and hides the scroll and list objects unless a level change is under way. The link
 * button opens the stored URL.
 */
using UnityEngine;
using System.Collections;

public class NoticeContain : MonoBehaviour
{
    public GameObject _objectPanel;
    public GameObject _objectItemList;
    public GameObject _objectNoticeScroll;
    public GameObject _objectURLButton;    

    public UILabel _labelTitle;
    public UILabel _labelScrollText;

    public NoticeBasic _selectNoticeBasic;

    void OnDisable()
    {
        if (LoadingManager.IsNotChangeLevel() == true) // 공지사항이 필요없는 씬으로 전환 중인경우
        {
            // 다음 로비로 들어 갈 경우 NoticeManager 에서 데이터를 다시 Load 하며 Contain 이 켜지기 전에는
            // 다시 돌아오지 않는다.
            return;
        }

        _selectNoticeBasic = null;

        if (_objectNoticeScroll != null)
        {
            _objectNoticeScroll.SetActive(false);
        }

        if (_objectItemList != null)
        {
            _objectItemList.SetActive(false);
        }
    }

    void SelectWindow()
    {
        _objectNoticeScroll.SetActive(true);
        _objectItemList.SetActive(true);
    }

    void UnSelectWindow()
    {
        _objectNoticeScroll.SetActive(false);
        _objectItemList.SetActive(false);
    }

    void NullData()
    {
        OnSelectItem(null);
    }

    /// <summary>
    /// A null notice clears both labels and hides the link button; the link button appears only
    /// when the notice has a non-empty URL.
    /// </summary>
    void OnSelectItem (NoticeBasic _selectBasic )
    {
        _selectNoticeBasic = _selectBasic;

        _labelScrollText.gameObject.SetActive(false);

        if ( _selectNoticeBasic == null )
        {
            _labelTitle.text     = string.Empty;         
            _labelScrollText.text= string.Empty;

            _objectURLButton.SetActive(false);
        }
        else
        {
            _labelTitle.text = _selectNoticeBasic._title;
            _labelScrollText.text = _selectNoticeBasic._text;

            if (string.IsNullOrEmpty(_selectNoticeBasic._url))
            {
                _objectURLButton.SetActive(false);
            }
            else
            {
                _objectURLButton.SetActive(true);
            }

            if (_selectNoticeBasic != null)
            {
                NoticeManager.CheckConfirmedNotice(_selectNoticeBasic);
            }
        }
        
        _labelScrollText.gameObject.SetActive(true);
        // After the text changes, the scroll panel is re-initialised, moved back to position 0 and
        // has its scrollbars updated, so the new notice starts at the top.
        _objectPanel.SendMessage("Init");
		_objectPanel.SendMessage("SetMovePanel", 0f);
        _objectPanel.SendMessage("UpdateScrollbars");		
    }

    //[IAPSafetySystem] 상점등록후 개인정보 취급방침으로 접속했을 때, 공지사항 New 수정
    void LateUpdateOnSelectItem(NoticeBasic _selectBasic)
    {
        // Unlike OnSelectItem, this path leaves the scroll panel untouched and marks the notice
        // confirmed one frame later through NewCheckProcess.
        if (_selectBasic == null)
        {
            NullData();
            return;
        }

        /* 동기화 문제 때문에 일단 Hide 했다가 Show 할 때 한 프레임 늦게 처리함. */
        _labelScrollText.gameObject.SetActive(false);

        _selectNoticeBasic = _selectBasic;

        _labelTitle.text = _selectNoticeBasic._title;
        _labelScrollText.text = _selectNoticeBasic._text;

        if (string.IsNullOrEmpty(_selectNoticeBasic._url))
        {
            _objectURLButton.SetActive(false);
        }
        else
        {
            _objectURLButton.SetActive(true);
        }

        _labelScrollText.gameObject.SetActive(true);

        //[IAPSafetySystem] 상점등록후 개인정보 취급방침으로 접속했을 때, 공지사항 New 수정
        StartCoroutine("NewCheckProcess");
    }

    //[IAPSafetySystem] 상점등록후 개인정보 취급방침으로 접속했을 때, 공지사항 New 수정
    IEnumerator NewCheckProcess()
    {
        // The single yield delays the CheckConfirmedNotice call to the next frame.
        yield return null;

        if (_selectNoticeBasic != null)
        {
            NoticeManager.CheckConfirmedNotice(_selectNoticeBasic);
        }
    }

    public void OnClicURL()
    {
        // Nothing is opened without a selection or with an empty URL.
        if(_selectNoticeBasic == null)
        {
            return;
        }

        if (!string.IsNullOrEmpty(_selectNoticeBasic._url))
        {
            Application.OpenURL(_selectNoticeBasic._url);
        }
    }
}
