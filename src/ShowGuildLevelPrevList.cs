using UnityEngine;

/*******************************************************************************
 * 
 * @file	ShowGuildLevelPrevList.cs
 * @brief	버튼 클릭 시 길드 전체 레벨 혜택 표시 모달 창을 활성화 시키는 클래스.
 *******************************************************************************/
public class ShowGuildLevelPrevList : MonoBehaviour 
{
    public GameObject _objectGuildLevelPrevList;

    #region MonoBehaviour

    public void OnClickShowGuildLevelPrev()
    {
        // Does nothing if no target window is assigned.
        if( _objectGuildLevelPrevList != null )
        {
            _objectGuildLevelPrevList.SetActive(true);
        }
    }

    #endregion MonoBehaviour
}
