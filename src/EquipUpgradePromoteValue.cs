/*
 * Shows the promote resource for the upgrade window. The name, icon and info text load on the
 * first SetResourceCode only, while the held count and its colour refresh on every call.
 * UsePromote shows or hides the check mark.
 */
using System;
using UnityEngine;

public class EquipUpgradePromoteValue : MonoBehaviour
{
	private void SetResourceCode(int _code)
	{
		// The resource is cached after the first call, so a later, different code changes only the
		// count line.
		if (this._resourceBasic == null)
		{
			this._resourceBasic = ResourcesData.GetResourcesBasicByCode(_code);
			this._labelName.text = this._resourceBasic._nameNoneBB;
			this._objectPromoteIcon.SendMessage("ChangeSpriteByPath", this._resourceBasic._imageBigIcon);
			string text = LocalTextData.GetLocalText(2260);
			text = text.Replace("@", GameDefaultData.Data._enableRunePotion.ToString());
			this._labelInfo.text = text;
		}
		this._invenBasic = ItemInvenManager.GetItemInvenByCode(_code, 1);
		if (this._invenBasic != null)
		{
			this._labelWithValue.text = string.Format("({0} {1})", LocalTextData.GetLocalText(222), this._invenBasic.GetCount());
			// A zero count and a missing inventory entry both use the empty colour.
			if (this._invenBasic.GetCount() == 0)
			{
				this._labelWithValue.color = this._emptyColor;
			}
			else
			{
				this._labelWithValue.color = this._haveColor;
			}
		}
		else
		{
			this._labelWithValue.text = string.Format("({0} {1})", LocalTextData.GetLocalText(222), 0);
			this._labelWithValue.color = this._emptyColor;
		}
	}

	private void UsePromote(bool _isUse)
	{
		this._objectCheckIcon.SetActive(_isUse);
	}

	public UILabel _labelName;

	public UILabel _labelWithValue;

	public UILabel _labelInfo;

	public GameObject _objectCheckIcon;

	public GameObject _objectPromoteIcon;

	public Color _emptyColor;

	public Color _haveColor;

	private ItemInvenBasic _invenBasic;

	private ResourcesBasic _resourceBasic;
}
