/// <summary>
/// One code, CXR_CHEATER at 1; zero matches no member here.
/// </summary>
internal enum CheckXigncodeResult
{
    CXR_CHEATER = 1
}
