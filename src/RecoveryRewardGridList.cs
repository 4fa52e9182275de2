/*
 * Lists recovery reward events in a UIWrapContent that recycles four hidden row objects.
 * SetEventData, reached by message, stores the list and shows a localized empty text when the list
 * has no entries. It then sets the scroll range and rewinds. OnInitializeItem binds each reused
 * row to the event at the absolute value of its real index.
 */
using UnityEngine;
using System.Collections.Generic;

public class RecoveryRewardGridList : MonoBehaviour
{
    public GameObject _objectPanel;
    public GameObject _objectRecoveryWindow;
    public GameObject _objectEmptyText;
    UIWrapContent _uiWrapContent;

    List<EventDateData> _eventDateDataList;

    int _maxGridItem = 4;

    private void Awake()
    {
        _uiWrapContent = gameObject.GetComponent<UIWrapContent>();
         //UIWrapContent 연결
        _uiWrapContent.onInitializeItem = OnInitializeItem;

        Transform gridParent = gameObject.transform;
        for (int i = 0; i < _maxGridItem; ++i)
        {
            GameObject objGrid = Instantiate(Resources.Load("Prefabs/RecoverReward/RecoveryRewardGridItem")) as GameObject;
            Transform trGrid = objGrid.transform;
            trGrid.parent = gridParent;
            trGrid.localScale = Vector3.one;
            trGrid.localPosition = Vector3.zero;

            // Rows start hidden and appear only once OnInitializeItem binds them to an event.
            objGrid.SetActive(false);
        }
    }

    void SetEventData(List<EventDateData> _eventDataList)
    {
        _eventDateDataList = _eventDataList;

        _objectEmptyText.SetActive(false);
        // Rows use indices 0 down to minIndex: 5 events give -4, while 1 event is raised to 1 and
        // gives -1.
        int maxInfoSize = _eventDateDataList.Count - 1;
        if (maxInfoSize == 0)
        {
            maxInfoSize = 1;
        }

		if(_eventDateDataList.Count <= 0)
		{
			_objectEmptyText.SetActive(true);	
            _objectEmptyText.SendMessage("SetText", LocalTextData.GetLocalText(6777));
		}

        _uiWrapContent.minIndex = -maxInfoSize;
        _uiWrapContent.maxIndex = 0;
        StartPosition(0);
    }

    private void StartPosition(int _position)
    {
        // 셋팅되어 있는 상태리셋
        gameObject.SendMessage("ResetChildPositions");
        if (_objectPanel)
        {
            _objectPanel.SendMessage("Init");
            _objectPanel.SendMessage("SetMovePanel", (float)(_position * _uiWrapContent.itemSize));
        }
    }

    private void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        if (_eventDateDataList == null)
        {
            return;
        }

        // Hidden first, so a row scrolled past the end of the list stays hidden.
        _objectGrid.SetActive(false);

        int maxInfoSize = _eventDateDataList.Count;
        int index = Mathf.Abs(_realIndex);

        if (index < maxInfoSize)
        {
            _objectGrid.SetActive(true);
            // The trigger is set on every bind, before SetData, so the row's button always reports
            // to the recovery window.
            _objectGrid.SendMessage("SetEventTrigger", _objectRecoveryWindow);
            _objectGrid.SendMessage("SetData", _eventDateDataList[index]);
        }
    }
}
