/*
 * Divides the camera's orthographic size by the NGUI resolution ratio once, on wake.
 */
using UnityEngine;

public class SetOrthographicByResolution : MonoBehaviour
{
    public Camera _camera;

    void Awake()
    {
        _camera.orthographicSize = _camera.orthographicSize / GameUtil.GetNguiResolutionRatio();
    }
}
