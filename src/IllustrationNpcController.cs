/*
 * Places an NPC illustration prefab under this object, taken from and returned to
 * NpcPrefabsManager, with optional mirroring, alpha and a slide-in move.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Settings for one SetNPC call: alpha, prefab name, whether to play the move, and whether to
/// mirror the prefab.
/// </summary>
public class IllustrationNpcInfo
{
    public float _alpha;
    public string _prefabName;
    public bool _isMoveAction;
    public bool _isRevers;

    public IllustrationNpcInfo( float _alpha , string _npcPrefabName, bool _isMoveAction = false , bool _isRevers = false)
    {
        this._alpha = _alpha;
        this._prefabName = _npcPrefabName;
        this._isMoveAction = _isMoveAction;
        this._isRevers = _isRevers;
    }
}

public class IllustrationNpcController :MonoBehaviour
{
    public Vector3 _npcPos;
    public Vector3 _moveStartPos;
    public float _fadeInSec = 0.5f;


    private GameObject _objectNpc;

    // == == == == == == == == == == == == == == == == == == 
    void SetNPC(IllustrationNpcInfo _info)
    {
        if(NpcPrefabsManager.Instance == null)
        {
            // 예외 처리 
            return;
        }


        // The previous NPC goes back to the manager before any new one is fetched, so a "none"
        // prefab name clears the view.
        if(_objectNpc != null)
        {
            NpcPrefabsManager.Instance.ReturnNpcPrefab(_objectNpc, false);
            _objectNpc = null;
        }

        if (_info._prefabName.CompareTo("none") == 0)
            return;

        // 리버스능 타게 할 것이냐 ? 
        Quaternion rotation = Quaternion.Euler(0, 0, 0);
        // Mirroring is a 180 degree turn about the Y axis.
        if(_info._isRevers == true)
        {
            rotation = Quaternion.Euler(0, 180, 0);
        }

        _objectNpc = NpcPrefabsManager.Instance.GetNpcPrefab(_info._prefabName, base.transform, _npcPos, rotation);
        if (_objectNpc != null)
        {
            // 이펙트 셋팅 
            if (_objectNpc.GetComponent<FadeEffectRecursive>() == null)
                _objectNpc.AddComponent<FadeEffectRecursive>();

            NGUITools.SetActive(_objectNpc, true);

            _objectNpc.SendMessage("SetColor", _info._alpha);
        }

        if(_info._isMoveAction == true)
        {
            // Restarting by name stops a move that is still running before the new one begins.
            StopCoroutine("ProcessMove");
            StartCoroutine("ProcessMove");
        }
    }

    void OnProcessActive()
    {
        if (_objectNpc != null)
        {
            _objectNpc.SetActive(true);
            _objectNpc.SendMessage("ActiveProcess", _fadeInSec);
        }
    }


    /// <summary>
    /// Moves the NPC from _moveStartPos to _npcPos over _fadeInSec using 1 - cos(t * 90°), which
    /// starts slowly. Halfway through, cos 45° ≈ 0.707, so about 29% of the distance is covered.
    /// When the time is reached, the NPC snaps to _npcPos; a _fadeInSec of zero or less snaps on
    /// the first frame.
    /// </summary>
    IEnumerator ProcessMove()
    {
        float _processTime = 0;
        Vector3 _startPos = _moveStartPos;

        while(true)
        {
            _processTime += Time.deltaTime;
            if (_processTime >= _fadeInSec)
            {
                _objectNpc.transform.localPosition = _npcPos;
                break;
            }

            _objectNpc.transform.localPosition = _startPos - ((_startPos - _npcPos) * (1 - Mathf.Cos((_processTime / _fadeInSec) * (90 * Mathf.Deg2Rad))));

            yield return null;
        }
    }

    private void OnDisable()
    {
        // Stops a running move when the object is disabled.
        StopAllCoroutines();
    }
}
