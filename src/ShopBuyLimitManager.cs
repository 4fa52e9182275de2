using UnityEngine;

/// <summary>
/// Routes every shop purchase limit by index range: 1-40 daily, 101-140 weekly, 1001-1040 monthly,
/// 10001-10040 once per account, 20001-20005 monthly skill transfer. Each range keeps its own list,
/// so one index changes only its own group.
/// </summary>
public static class ShopBuyLimitManager
{
    // 구매 제한 매니저
    static private ShopBuyLimitList _oneDayShopBuyLimitList = new ShopBuyLimitList();
    static private ShopBuyLimitList _oneWeekShopBuyLimitList = new ShopBuyLimitList();
    static private ShopBuyLimitList _oneMonthShopBuyLimitList = new ShopBuyLimitList();
    static private ShopBuyLimitList _onceShopBuyLimitList = new ShopBuyLimitList();
    static private ShopBuyLimitList _oneMonthSkillTransmissionLimitList = new ShopBuyLimitList();

    /// <summary>
    /// Empties all five groups, so counts and timers from the previous session are gone until the
    /// server sends them again.
    /// </summary>
    public static void ReGameInit()
    {
        _oneDayShopBuyLimitList.Clear();
        _oneWeekShopBuyLimitList.Clear();
        _oneMonthShopBuyLimitList.Clear();
        _onceShopBuyLimitList.Clear();
        _oneMonthSkillTransmissionLimitList.Clear();
    }

    /// <summary>
    /// Returns true only for a limited item whose limit index falls outside every known range. Such
    /// an item would be silently ignored by the setters and read back as 0 by GetLimitCount.
    /// </summary>
    public static bool IsExceptionError(GoodsDataBasic _goodsBasic)
    {
        // 구매 제한 값이 0이면 오류 아님
        if (_goodsBasic._goodsLimitCount == 0)
        {
            // A limit count of 0 means the item has no limit, so its index is not checked.
            return false;
        }

        // 잘못된 index 확인 (1 ~ 40, 101 ~ 140, 1001 ~ 1040, 10001 ~ 10040, 20001 ~ 20005)
        if (_goodsBasic._goodsLimitCountField >= 1 && _goodsBasic._goodsLimitCountField <= 40)
        {
            // 이상 없음
        }
        else if (_goodsBasic._goodsLimitCountField >= 101 && _goodsBasic._goodsLimitCountField <= 140)
        {
            // 이상 없음
        }
        else if (_goodsBasic._goodsLimitCountField >= 1001 && _goodsBasic._goodsLimitCountField <= 1040)
        {
            // 이상 없음
        }
        else if (_goodsBasic._goodsLimitCountField >= 10001 && _goodsBasic._goodsLimitCountField <= 10040)
        {
            // 이상 없음
        }
        else if (_goodsBasic._goodsLimitCountField >= 20001 && _goodsBasic._goodsLimitCountField <= 20005)
        {
            // 이상 없음
        }
        else
        {
            // index가 잘못 된 것.
            Debug.LogError("Shop Buy Limit XML Error : " + _goodsBasic._index + " - " + _goodsBasic._goodsLimitCount + ", " + _goodsBasic._goodsLimitCountField);

            // Logs the item index, count and field together so the bad data row can be found.
            return true;
        }

        // 오류 아님
        return false;
    }

    /// <summary>
    /// 해당 index에 count 입력
    /// index는 (1 ~ 40, 101 ~ 140, 1001 ~ 1040)
    /// count는 int
    /// </summary>
    public static void SetLimitData(int _index, int _count)
    {
        // 1 ~ 40(매일), 101 ~ 140(매주), 1001 ~ 1040(매월), 10001 ~ 10040(구매횟수 계정당), 20001 ~ 20005(기술전승)
        if (_index >= 1 && _index <= 40)
        {
            // 매일
            _oneDayShopBuyLimitList.SetLimitData(_index, _count);
        }
        else if (_index >= 101 && _index <= 140)
        {
            // 매주
            _oneWeekShopBuyLimitList.SetLimitData(_index, _count);
        }
        else if (_index >= 1001 && _index <= 1040)
        {
            // 매월
            _oneMonthShopBuyLimitList.SetLimitData(_index, _count);
        }
        else if (_index >= 10001 && _index <= 10040)
        {
            // 계정 1회
            _onceShopBuyLimitList.SetLimitData(_index, _count);
        }
        else if (_index >= 20001 && _index <= 20005)
        {
            // 기술 전승
            _oneMonthSkillTransmissionLimitList.SetLimitData(_index, _count);
        }
    }

