/*
 * Whenever the object is enabled, this puts a clipped list panel back at a fixed position and clip
 * offset, then springs it toward a target position.
 */
using UnityEngine;

public class CharCardAbliityGridSpringEvent : MonoBehaviour 
{
	public Transform 	_transPaenl;
	public UIPanel	 	_panel;
	public SpringPanel 	_springPanel;
	
	public Vector3		_panelPos;
	public Vector2		_PanelOffset;
	public Vector3		_targetPos;

	void OnEnable()
	{
		_transPaenl.localPosition   = _panelPos;
		_panel.clipOffset = _PanelOffset; // 이 패널의 List 경계
		
		_springPanel.target = _targetPos;
		_springPanel.enabled = true;
	}
}
