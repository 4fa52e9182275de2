using UnityEngine;

/*******************************************************************************
 * 
 * @file	ShowGuildInfoModal.cs
 * @brief	다른 길드의 정보를 보여주는 모달 창을 관리하는 클래스.
 *******************************************************************************/
public class ShowGuildInfoModal : MonoBehaviour 
{
    public GameObject _objectGuildInfoModal;

    private ShowGuildInfoData _infoData;

    /** @brief  다른 길드 정보의 모달 창을 활성화 시키고 길드 정보를 출력, 재조회를 담당합니다. */
    private void ShowGuildInfoByData( ShowGuildInfoData _data )
    {
        _infoData = _data;

        // Guild info is fetched from the server only when the user list needs syncing; otherwise
        // the cached data is shown directly.
        if( _infoData._homeBasic.IsSyncUserList() )
        {
            WebServerModule.instance.Request(new GuildInfoRequest(_infoData, GuildInfoComplete));
        }
        else
        {
            GuildInfoComplete();
        }
    }

    /** @brief  길드 정보 받아온 후 처리를 담당합니다. */
    private void GuildInfoComplete()
    {
        // Stops when the loading check reports true, so a late server reply does not open the
        // modal.
        if(LoadingManager.IsNotChangeLevel()) return;

        if( _infoData._homeBasic.IsSyncUserList() )
        {
            WebServerModule.instance.Request(new GuildMemberListRequest(_infoData._homeBasic.GetGuildIndex(), OnCompleteGuildMemberListRequest));
        }
        else
        {
            OnCompleteGuildMemberListRequest();
        }
    }

    private void OnCompleteGuildMemberListRequest()
    {
        if(LoadingManager.IsNotChangeLevel()) return;

        if( _objectGuildInfoModal != null )
        {
            _objectGuildInfoModal.SetActive(true);
            _objectGuildInfoModal.SendMessage("SetGuildInfoData", _infoData);
        }

        // The caller can ask for this window to close itself once the info modal is shown.
        if( _infoData._isAfterDisable )
        {
            gameObject.SendMessage("OnClose");
        }
    }

    /** @brief  서브 모달이 존재할 경우 전부 닫습니다. */
    private void AllCloseGuildSubModal()
    {
        if( _objectGuildInfoModal != null && _objectGuildInfoModal.activeInHierarchy )
        {
            _objectGuildInfoModal.SendMessage("OnClose");
        }
    }
}
