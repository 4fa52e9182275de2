/// <summary>
/// NONE is 0; the three other kinds take 1 to 3.
/// </summary>
public enum FestivalWindowOpenType
{
    NONE,
    MAIN_LOBBY,
    RECOMMEND_SHOP,
    PACKAGE_SHOP
}
