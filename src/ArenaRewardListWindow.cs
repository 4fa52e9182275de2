/*
 * Popup listing arena daily win rewards: its info text gets the required win count at Awake, it
 * registers with BackButtonManager while enabled, and SetData tells the item list to Initialize.
 */
using System;
using UnityEngine;

public class ArenaRewardListWindow : MonoBehaviour
{
	public GameObject _objectItemList;

	public GameObject _objectInfoText;

	public void OnClickClose()
	{
		this.OnClose();
	}

	private void Awake()
	{
		this._objectInfoText.SendMessage("SetText", LocalTextData.GetLocalText(0x736).Replace("@", ArenaBattleInfoData.GetArenaDailyWinRewardCount().ToString()));
	}

	private void OnEnable()
	{
		BackButtonManager.OpenWindow(base.gameObject);
	}

	private void OnDisable()
	{
		BackButtonManager.CloseWindow(base.gameObject);
	}

	private void OnClose()
	{
		base.gameObject.SetActive(false);
	}

	private void SetData()
	{
		this._objectItemList.SendMessage("Initialize");
	}
}
