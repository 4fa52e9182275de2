/// <summary>
/// One supported language: its LanguegeType number, the platform nation and locale codes, and the
/// suffix of the file names of its text tables.
/// </summary>
public class AppLocaleDataBasic
{
    public int _languegeType = 0;
    public string _nationCode = string.Empty;
    public string _localeCode = string.Empty;
    public string _localePath = string.Empty;
}
