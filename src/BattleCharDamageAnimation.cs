/*
 * Animates a floating damage number: StartEvent sets its colour, places it at _startYPosition and
 * starts three coroutines that each wait _delaySec first. DamageColor flashes white every 0.05 s
 * until DamagePosUp stops it at the end of its 0.3 s rise. HideDamage waits a further 1 s, fades
 * alpha over 0.3 s and then disables the object, which makes OnDisable stop every coroutine and
 * hide the critical object. SetCritical separately plays the critical object's animation and hides
 * the object when it finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/*
=========================================================================================================
    전투 캐릭터 데미지 출력
=========================================================================================================
*/
public class BattleCharDamageAnimation : MonoBehaviour
{
    public float _delaySec;
    public float _startYPosition;
    public float _endYPosition;

    public GameObject _objectCritical;

    // 데미지 색깔
    private Color _damageColor;

    // transform
    private Transform _transform;

    #region unity ovveride
    private void Awake()
    {
        _transform = this.gameObject.transform;
    }

    #endregion

    #region unity event

    private void OnDestory()
    {
        StopAllCoroutines();
    }

    private void OnDisable()
    {
        _objectCritical.SetActive(false);
        StopAllCoroutines();
    }
    #endregion

    private void StartEvent(Color _color)
    {
        // set color
        _damageColor = _color;
        gameObject.SendMessage("SetColor", _damageColor);
        _transform.localPosition = new Vector3(0f, _startYPosition, _transform.localPosition.z);

        // start animation
        StopAllCoroutines();
        StartCoroutine("DamageColor");
        StartCoroutine("DamagePosUp");
        StartCoroutine("HideDamage");
    }


    #region intergration

    // critical 모션
    private void SetCritical(bool _critical)
    {
        StopCoroutine("CriticalAnimationCallback");
        if (_critical)
        {
            // Turning an already active object off and on restarts it, so a second critical
            // replays from the start.
            if (_objectCritical.activeInHierarchy)
            {
                _objectCritical.SetActive(false);
            }
            _objectCritical.SetActive(true);
            StartCoroutine("CriticalAnimationCallback");
        }
        else
        {
            _objectCritical.SetActive(false);
        }
    }

    #endregion


    // 데미지 색상
    private IEnumerator DamageColor()
    {
        yield return new WaitForSeconds(_delaySec);

        while (true)
        {
            yield return new WaitForSeconds(0.05f);
            this.gameObject.SendMessage("SetColor", Color.white);
            yield return new WaitForSeconds(0.05f);
            this.gameObject.SendMessage("SetColor", _damageColor);
        }
        
    }

    private IEnumerator DamagePosUp()
    {
        yield return new WaitForSeconds(_delaySec);

        float _currentTime = 0f;
        Vector3 _startPos = new Vector3(0f, _startYPosition, _transform.localPosition.z);
        Vector3 _targetPos = new Vector3(0f, _endYPosition, _transform.localPosition.z);
        while ((_currentTime += Time.deltaTime) < 0.3f)
        {
            // The factor 1.5 - cos(t/0.3 * pi/2) goes from 0.5 to 1.5, so the number jumps halfway
            // at once and ends past the target. With start 0 and end 1, it sits at 0.5 at first
            // and near 1.5 at 0.3 s. The last frame's position is kept.
            _transform.localPosition = _startPos - (_startPos - _targetPos) * (1.5f - Mathf.Cos((_currentTime / 0.3f) * (Mathf.PI / 2f)));
            yield return null;
        }

        this.gameObject.SendMessage("SetColor", _damageColor);
        StopCoroutine("DamageColor");
    }

    private IEnumerator HideDamage()
    {
        yield return new WaitForSeconds(_delaySec);

        // 데미지 없어지는 처리
        yield return new WaitForSeconds(1f);
        float _currentTime = 0f;
        while ((_currentTime += Time.deltaTime) < 0.3f)
        {
            // The fade is linear: at 0.15 s, alpha is 1 - 0.5 = 0.5.
            this.gameObject.SendMessage("SetAlpha", 1f - (_currentTime / 0.3f));
            yield return null;
        }

        this.gameObject.SetActive(false);
    }

    // critical animation
    private IEnumerator CriticalAnimationCallback()
    {
        Animation _animation = _objectCritical.GetComponent<Animation>();
        if(_animation == null)
        {
            // Without an Animation component, a fixed 0.7 s is waited instead of a clip length.
            yield return new WaitForSeconds(0.7f);
        }
        else
        {
            _animation.Stop();
            _animation.Play();

            while (_animation.isPlaying == true)
            {
                yield return null;
            }
        }

        _objectCritical.SetActive(false);
    }
}
