/// <summary>
/// CM_EXTEND_MOVE is 0 and the members count up from it.
/// </summary>
public enum CameraMode
{
	CM_EXTEND_MOVE,
	CM_CUSTOM,
	CM_FIXED,
	CM_BASIC
}
