/// <summary>
/// One code, FFIRR_GET_ALEADY at 1; zero matches no member.
/// </summary>
public enum FestivalFreeItemRequestResult
{
    FFIRR_GET_ALEADY = 1
}
