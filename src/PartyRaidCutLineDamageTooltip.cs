/*
 * Tooltip for the minimum boss damage. SetInfo fills help text 6556 with the cut line damage in
 * place of "@". Enabling or disabling the object registers it with BackButtonManager, whose close
 * goes through OnClose.
 */
using UnityEngine;

/// <summary>
/// 파티 레이드 보스 체력 레벨별 최소 피해량 설명 스크립트
/// </summary>
public class PartyRaidCutLineDamageTooltip : MonoBehaviour
{
	public GameObject _objectHelpText;

	
	private void OnEnable() {
		BackButtonManager.OpenWindow(gameObject);
	}
	
	private void OnDisable() {
		BackButtonManager.CloseWindow(gameObject);
	}

	public void OnClickClose()
	{
		gameObject.SetActive(false);
	}

	private void OnClose()
	{
		OnClickClose();
    }

    private void SetInfo(int _cutLineDamage)
	{
		_objectHelpText.SendMessage("SetText", LocalTextData.GetLocalText(6556).Replace("@", _cutLineDamage.ToString()));
    }
}
