/*
 * Keeps the territorial camera's position and orthographic size stored in TerritorialManager.
 * EnableTerritorial restores both from the stored values and starts a coroutine that writes them
 * back once a second until DisableTerritorial stops it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TerritorialStaticCamera : MonoBehaviour
{
    public Camera _camera;

    void EnableTerritorial()
    {
        _camera.transform.localPosition = TerritorialManager.CameraPosition;
        _camera.orthographicSize = TerritorialManager.CameraOrthographicSize;

        StartCoroutine("SaveCameraData");
    }

    void DisableTerritorial()
    {
        StopAllCoroutines();
    }

    void OnDestory()
    {
        StopAllCoroutines();
    }

    void SetPosition(Vector3 _pos)
    {
        _camera.transform.localPosition = _pos;
    }

    IEnumerator SaveCameraData()
    {
        var _transform = _camera.transform;

        while (true)
        {
            // The values are stored before the first wait, so the restored state is saved at once.
            TerritorialManager.CameraPosition = _transform.localPosition;
            TerritorialManager.CameraOrthographicSize = _camera.orthographicSize;

            yield return new WaitForSeconds(1f);
        }
    }
}
