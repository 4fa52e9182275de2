/*
 * Slides an NGUI scroll panel between preset offsets in _slideList. On enable it waits one frame,
 * sends ScrollMoveStop and snaps to entry 0. A tab click eases from the current clip offset to the
 * chosen entry over _slideSeconds. SetMovePanel moves the clip offset one way and the transform
 * the other by the same amount, along whichever axis the scroll view moves.
 */
using UnityEngine;
using System.Collections;

public class PanelSlideMove : MonoBehaviour
{
    public Transform _transformMove;
    public UIPanel _uiPanel;
    public UIScrollView _uiScrollView;
    public float[] _slideList;
    public float _slideSeconds;

    private Vector3 _startPosition;

    private struct CoroutineValue
    {
        public float _seconds;
        public float _targetMove;
        public CoroutineValue(float _s, float _t)
        {
            _seconds = _s;
            _targetMove = _t;
        }
    }

    void Awake()
    {
        _startPosition = _transformMove.localPosition;
    }

    void OnEnable()
    {
        StartCoroutine("EnableProcess");
    }

    private IEnumerator EnableProcess()
    {
        yield return null;

        _transformMove.SendMessage("ScrollMoveStop");
        SetMovePanel(_slideList[0]);
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    private void OnClickTabButton(int _index)
    {
        StopAllCoroutines();

        // Started by name, so a later click or OnDisable cancels a slide still in progress through
        // StopAllCoroutines.
        StartCoroutine("MovePanel", new CoroutineValue(_slideSeconds, _slideList[_index]));
    }

    private IEnumerator MovePanel(CoroutineValue _coroutineValue)
    {
        float startMove = 0f;

        if (_uiScrollView.movement == UIScrollView.Movement.Horizontal)
        {
            startMove = _uiPanel.clipOffset.x;
        }
        else if (_uiScrollView.movement == UIScrollView.Movement.Vertical)
        {
            startMove = _uiPanel.clipOffset.y;
        }

        float moveGap = _coroutineValue._targetMove - startMove;
        float currentTime = 0f;

        _uiScrollView.DisableSpring();
        _uiScrollView.RestrictWithinBounds(true);

        SetMovePanel(startMove);
        _uiPanel.Refresh();

        while (true)
        {
            currentTime += Time.deltaTime;

            if (currentTime > _coroutineValue._seconds)
            {
                break;
            }

            // Progress is 1 - cos of a growing angle, so the slide starts slowly and speeds up.
            // When time passes _seconds the loop exits and the panel snaps exactly onto the
            // target.
            SetMovePanel(startMove + (moveGap * (1f - (Mathf.Cos(currentTime / _coroutineValue._seconds * FtConstant.HalfPI)))));

            yield return null;
        }

        SetMovePanel(_coroutineValue._targetMove);
    }

    private void SetMovePanel(float _move)
    {
        if (_uiScrollView.movement == UIScrollView.Movement.Horizontal)
        {
            _uiPanel.clipOffset = new Vector2(_move, 0f);
            _transformMove.localPosition = _startPosition + new Vector3(-_move, 0f, 0f);
        }
        else if (_uiScrollView.movement == UIScrollView.Movement.Vertical)
        {
            _uiPanel.clipOffset = new Vector2(0f, _move);
            _transformMove.localPosition = _startPosition + new Vector3(0f, -_move, 0f);
        }
    }
}