    /// <summary>
    /// 해당 index에 count 추가
    /// index는 (1 ~ 40, 101 ~ 140, 1001 ~ 1040)
    /// count는 int
    /// </summary>
    public static void AddLimitData(int _index, int _count)
    {
        // 1 ~ 40(매일), 101 ~ 140(매주), 1001 ~ 1040(매월), 10001 ~ 10040(구매횟수 계정당), 20001 ~ 20005(기술전승)
        if (_index >= 1 && _index <= 40)
        {
            // 매일
            _oneDayShopBuyLimitList.AddLimitData(_index, _count);
        }
        else if (_index >= 101 && _index <= 140)
        {
            // 매주
            _oneWeekShopBuyLimitList.AddLimitData(_index, _count);
        }
        else if (_index >= 1001 && _index <= 1040)
        {
            // 매월
            _oneMonthShopBuyLimitList.AddLimitData(_index, _count);
        }
        else if (_index >= 10001 && _index <= 10040)
        {
            // 계정 1회
            _onceShopBuyLimitList.AddLimitData(_index, _count);
        }
        else if (_index >= 20001 && _index <= 20005)
        {
            // 기술 전승
            _oneMonthSkillTransmissionLimitList.AddLimitData(_index, _count);
        }
    }

    /// <summary>
    /// 해당 index가 횟수 제한 몇 개 있는지 리턴
    /// index는 (1 ~ 40, 101 ~ 140, 1001 ~ 1040)
    /// </summary>
    public static int GetLimitCount(int _index)
    {
        // 1 ~ 40(매일), 101 ~ 140(매주), 1001 ~ 1040(매월), 10001 ~ 10040(구매횟수 계정당), 20001 ~ 20005(기술전승)
        if (_index >= 1 && _index <= 40)
        {
            // 매일
            return _oneDayShopBuyLimitList.GetLimitCount(_index);
        }
        // Each range returns early, so the checks could be reordered without changing the result.
        // The ranges do not overlap.
        if (_index >= 101 && _index <= 140)
        {
            // 매주
            return _oneWeekShopBuyLimitList.GetLimitCount(_index);
        }
        if (_index >= 1001 && _index <= 1040)
        {
            // 매월
            return _oneMonthShopBuyLimitList.GetLimitCount(_index);
        }
        if (_index >= 10001 && _index <= 10040)
        {
            // 계정 1회
            return _onceShopBuyLimitList.GetLimitCount(_index);
        }
        if (_index >= 20001 && _index <= 20005)
        {
            // 기술 전승
            return _oneMonthSkillTransmissionLimitList.GetLimitCount(_index);
        }

        // An index outside every range reads as 0 purchases made, so an item with a bad index is
        // never blocked.
        return 0;
    }

    /// <summary>
    /// 해당 index가 있는 그룹에 모두 같은 시간을 넣어줌. 
    /// index는 (1 ~ 40, 101 ~ 140, 1001 ~ 1040)
    /// -> 계정 1회는 시간 제한 없음.
    /// _seconds는 제한시간. 초 단위로 입력
    /// Request OK 결과 받으면 하기
    /// </summary>
    public static void SetLimitDateRemainSeconds(int _index, int _seconds)
    {
        // 1 ~ 40(매일), 101 ~ 140(매주), 1001 ~ 1040(매월), 10001 ~ 10040(구매횟수 계정당), 20001 ~ 20005(기술전승)
        if (_index >= 1 && _index <= 40)
        {
            // 매일
            _oneDayShopBuyLimitList.SetLimitDateRemainSeconds(_seconds);
        }
        else if (_index >= 101 && _index <= 140)
        {
            // 매주
            _oneWeekShopBuyLimitList.SetLimitDateRemainSeconds(_seconds);
        }
        else if (_index >= 1001 && _index <= 1040)
        {
            // 매월
            _oneMonthShopBuyLimitList.SetLimitDateRemainSeconds(_seconds);
        }
        else if (_index >= 10001 && _index <= 10040)
        {
            // 계정 1회
        }
        else if (_index >= 20001 && _index <= 20005)
        {
            // 기술 전승 (기술 전승은 매월로 설정되어 있어도 날짜 데이터를 보내지 않는다.)
            _oneMonthSkillTransmissionLimitList.SetLimitDateRemainSeconds(_seconds);
        }
    }

