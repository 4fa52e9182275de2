/*
 * A button that opens the skill ban list and can be parked off screen and brought back.
 */
using UnityEngine;

public class SkillBanListWindowButton : MonoBehaviour
{
	public GameObject _objectSkillBanWidget;
	public Vector3 _posMove = new Vector3(10000.0f, 0.0f, 0.0f);
	public Vector3 _originPos = new Vector3(-484.0f, -70.0f, 0.0f);
	
	void Awake()
	{
		// The current position replaces the inspector default as the return point; with no
		// UI-banned buffs for this battle mode the button hides itself.
		_originPos = gameObject.transform.localPosition;
		
		System.Collections.Generic.List<int> uiBanBuffCodeList = BanBuffInfoData.GetUIBanBuffCodeListByBattleModeType( BattlePlayManager.GetBattleModeType() );

		if( uiBanBuffCodeList == null || uiBanBuffCodeList.Count <= 0 )
		{
			gameObject.SetActive(false);
			return;
		}
	}

	public void OnSkillBanListClick()
	{
		_objectSkillBanWidget.SetActive(true);
	}

	void MoveScreenOut()
	{
		Transform _this = gameObject.transform;
		if(_this.localPosition == _posMove)
		{
			return;
		}
		_this.localPosition = _posMove;
	}
	
	void MoveScreenIn()
	{
		Transform _this = gameObject.transform;
		_this.localPosition = _originPos;
	}
}
