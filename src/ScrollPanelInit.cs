/*
 * Drives an NGUI scroll panel by hand. It records the panel's starting local position on wake,
 * then moves content by shifting the transform and the panel's clip offset in opposite directions,
 * so the visible window stays in place. Init returns to that start, SetMovePanel and
 * SetMovePanelLastPosition jump straight to an offset, and SetSmoothMovePanel eases toward a
 * target in a coroutine. CustomScrollMoveInfo carries the duration, target and an optional end
 * callback into that coroutine.
 */
using UnityEngine;
using System.Collections;

public struct CustomScrollMoveInfo
{
    public float _moveSec;
    public float _targetPos;
    public UnityEngine.Events.UnityAction _onEndFunc;
    public CustomScrollMoveInfo(float _sec, float _pos, UnityEngine.Events.UnityAction _onFunc)
    {
        _moveSec = _sec;
        _targetPos = _pos;
        _onEndFunc = _onFunc;
    }
}

public class ScrollPanelInit : MonoBehaviour
{
    public bool _restrictWithinBoundsCheck = false; // 스크롤뷰가 사라질때 캠프가 움직여서 강제로 위치를 잡아주는  flag.(보스추천영웅의 경우 다른곳에서 위치를 잡아서 false로 셋팅)

    private UIPanel _uiPanel;
    private UIScrollView _uiScrollView;

    
    private Vector3 _position;
    private Transform _transform;

    /// <summary>
    /// Unity runs Awake before OnEnable, so the scroll view is cached by the time OnEnable uses it;
    /// Init and SetMovePanel return early if _transform was never cached.
    /// </summary>
    void Awake()
    {
        _transform = gameObject.transform;
        _position = _transform.localPosition;
        
        _uiPanel = GameUtil.GetSafeComponent<UIPanel>(gameObject);
        _uiScrollView = GameUtil.GetSafeComponent<UIScrollView>(gameObject);
    }

    void OnEnable()
    {
        _uiScrollView.enabled = true;
    }

    void Init()
    {
        if(null == _transform)
        {
            return;
        }

        ScrollMoveStop();
        _uiPanel.Refresh();
        _transform.localPosition = _position;
        _uiPanel.clipOffset = new Vector2(0.0f, 0.0f);
    }

    void ScrollMoveStop()
    {
        // With the flag set, any spring motion is stopped and the content is pulled back inside
        // its bounds before the position is restored.
        if(true == _restrictWithinBoundsCheck)
        {
            _uiScrollView.DisableSpring();
            // Passing true makes NGUI snap into bounds at once instead of animating.
            _uiScrollView.RestrictWithinBounds(true);
        }

        _uiPanel.Refresh();
    }
    
    void SetMovePanel(float _move)
    {
        if(null == _transform)
        {
            return;
        }

        // Horizontal: a _move of 200 gives clipOffset (200, 0) and moves the transform 200 left of
        // its start. Vertical uses the opposite signs, and other movement types change nothing.
        if(_uiScrollView.movement == UIScrollView.Movement.Horizontal)
        {
            _uiPanel.clipOffset = new Vector2(_move, 0.0f);
            _transform.localPosition = _position + new Vector3(-_move, 0.0f, 0.0f);
        }
        else if(_uiScrollView.movement == UIScrollView.Movement.Vertical)
        {
            _uiPanel.clipOffset = new Vector2( 0.0f, -_move);
            _transform.localPosition = _position + new Vector3(0.0f, _move, 0.0f);
        }
    }

    /// <summary>
    /// Jumps to the end of the content: baseClipRegion z and w are the clip width and height, so
    /// content 1000 wide in a 600-wide window gives a move of 400.
    /// </summary>
    void SetMovePanelLastPosition(float _fullSize)
    {
        if (_uiScrollView.movement == UIScrollView.Movement.Horizontal)
        {
            SetMovePanel(_fullSize - _uiPanel.baseClipRegion.z);
        }
        else if (_uiScrollView.movement == UIScrollView.Movement.Vertical)
        {
            SetMovePanel(_fullSize - _uiPanel.baseClipRegion.w);
        }        
    }

    void ScrollViewEnable(bool _is)
    {
        _uiScrollView.enabled = _is;
    }

    //SmoothMoveEffect
    void SetSmoothMovePanel(CustomScrollMoveInfo _moveInfo)
    {
        // Any running ease is stopped first so two coroutines never write the offset at the same
        // time.
        StopCoroutine("ProcessSmoothMove");
        StartCoroutine("ProcessSmoothMove", _moveInfo);
    }

    void StopSmoothMovePanel()
    {
        StopCoroutine("ProcessSmoothMove");
    }

    IEnumerator ProcessSmoothMove(CustomScrollMoveInfo _moveInfo)
    {
        float _processTime = 0.0f;
        float _startPos = 0.0f; 

        // Starts from the current clip offset on the moving axis, or from 0 for any other movement
        // type.
        _startPos = _uiScrollView.movement == UIScrollView.Movement.Horizontal ? _uiPanel.clipOffset.x : _uiScrollView.movement == UIScrollView.Movement.Vertical ?  _uiPanel.clipOffset.y : 0;

        while(true)
        {
            _processTime += Time.deltaTime;

            // Once the duration is reached, or on the first frame if _moveSec is zero or less, the
            // exact target is written and the loop ends.
            if(_processTime >= _moveInfo._moveSec)
            {
                if(_uiScrollView.movement == UIScrollView.Movement.Horizontal)
                {
                    _uiPanel.clipOffset = new Vector2(_moveInfo._targetPos, 0);
                    _transform.localPosition = new Vector3(-_moveInfo._targetPos, 0f, 0f);                    
                }
                else
                {
                    _uiPanel.clipOffset = new Vector2(0, _moveInfo._targetPos);
                    _transform.localPosition = new Vector3(0, -_moveInfo._targetPos, 0f);                    
                }

                break;
            }

            // Ease-in factor 1 - cos(t/T·π/2): moving from 0 to 100, at half time the factor is
            // about 0.293, which gives a position of 29.3.
            var _movePos = _startPos - (_startPos - _moveInfo._targetPos) * (1.0f - Mathf.Cos((_processTime / _moveInfo._moveSec) * (Mathf.PI/2)));            
            
            if (_uiScrollView.movement == UIScrollView.Movement.Horizontal)
            {
                _uiPanel.clipOffset = new Vector2(_movePos, 0);
                _transform.localPosition = new Vector3(-_movePos, 0f, 0f);
            }
            else
            {
                _uiPanel.clipOffset = new Vector2(0, _movePos);
                _transform.localPosition = new Vector3(0, -_movePos, 0f);
            }            

            yield return null;
        }

        // The callback runs only when the ease completes; a stop or a restart skips it.
        if(null != _moveInfo._onEndFunc)
        {
            _moveInfo._onEndFunc();
        }
    }
}
