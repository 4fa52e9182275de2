/// <summary>
/// Easing curves from _start to _end over _value 0 to 1.
/// </summary>
public static class AnimationEaseMath
{
	/// <summary>
	/// Overshoots the end a little, then settles on it.
	/// </summary>
	public static float easeOutBack(float _start, float _end, float _value)
	{
		const float _overshoot = 1.70158f;
		_value -= 1.0f;
		return (_end - _start) * (_value * _value * ((_overshoot + 1.0f) * _value + _overshoot) + 1.0f) + _start;
	}
}
