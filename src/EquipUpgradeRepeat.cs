/*
 * Awake writes the default repeat count into the info text, with "∞" when that count is 0.
 * UseRepeat shows or hides the check mark.
 */
using System;
using UnityEngine;

public class EquipUpgradeRepeat : MonoBehaviour
{
	private void Awake()
	{
		string text = LocalTextData.GetLocalText(2261);
		int repeatRuneUpgradeCount = GameDefaultData.Data._repeatRuneUpgradeCount;
		if (repeatRuneUpgradeCount == 0)
		{
			text = text.Replace("@", "∞");
		}
		else
		{
			text = text.Replace("@", repeatRuneUpgradeCount.ToString());
		}
		this._labelRepeatInfo.text = text;
	}

	private void UseRepeat(bool _isUse)
	{
		this._objectCheckIcon.SetActive(_isUse);
	}

	public UILabel _labelRepeatInfo;

	public GameObject _objectCheckIcon;
}
