/*
 * Plays the equipment upgrade result effect, then offers OK and retry buttons.
 * SetEffectEquipUpgradeResult spawns the effect prefab once under this object, registers this
 * object as its event trigger and passes it the result data. OnCloseResultEffect and
 * OnCompleteEffect relay on to the object given to SetEventTrigger. The window registers with
 * BackButtonManager while it is enabled.
 */
using UnityEngine;

/// <summary>
/// 강화 결과 연출.
/// 획득 결과 창에 추가.
/// </summary>
public class EquipUpgradeResultEffect : MonoBehaviour
{
    public Transform _buttonParent;
    public GameObject _objectParent;                        // 부모 오브젝트
    public GameObject _objectOkButton;                      // 확인 버튼 오브젝트
    public GameObject _objectRetryButton;                   // 재시도 버튼 오브젝트
    public UILabel _labelGold;                              // 사용되는 골드 양
    public UILabel _labelUserGold;                          // 소유한 골드 양
    public Color _normalGoldTop;                            // 일반 골드 그라디언트 상단 색
    public Color _normalGoldBot;                            // 일반 골드 그라디언트 하단 색
    public Color _voidGoldTop;                              // 공허 골드 그라디언트 상단 색
    public Color _voidGoldBot;                              // 공허 골드 그라디언트 하단 색

    GameObject _objectComposeEff;                           // 합성 이팩트 오브젝트
    GameObject _eventTrigger;

    public Vector3 _normalPos = new Vector3(-130, 0, 0);

    void SetEventTrigger(GameObject _object)
    {
        _eventTrigger = _object;
    }

    void OnEnable()
    {
        BackButtonManager.OpenWindow(gameObject);
    }

    void OnDisable()
    {
        // Returns before any cleanup when LoadingManager.IsNotChangeLevel() is true. In that case
        // the effect is left as it is and the window stays registered with BackButtonManager.
        if (LoadingManager.IsNotChangeLevel())
            return;

        if (_objectComposeEff != null)
            _objectComposeEff.SetActive(false);

        BackButtonManager.CloseWindow(gameObject);
    }

    void SetEffectEquipUpgradeResult(EquipUpgradeWindowData _data)
    {
        _objectOkButton.SetActive(false);
        _objectRetryButton.SetActive(false);

        // Deactivating here and reactivating below runs the effect's disable and enable again when
        // it is reused for a new result.
        if (_objectComposeEff != null)
            _objectComposeEff.SetActive(false);

        GetObjectEffect();

        if (_objectComposeEff != null)
        {
            _objectComposeEff.SetActive(true);
            _objectComposeEff.SendMessage("SetEventTrigger", this.gameObject);
            _objectComposeEff.SendMessage("SetUpgradeRuneEffect", _data);
            GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._runeUpgrade);
        }
    }

    void GetObjectEffect()
    {
        if (_objectComposeEff == null)
        {
            // Created once and cached at this object's origin, so later results reuse the same
            // instance.
            _objectComposeEff = GameUtil.GetPrefabs("Prefabs/Effect/EquipmenUpgrade_eff", transform);
            _objectComposeEff.transform.localPosition = Vector3.zero;
        }
    }

    public void OnClose()
    {
        if (_objectComposeEff == null)
            return;

        if (_objectComposeEff.activeSelf)
            _objectComposeEff.SendMessage("OnClose");
    }

    void OnCloseResultEffect()
    {
        gameObject.SetActive(false);

        if (_eventTrigger != null)
            _eventTrigger.SendMessage("OnCompleteUpgradeRuneResultEffect");
    }

    void OnCompleteEffect()
    {
        if (_eventTrigger != null)
            _eventTrigger.SendMessage("CheckOnCompleteEffect");
    }

    void SetButtonByNextAble(bool _isAble)
    {
        _objectOkButton.SetActive(true);
        // OK is always shown, retry only when another upgrade is possible. With both buttons the
        // row sits at the origin; with OK alone it moves to _normalPos, which is (-130, 0, 0) by
        // default.
        _objectRetryButton.SetActive(_isAble);
        if(_isAble)
            _buttonParent.localPosition = Vector3.zero;
        else
            _buttonParent.localPosition = _normalPos;
    }

    void UpdateGoldState(int _needGold)
    {
        // Gold updates reach the retry button only while it is active in the hierarchy.
        if (_objectRetryButton.activeInHierarchy)
            _objectRetryButton.SendMessage("UpdateGoldState", _needGold);
    }
}
