/*
 * Serializable references for one equipment state row, plus its height spacing.
 */
using UnityEngine;
using System;

[Serializable]
public class EqupmentChangeStateLabel
{
	public GameObject	_objectSort;

	public UILabel	_labelTitle;
	public UISprite	_spriteIcon;

	public UILabel	_labelAdd;
	public UILabel	_labelTotal;

	public int		_distanceHeight;
}
