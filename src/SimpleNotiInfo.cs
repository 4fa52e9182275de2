using UnityEngine;

/// <summary>
/// class SimpleNotiInfo            - NotiInfoMgr에 저장할 로컬 노티 데이터
/// </summary>
public class SimpleNotiInfo
{
    int _id;
    long _sec;

    public SimpleNotiInfo(int _id, long _sec)
    {
        this._id = _id;
        this._sec = _sec;
    }

    /// <summary>
    /// 노티 고유 ID 가져오기
    /// </summary>
    /// <returns></returns>
    public int GetID()
    {
        return _id;
    }

    /// <summary>
    /// 노티 보낼 시간 가져오기
    /// </summary>
    /// <returns></returns>
    public long GetDelay()
    {
        return _sec;
    }
}
