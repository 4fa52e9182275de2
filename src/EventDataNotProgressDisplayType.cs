/// <summary>
/// EDNPDT_DELETE is 0 and so the default; EDNPDT_DISPLAY is 1.
/// </summary>
internal enum EventDataNotProgressDisplayType
{
    EDNPDT_DELETE,
    EDNPDT_DISPLAY
}
