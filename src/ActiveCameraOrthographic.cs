/*
 * Sets a camera's orthographic size on each enable, using a value scaled once at wake by the tk2d
 * resolution ratio.
 */
using UnityEngine;

public class ActiveCameraOrthographic : MonoBehaviour
{
    public Camera _camera;
    public float _enableOrthographicSize = 500f;

    void Awake()
    {
        _enableOrthographicSize *= GameUtil.GetTk2dResolutionRatio();
    }

    void OnEnable()
    {
        if(_camera != null)
        {
            _camera.orthographicSize = _enableOrthographicSize;
        }
    }
}
