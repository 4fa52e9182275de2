/*
 * Lays out a fixed set of NGUI labels in a row along local x when the component starts: centred,
 * growing right from the start offset, or growing left. Inactive labels take no space and consume
 * no offset.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Random = UnityEngine.Random;

public class ChildLabelSort : MonoBehaviour
{
	public WidgetSortType							_sortType = WidgetSortType.WST_CENTER;
	public UILabel[]								_sortObject;
	public float[]									_sortOffset;
	public float									_startOffset;
	List<Transform> 								_childTransform;

	void Start()							{ Sort(); }

	void Sort()
	{
		int i = 0;
		// Transforms are cached once from _sortObject, so the array must keep its length after the
		// first sort.
		if (_childTransform == null)
		{
			_childTransform = new List<Transform>();
			for( i = 0; i < _sortObject.Length; ++i )
				_childTransform.Add(_sortObject[i].transform);
		}

		// Determine the total width or height of all the children
		int 	sortIdx	= 0;
		float	sub		= 0f;
		for( i=0; i<_sortObject.Length; ++i )
		{
			if( !_sortObject[i].gameObject.activeSelf )
				continue;

			if( _sortObject[i].overflowMethod != UILabel.Overflow.ClampContent && _sortObject[i].overflowMethod != UILabel.Overflow.ShrinkContent )
				_sortObject[i].AssumeNaturalSize();

			// _sortOffset is indexed by a counter of active labels only, so offset k belongs to
			// the k-th active label. Labels that clamp or shrink keep their set width; the others
			// first resize to fit their text.
			sub += _sortObject[i].width * _childTransform[i].localScale.x + _sortOffset[sortIdx++];
		}

		// Begin centering the children
		sortIdx = 0;
		float	pos		= 0f;
		// Example: two active labels of width 100, scale 1, offsets 10 each: sub is 220, so pos
		// starts at -110; the first label is placed at -110 and the second at 0.
		if( _sortType == WidgetSortType.WST_CENTER )
			pos = -sub * 0.5f;

		pos += _startOffset;
		for( i=0; i<_sortObject.Length; ++i )
		{
			if( !_sortObject[i].gameObject.activeSelf )
				continue;

			Transform trans = _childTransform[i];
			Vector3 v = trans.localPosition;
			v.x = pos;
			trans.localPosition = v;
			if( _sortType == WidgetSortType.WST_CENTER )
				pos += _sortObject[i].width * trans.localScale.x + _sortOffset[sortIdx++];
			else if( _sortType == WidgetSortType.WST_LEFT )
				pos += _sortObject[i].width * trans.localScale.x + _sortOffset[sortIdx++];
			else if( _sortType == WidgetSortType.WST_RIGHT )
				pos -= _sortObject[i].width * trans.localScale.x + _sortOffset[sortIdx++];
		}
	}
}
