/*
 * Orders equipment entries by star for non-generic sorts: the typed Compare puts the highest star
 * first, and the ascending flag reverses that order.
 */
using System.Collections;

public class SortEquipInvenStarCompare : IComparer
{
  bool _ascending;

  public SortEquipInvenStarCompare(bool asc)
  {
    _ascending = asc;
  }

  public int Compare(EquipInvenBasic x, EquipInvenBasic y)
  {
    return (y.GetStar().CompareTo(x.GetStar()));
  }

  public int Compare(object x, object y)
  {
    // When ascending is true, the result is negated.
    return Compare((EquipInvenBasic)x, (EquipInvenBasic)y) * (_ascending == true ? -1 : 1);
  }
}
