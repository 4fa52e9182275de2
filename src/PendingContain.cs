/*
 * Manages the window that lists the guilds the player has applied to and is waiting on.
 * SelectWindow hides the grid and counter and, when the player has no guild, asks the server for
 * the pending list. RequestComplete then shows both again with a "text count/limit" counter.
 * Cancelling one guild or all of them sends a cancel request, and its completion refreshes the
 * counter and the grid through UpdateWindow.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/*******************************************************************************
 * 
 * @file	PendingContain.cs
 * @brief	가입 대기 중인 길드 정보 윈도우를 관리하는 클래스.
 *******************************************************************************/
public class PendingContain : MonoBehaviour
{
    public GameObject _objectGuildWindow;
    public GameObject _objectGrid;
    public GameObject _objectGuildCount;
    
    #region MonoBehaviour

    private void SelectWindow()
    {
        _objectGrid.SetActive(false);
        _objectGuildCount.SetActive(false);

        // When the player already belongs to a guild no request is made, so the grid and counter
        // stay hidden.
        if(!GuildManager.IsGuild() )
        {
            WebServerModule.instance.Request( new GuildRegisterByUser(RequestComplete) );
        }
    }

    private void OnDisable()
    {
        _objectGrid.SetActive(false);
    }

    private void RequestComplete()
    {
        _objectGrid.SetActive(true);
        _objectGuildCount.SetActive(true);

        // The counter combines the local text, the current pending count and the configured
        // waiting limit, for example "text 2/5".
        _objectGuildCount.SendMessage("SetText", string.Format("{0} {1}/{2}", LocalTextData.GetLocalText(1141), GuildManager.GetPendingGuildList().Count, GuildInfoData.GetInfo()._guildMaxWaitingNumber ) );
    }

    // 길드 대기 중인 리스트 카운트
    private void UpdateGuildCount()
    {
        _objectGuildCount.SendMessage("SetText", string.Format( "{0} {1}/{2}", LocalTextData.GetLocalText(1141), GuildManager.GetPendingGuildList().Count, GuildInfoData.GetInfo()._guildMaxWaitingNumber ) );
    }

    #endregion MonoBehaviour

    private void UnSelectWindow()
    {
        _objectGrid.SetActive(false);
    }

    #region Receiver

    /** @brief  길드 정보 조회 버튼을 눌렀을 때 처리를 담당합니다. */
    private void GuildInfo( GuildHomeBasic _data )
    {
        _objectGuildWindow.SetActive(true);
        _objectGuildWindow.SendMessage("ShowGuildInfoByData", new ShowGuildInfoData(_data, this.gameObject, false));
    }

    // 전체 취소 신청
    public void AllCancelation()
    {
        List<uint> pendingList = GuildManager.GetPendingGuildList();
        if( 0 == pendingList.Count )
        {
            return;
        }
        
        // The pending ids are copied into a separate list before the request is built. The request
        // therefore holds its own list rather than the manager's.
        List<uint> removeList = new List<uint>();

        int i = 0, max = 0;
        for( i = 0 , max = pendingList.Count ; i < max ; ++i )
        {
            removeList.Add(pendingList[i]);
        }

        List<uint> userIndex = new List<uint>();

        // The request carries only the current user's index, paired with every pending guild.
        userIndex.Add(UserDataManager.UserData.GetUserIndex());
        WebServerModule.instance.Request(new GuildRegisterRequestCancel( (int)PendingCancelReason.PGC_CANCEL, removeList, userIndex, OnCompleteRequestCancel) );
    }

    /** @brief  가입 대기 중인 길드를 취소시킵니다. */
    private void Cancellation( GuildHomeBasic _data )
    {
        // The guild is removed from the local pending list before the server answers, so the
        // counter refreshed on completion already leaves it out.
        GuildManager.RemovePendingGuild( _data.GetGuildIndex() );

        List<uint> removeList   = new List<uint>();
        List<uint> userIndex    = new List<uint>();

        removeList.Add( _data.GetGuildIndex() );
        userIndex.Add( UserDataManager.UserData.GetUserIndex() );

        if( 0 == removeList.Count )
        {
            return;
        }

        WebServerModule.instance.Request(new GuildRegisterRequestCancel( (int)PendingCancelReason.PGC_CANCEL, removeList, userIndex, OnCompleteRequestCancel));
    }

    private void OnCompleteRequestCancel()
    {
        // Runs after either cancel request. It updates the counter text and tells the grid to
        // rebuild itself from the pending list.
        UpdateWindow();
    }

    #endregion Receiver

    /** @brief  전체 갱신 */
    private void UpdateWindow()
    {
        UpdateGuildCount();
        _objectGrid.SendMessage("UpdateGridItem");
    }
}
