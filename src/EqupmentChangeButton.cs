/*
 * Serializable group of the object and label references that make up one equipment change button.
 */
using System;
using UnityEngine;

[Serializable]
public class EqupmentChangeButton
{
	public GameObject	_object;
	public GameObject	_objectCurrency;
	public GameObject	_objectNormalLabel;
	public GameObject	_objectElementIcon;

	public UILabel	_labelElementValue;
	public UILabel	_labelElementHaveValue;
	public UILabel	_labelOkMent;
}
