/*
 * Holds the labels, sprite and gradient colors of one arena phase icon; SetPhaseIndex stores the
 * index, writes it into the number label and then calls UpdatePhaseIcon.
 */
using UnityEngine;

public class ArenaPhaseIcon : MonoBehaviour 
{
	public UILabel _labelPhaseNum;
	public UILabel _labelPhaseState;
	public UISprite _spriteIcon;
	public GameObject _objectEff;
	public Color _beigeTop;
	public Color _beigeBot;
	public Color _whiteTop;
	public Color _whiteBot;
	
	private int _phaseIndex;
	
	private void SetPhaseIndex(int _index)
	{
		_phaseIndex = _index;
		_labelPhaseNum.text = _phaseIndex.ToString();
		
		UpdatePhaseIcon();
	}
	
	private void UpdatePhaseIcon()
	{
	}
	
	/// <summary>
	/// Applies one top and bottom gradient pair to both labels.
	/// </summary>
	private void SetLabelColor(Color _t, Color _b)
	{
		_labelPhaseNum.gradientTop		= _t;
		_labelPhaseNum.gradientBottom	= _b;
		_labelPhaseState.gradientTop	= _t;
		_labelPhaseState.gradientBottom	= _b;
	}
}
