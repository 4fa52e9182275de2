using UnityEngine;

/// <summary>
/// Two colours for a vertical label gradient.
/// </summary>
[System.Serializable]
public class LabelGradationColor
{
    public Color _top;                      // 위쪽 색
    public Color _bottom;                      // 아래쪽 색
}
