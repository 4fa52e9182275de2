/*
 * Shows the result of a growth action: a character viewer and a compose effect are created at
 * _upgradePos and kept hidden until a result arrives. SetResultTextByWindowType only stores the
 * window type. SetResultViewerByCharBasic then shows the viewer and, through ActiveEffect, reveals
 * the effect and a title chosen from the stored type. That type must therefore be set first.
 * OnClose reports to the stored event-trigger object, when one is set.
 */
using UnityEngine;

public class CharGrowResult : MonoBehaviour {
    public GameObject _objectLabel;
    public UILabel _labelTitle;
    public UILabel _labelTitle2;
    public Vector3 _upgradePos;

    public Color _yellowTopColor;
    public Color _yellowBotColor;

    GameObject _objectComposeEff;
    GameObject _eventTrigger;
    GameObject _objectGrowResultViewr;
    int _growWindowType = 0;

    private void Awake()
    {
        _objectGrowResultViewr = GameUtil.GetPrefabs("Prefabs/ViewerGUI/CharacterViewer", transform);
        Transform _viewerTrans = _objectGrowResultViewr.transform;

        _viewerTrans.localPosition = _upgradePos;
        _objectGrowResultViewr.SetActive(false);

        _objectComposeEff = GameUtil.GetPrefabs("Prefabs/Effect/compose_eff", transform);
        _objectComposeEff.transform.localPosition = _upgradePos;

        _objectComposeEff.SetActive(false);

    }

    // OnResultClose
    private void SetEventTrigger(GameObject _go)
    {
        _eventTrigger = _go;
    }

    // 상단에 뿌려지는 타이틀 정보를 결정짓는다.
    private void SetResultTextByWindowType(int _gWinType)
    {
        _growWindowType = _gWinType;
    }

    // 결과를 출력하는 캐릭터 모델링 뷰어 예외처리
    private void SetResultViewerByCharBasic( CharBasic _charBasic)
    {
        _objectGrowResultViewr.SetActive(true);
        // The viewer receives a fixed viewer type before the character, so it is configured before
        // it is given what to display.
        _objectGrowResultViewr.SendMessage("SetViewerType", GameUtil.ParseInt(5));
        _objectGrowResultViewr.SendMessage("SetOtherCharBasic", _charBasic);

        ActiveEffect();

    }

    // 합성,진화,각성 효과에 따른 이펙트 처리 
    private void ActiveEffect()
    {
        _objectLabel.SetActive(true);
        _objectComposeEff.SetActive(true);

        string _resultText = string.Empty;

        // The yellow gradient is reapplied on every result, overriding any gradient set on the
        // label in the scene.
        _labelTitle.gradientTop = _yellowTopColor;
        _labelTitle.gradientBottom = _yellowBotColor;

        // A type outside the three cases leaves the text empty, which clears both titles.
        GrowthWindowType _type = (GrowthWindowType)_growWindowType;

        switch (_type)
        {
            case GrowthWindowType.GWT_COMBINATION:
                _resultText = LocalTextData.GetLocalText(1449);
                break;
            case GrowthWindowType.GWT_EVOLUTION:
                _resultText = LocalTextData.GetLocalText(1450);
                break;
            case GrowthWindowType.GWT_AWAKEN:
                _resultText = LocalTextData.GetLocalText(1451);
                break;
        }

        // Both labels get the same text and are presumably layered; only the first one gets the
        // gradient.
        _labelTitle.text = _resultText;
        _labelTitle2.text = _resultText;
    }

    // 최종 결과창 종료 
    public void OnClose()
    {
        if (_eventTrigger != null)
            _eventTrigger.SendMessage("OnResultClose");
    }
}
