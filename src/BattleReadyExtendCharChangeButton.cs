/*
 * Drives the char-change button: a once-per-second count of deck characters against the limit, and
 * a remaining-cost marker shown after a short delay. OnEnable checks the devil castle limit and
 * starts the cost check only when no limit applies. It also always starts the count loop.
 * OnDisable stops both coroutines. The count label is rebuilt only when the count changes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

// =====================================
// 
// 잡병 교체 버튼 컨트롤러
// 
// =====================================

public class BattleReadyExtendCharChangeButton : MonoBehaviour
{
    public GameObject _objectRemainCount;
    public UILabel _labelRemainCharCount;
    
    /// <summary>
    /// Text placed before the count and before the "/max" part; _bbEnd is written right after the
    /// count.
    /// </summary>
    public string _bbFront = "[]";
    public string _bbBack = "[]";
    private string _bbEnd = "[-]";

    //--------------------------------------
    //
    //      Event
    //
    //--------------------------------------

    void OnEnable()
    {
        // The marker check runs only when devil castle terms do not limit the characters.
        SetCostCheck(!CheckDevilCastleCharLimit());
        StartCoroutine("ProcessRemainCostCharCountCheck");
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    //--------------------------------------
    //
    //      Function
    //
    //--------------------------------------

    void SetCostCheck(bool _check)
    {
        // The marker is hidden first and shown again only by ProcessRemainCostCheck.
        _objectRemainCount.SetActive(false);
        if (_check == true && CheckDevilCastleCharLimit() == false)
        {
            // Stops any pending check by name before restarting, so only one check runs at a time.
            StopCoroutine("ProcessRemainCostCheck");
            StartCoroutine("ProcessRemainCostCheck");
        }
    }

    bool CheckDevilCastleCharLimit()
    {
        // 데빌캐슬 - 캐릭터 잡병 유닛 제한
        bool _isLimit = false;

        if (BattlePlayManager.IsDevilCastleMode() == true)
        {
            DevilCastleModeBasic _devilModeBasic = BattlePlayManager.GetDevilCastleModeBasic();
            if (_devilModeBasic != null)
	        {
                // Special terms 1 to 3 are checked, inclusive; any one of type 3 sets the limit.
                for (int i = 1, iMax = 3; i <= iMax; ++i)
		        {
                    if (_devilModeBasic.GetSpecialTermsBasic(i)._type == 3)
                    {
                        _isLimit = true;
                    }
                }
	        }
        }

        return _isLimit;
    }

    //--------------------------
    // 잡병 비용 교체 표기
    //--------------------------

    IEnumerator ProcessRemainCostCheck()
    {
        // After 0.2 s the marker is shown if the owner deck has remaining cost characters; nothing
        // here hides it again.
        yield return new WaitForSeconds(0.2f);

        BattlePlayData _battlePlayData = BattlePlayManager.GetOwnerPlayData();
        if (_battlePlayData.GetDeckCostRemainCharCount() > 0)
        {
            _objectRemainCount.SetActive(true);
        }
    }

    //--------------------------
    // 잡병 수 표기
    //--------------------------

    IEnumerator ProcessRemainCostCharCountCheck()
    {
        BattlePlayData _battlePlayData = BattlePlayManager.GetOwnerPlayData();

        // -1 makes the first pass write the label, since it differs from any real count.
        int _ownerDeckCount = -1;

        // The limit is read once when the loop starts and is not refreshed.
        int _maxLimitCharCount = BattlePlayManager.GetMaxDeckCharCountLimit();     // 교체전투 최대 숫자

        

        while (true)
        {
            if (_ownerDeckCount != _battlePlayData.GetDeckCharDataCount(true))
            {
                _ownerDeckCount = _battlePlayData.GetDeckCharDataCount(true);

                StringBuilder _sb = new StringBuilder();
                _sb.Length = 0;
                // For example, the default "[]" parts with count 4 and limit 5 produce
                // "[]4[-][]/5".
                _sb.Append(_bbFront).Append(_ownerDeckCount).Append(_bbEnd).Append(_bbBack).Append("/").Append(_maxLimitCharCount);

                _labelRemainCharCount.text = _sb.ToString();
            }

            // The loop has no exit and ends only when StopAllCoroutines runs in OnDisable.
            yield return new WaitForSeconds(1.0f);
        }
    }
}
