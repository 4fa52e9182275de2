// Stands in for the UniWebView plug-in's edge insets: the margins of the web view in pixels.
public class UniWebViewEdgeInsets
{
	public int top;
	public int left;
	public int bottom;
	public int right;

	public UniWebViewEdgeInsets(int _top, int _left, int _bottom, int _right)
	{
		top = _top;
		left = _left;
		bottom = _bottom;
		right = _right;
	}
}
