/*
 * Slides a lobby button from _vStartPos to _vEndPos each time it is enabled. The slide eases in
 * over _moveSec, with the same quarter-cosine curve as the tile reward panel.
 */
using System.Collections;
using UnityEngine;

public class TerritoryLobbyButtonMove : MonoBehaviour
{
    private Transform _transform = null;

    public Vector3 _vStartPos = Vector3.zero;
    public Vector3 _vEndPos = Vector3.zero;
    public float _moveSec = 0.3f;

    private void OnEnable()
    {
        _transform = transform;
        // Stopping first makes each enable restart the slide from the start position.
        StopCoroutine("ProcessMove");
        StartCoroutine("ProcessMove");
    }

    private IEnumerator ProcessMove()
    {
        float _processTime = 0f;

        while (true)
        {
            _processTime += Time.deltaTime;

            // With _moveSec at 0 the first frame puts the button at the end position.
            if (_processTime >= _moveSec)
            {
                _transform.localPosition = _vEndPos;
                break;
            }

            // With _moveSec of 0.3, at 0.15 s the factor is 1 − cos(π/4) ≈ 0.293 of the way to the
            // end.
            _transform.localPosition = _vStartPos - (_vStartPos - _vEndPos) * (1f - Mathf.Cos(_processTime / _moveSec * (Mathf.PI * 0.5f)));
            yield return null;
        }
    }
}
