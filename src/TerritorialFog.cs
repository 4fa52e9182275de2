using UnityEngine;

public class TerritorialFog : MonoBehaviour
{
    public UISprite _fogSprite;             // 포그 스프라이트
    public FogDirection _eDir;              // 포그 방향
    [HideInInspector]
    public Transform _trans;                // Transform

    // 생성 되었을 때.
    private void Awake()
    {
        // The transform is cached so other scripts can read it without calling transform again.
        _trans = transform;
    }

    // 비활성화 되었을 때.
    private void OnDisable()
    {
        StopAllCoroutines();
    }
}