    /// <summary>
    /// 찾으려는 그룹의 제한 시간을 리턴. 
    /// index는 (1 ~ 40, 101 ~ 140, 1001 ~ 1040)
    /// -> 계정 1회는 시간 제한 없음.
    /// 숫자가 0이면 리셋 시간이 된 것
    /// </summary>
    public static float GetLimitDateRemainSeconds(int _index)
    {
        // 1 ~ 40(매일), 101 ~ 140(매주), 1001 ~ 1040(매월), 10001 ~ 10040(구매횟수 계정당), 20001 ~ 20005(기술전승)
        if (_index >= 1 && _index <= 40)
        {
            // 매일
            return _oneDayShopBuyLimitList.GetLimitDateRemainSeconds();
        }
        else if (_index >= 101 && _index <= 140)
        {
            // 매주
            return _oneWeekShopBuyLimitList.GetLimitDateRemainSeconds();
        }
        else if (_index >= 1001 && _index <= 1040)
        {
            // 매월
            return _oneMonthShopBuyLimitList.GetLimitDateRemainSeconds();
        }
        else if (_index >= 10001 && _index <= 10040)
        {
            // 계정 1회
        }
        else if (_index >= 20001 && _index <= 20005)
        {
            // 기술 전승
            return _oneMonthSkillTransmissionLimitList.GetLimitDateRemainSeconds();
        }

        // The once-per-account range and unknown indexes both land here. A value of 0 is the same
        // value that means the reset time has come.
        return 0.0f;
    }

    /// <summary>
    /// 기간 설명 텍스트 얻기 (1 ~ 40(매일), 101 ~ 140(매주), 1001 ~ 1040(매월), 10001 ~ 10040(구매횟수 계정당), 20001 ~ 20005(기술전승))
    /// </summary>
    public static string GetLimitTermsString(int _limitIndex)
    {
        // The skill-transfer range shows the same text as the monthly range, text 99.
        if (_limitIndex >= 1 && _limitIndex <= 40)
        {
            // "매일"
            return LocalTextData.GetLocalText(2893);
        }
        if (_limitIndex >= 101 && _limitIndex <= 140)
        {
            // "매주"
            return LocalTextData.GetLocalText(450);
        }
        if (_limitIndex >= 1001 && _limitIndex <= 1040)
        {
            // "매월"
            return LocalTextData.GetLocalText(99);
        }
        if (_limitIndex >= 10001 && _limitIndex <= 10040)
        {
            // "계정 당 1회"
            return LocalTextData.GetLocalText(451);
        }
        if (_limitIndex >= 20001 && _limitIndex <= 20005)
        {
            // "기술 전승" -> 매월 초기화로 되어 있어 서버에서 날짜를 보내주지 않지만 표시 ("매월")
            return LocalTextData.GetLocalText(99);
        }

        // An unknown index gives an empty string, not an error.
        return string.Empty;
    }

    /// <summary>
    /// 횟수 제한 계정당 1회인지 아닌지? index는 (10001 ~ 10040)
    /// </summary>
    public static bool CheckTermsOnce(int _limitIndex)
    {
        // 계정 당 1회 (10001 ~ 10040)
        if (_limitIndex >= 10001 && _limitIndex <= 10040)
        {
            // Only this range has no reset timer. SetLimitDateRemainSeconds ignores it, and
            // GetLimitDateRemainSeconds returns 0 for it.
            return true;
        }

        return false;
    }
}
