using UnityEngine;

/// <summary>
/// Fades an object and all its children: SetColor sets the alpha of every widget under it.
/// </summary>
public class FadeEffectRecursive : MonoBehaviour
{
	void SetColor(float _alpha)
	{
		UIWidget[] _widgets = GetComponentsInChildren<UIWidget>(true);
		for (int i = 0; i < _widgets.Length; ++i)
			_widgets[i].alpha = _alpha;
	}

	/// <summary>
	/// A child put under the object after it was built (CharDisplay's slot icons) joins the fade: SetColor takes the widgets
	/// under the object when it is called, so the child is among them already.
	/// </summary>
	void GetAllChilds(Transform _child)
	{
	}
}
