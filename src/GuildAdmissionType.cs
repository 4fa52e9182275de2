/// <summary>
/// Freedom is 0 and so the default, Acceptance is 1, and AT_FREE aliases Freedom.
/// </summary>
public enum GuildAdmissionType
{
    Freedom,
    Acceptance,
    AT_FREE = Freedom
}
