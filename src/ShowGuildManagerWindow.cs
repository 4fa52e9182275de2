using UnityEngine;

/*******************************************************************************
 * 
 * @file	ShowGuildManagerWindow.cs
 * @brief	길드 매니저 모달 창을 관리하는 클래스.
 *******************************************************************************/
public class ShowGuildManagerWindow : MonoBehaviour 
{
    public GameObject _objectGuildManagerModal;

    private GuildMemberManagerWindowData _data;

    /** @brief  버튼 클릭 시 길드 매니저 모달 창 활성화 시키고 정보를 요청합니다. */
    private void OpenGuildManagerModal( GuildMemberManagerWindowData _windowData )
    {
        _data = _windowData;

        // Join requests are fetched only for master or sub-master; other positions just log and
        // the modal never opens.
        if( _data.GetMyPosition() == GuildMemberPosition.GMP_MASTER || _data.GetMyPosition() == GuildMemberPosition.GMP_SUB_MASTER )
        {
            WebServerModule.instance.Request(new GuildRegisterByGuild(_data.GetMyGuildIndex(), OnCompleteRegisterByGuildRequest));
        }
        else
        {
            GameUtil.Log(" MyGuild.cs < OnClickManagement : NotGuildMaster " + _data.GetMyPosition());
        }
    }

    /** @brief  길드 가입 신청 요청 후 모달 창 활성화 시킵니다. */
    private void OnCompleteRegisterByGuildRequest()
    {
        // The modal opens only after the join-request reply arrives, so it is filled with fresh
        // data.
        _objectGuildManagerModal.SetActive(true);
        _objectGuildManagerModal.SendMessage( "OpenMembermanagerWindow" , _data );
    }

    /** @brief  서브 모달이 존재할 경우 전부 닫습니다. */
    private void AllCloseGuildSubModal()
    {
        if( _objectGuildManagerModal != null && _objectGuildManagerModal.activeInHierarchy )
        {
            _objectGuildManagerModal.SendMessage("OnClose");
        }
    }
}
