/*
 * Opens the modal for handing over guild mastership and the modal for disbanding the guild, and
 * passes the disband data to the second one. It also closes whichever of them is open. Each modal
 * is used only if it is assigned.
 */
using UnityEngine;

/*******************************************************************************
 * 
 * @file	ShowGuildMasterChangeModal.cs
 * @brief	길드 마스터 위임 모달 창과 길드 해체 모달 창을 관리하는 클래스.
 *******************************************************************************/
public class ShowGuildMasterChangeModal : MonoBehaviour 
{
    public GameObject _objectGuildMasterChangeModal;
    public GameObject _objectGuildMasterDismissionModal;

    #region MonoBehaviour

    private void OpenGuildMasterChangeModal()
    {
        if( _objectGuildMasterChangeModal != null )
        {
            _objectGuildMasterChangeModal.SetActive(true);
        }
    }

    private void OpenGuildMasterDismissionModal( GuildDismissionData _data )
    {
        if( _objectGuildMasterDismissionModal != null )
        {
            _objectGuildMasterDismissionModal.SetActive(true);
            _objectGuildMasterDismissionModal.SendMessage( "SetDismissionModal" , _data );
        }
    }

    #endregion MonoBehaviour

    private void AllCloseGuildSubModal()
    {
        // Only modals active in the hierarchy are sent "OnClose". Both are checked independently,
        // so either or both may close.
        if( _objectGuildMasterChangeModal != null && _objectGuildMasterChangeModal.activeInHierarchy )
        {
            _objectGuildMasterChangeModal.SendMessage("OnClose");
        }
        
        if( _objectGuildMasterDismissionModal != null && _objectGuildMasterDismissionModal.activeInHierarchy )
        {
            _objectGuildMasterDismissionModal.SendMessage("OnClose");
        }
    }
}
