/*
 * Sets the given text on the assigned tk2d text mesh and calls Commit; without a mesh it does
 * nothing.
 */
using UnityEngine;

public class tk2dTextController : MonoBehaviour
{
	public tk2dTextMesh	_tk2dTextMesh			= null;		// tk2d 의 텍스트

	private void SetText(string _text)
	{
		if(null == _tk2dTextMesh)
			return;

		_tk2dTextMesh.text = _text;
		_tk2dTextMesh.Commit();

	}
}
