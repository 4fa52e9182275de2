/// <summary>
/// Holds one costume inventory slot: its index, costume code and count, plus the costume's static
/// data, which CostumeData looks up once in the constructor.
/// </summary>
public class CostumeInvenBasic
{
    private uint _index;
    private int _costumeCode;
    private int _costumeCount;
    private CostumeBasic _costumeBasic;
    public CostumeInvenBasic(uint _i, int _c, int _count){
        _index = _i;
        _costumeCode=_c;
        _costumeCount=_count;
        _costumeBasic = CostumeData.GetCostumeBasicByCostumeCode(_costumeCode);
    }

    public uint GetInvenIndex(){
        return _index;
    }
    public int GetCostumeCode(){
        return _costumeCode;
    }
    public int GetCostumeCount(){
        return _costumeCount;
    }

    /// <summary>
    /// There are no bounds, so a negative _count lowers the count.
    /// </summary>
    public void AddCostumeCount(int _count){
        _costumeCount += _count;
    }

    public CostumeBasic GetCostumeBasic(){
        return _costumeBasic;
    }
}
