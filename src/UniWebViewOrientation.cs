/*
 * Web view screen orientation and the edge a view transitions from; the first member of each is
 * zero.
 */
using UnityEngine;

public enum UniWebViewOrientation
{
	Portrait,
	LandScape
}

public enum UniWebViewTransitionEdge
{
	None,
	Top,
	Left,
	Bottom,
	Right
}
