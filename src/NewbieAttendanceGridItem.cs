/*
 * Shows one day of a consecutive attendance reward track. SetData fills the day label, reward
 * texts and icons from a ContinuousAttendanceBasic and hides both marks. SetState then shows the
 * next-reward flag and the complete mark as given by a NewbieAttendanceGridItemState.
 * OnFillAmountGetIcon plays a radial fill of the received icon.
 */
using System.Collections;
using UnityEngine;

public class NewbieAttendanceGridItemState
{
    public bool _isComplete;
    public bool _isNextReward;

    public NewbieAttendanceGridItemState( bool _complete, bool _nextReward )
    {
        _isComplete = _complete;
        _isNextReward = _nextReward;
    }
}

public class NewbieAttendanceGridItem : MonoBehaviour
{
    public GameObject _objectLine;
    public GameObject _objectDayText;
    public GameObject[] _objectRewardText;
    public GameObject[] _objectRewardIcon;
    public GameObject _objectGetComplete;
    public GameObject _objectFlag;
    public UISprite _spriteGetIcon;

    void SetData( ContinuousAttendanceBasic _basic )
    {
        int _attendanceCount = ContinuousAttendanceData.GetMaxAttendanceCount();
        // The final day, at or above the maximum count, hides the connecting line.
        if( _basic._index >= _attendanceCount )
        {
            _objectLine.SetActive( false );
        }

        // Local text 2890 has its "@" replaced by the day index.
        _objectDayText.SendMessage( "SetText", LocalTextData.GetLocalText( 2890 ).Replace( "@", _basic._index.ToString() ) );

        // The loop is bounded by the icon array, so the text array must be at least as long.
        for( int i = 0, _max = _objectRewardIcon.Length; i < _max; ++i )
        {
            _objectRewardText[i].SendMessage( "SetText", LocalTextData.GetLocalText( _basic.GetRewardTextCodeByArray( i ) ) );
            _objectRewardIcon[i].SendMessage( "ChangeSpriteByPath", _basic.GetRewardImagePathByArray( i ) );
        }

        _objectFlag.SetActive( false );
        _objectGetComplete.SetActive( false );
    }

    void SetState( NewbieAttendanceGridItemState _state )
    {
        _objectFlag.SetActive( _state._isNextReward );
        _objectGetComplete.SetActive( _state._isComplete );
    }

    void OnFillAmountGetIcon()
    {
        StartCoroutine( "FillAmountGetIcon" );
    }

    /// <summary>
    /// After 0.2 s the complete mark appears and the fill rises at 1/0.5 per second, so 0 to 1
    /// takes about 0.5 s. MoveTowards never overshoots 1, which lets the exact comparison end the
    /// loop.
    /// </summary>
    IEnumerator FillAmountGetIcon()
    {
        yield return new WaitForSeconds( 0.2f );

        _objectGetComplete.SetActive( true );

        float _effectSec = 0.5f;
        _spriteGetIcon.fillAmount = 0;
        while( _spriteGetIcon.fillAmount != 1 )
        {
            float _delta = Time.deltaTime * ( 1f / _effectSec );
            _spriteGetIcon.fillAmount = Mathf.MoveTowards( _spriteGetIcon.fillAmount, 1, _delta );
            yield return null;
        }

        OnCheckIcon( true );
    }

    void OnCheckIcon( bool _state )
    {
        _objectGetComplete.SetActive( _state );
        _spriteGetIcon.fillAmount = 1f;
    }
}
