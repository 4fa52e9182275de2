/*
 * Serializable pair of integer bounds, stored as given without checks.
 */
#region

using System;

#endregion

[Serializable]
public class ResultMinMaxText
{
    public int _min;
    public int _max;

    public ResultMinMaxText(int _i, int _a)
    {
        _min = _i;
        _max = _a;
    }
}
