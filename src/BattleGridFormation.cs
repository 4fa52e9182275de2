/*
 * Shows a formation marker on one battle grid cell. The marker is either the default icon looked
 * up for that cell or an icon for a character type, and it is tinted with one of two inspector
 * colors.
 */
using UnityEngine;

public class BattleGridFormation : MonoBehaviour
{
	private void SetGrid(int _grid)
	{
		this._gridIndex = _grid;
		if (this._tk2dSriteFormation != null)
		{
			this._tk2dSriteFormation.gameObject.SetActive(false);
		}
		// The lookup uses one-based grid numbers, so cell index 0 asks for grid 1.
		this._formationBasic = DeckFormationData.GetFormationBasicByGrid(this._gridIndex + 1);
	}

	private void SetFormationHide()
	{
		if (this._tk2dSriteFormation != null)
		{
			this._tk2dSriteFormation.gameObject.SetActive(false);
		}
	}

	private void SetDefaultFormation()
	{
		if (this._tk2dSriteFormation == null)
		{
			return;
		}
		if (this._formationBasic == null)
		{
			// If no formation data was found for this cell, no default icon is shown.
			return;
		}
		this._tk2dSriteFormation.gameObject.SetActive(true);
		this._tk2dSriteFormation.SendMessage("CreateSprite", this._formationBasic._imageFieldIcon);
		this._tk2dSriteFormation.color = this._normalColor;
	}

	private void SetCharacterFormation(int _charType)
	{
		if (this._tk2dSriteFormation == null)
		{
			return;
		}
		this._tk2dSriteFormation.gameObject.SetActive(true);
		// _charType is one-based: type 1 uses _formationPath[0], and the type must not exceed the
		// array length.
		this._tk2dSriteFormation.SendMessage("CreateSprite", this._formationPath[_charType - 1]);
		this._tk2dSriteFormation.color = this._characterColor;
	}

	public tk2dSprite _tk2dSriteFormation;

	public Color _normalColor;

	public Color _characterColor;

	public string[] _formationPath;

	private int _gridIndex;

	private FormationBasic _formationBasic;
}
