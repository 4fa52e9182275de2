using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// Root of the LocaleIPBasicList XML table: the distribution (version) server address for each
/// build type, and one server entry per region.
/// </summary>
public class LocaleIPBasicList
{
    /// <summary>
    /// 1 means the editor may use a custom server address.
    /// </summary>
    public int _editorCustomIp = 0;

    public string _distributeURL_LIVE = null;
    public string _distributeURL_DQ1 = null;
    public string _distributeURL_DQ2 = null;
    public string _distributeURL_LOCAL = null;

    public string _distributeURL_GLOBAL_LIVE = null;
    public string _distributeURL_GLOBAL_DQ1 = null;
    public string _distributeURL_GLOBAL_DQ2 = null;
    public string _distributeURL_GLOBAL_LOCAL = null;

    public string _distributeURL_All_LIVE = null;
    public string _distributeURL_All_DQ1 = null;
    public string _distributeURL_All_DQ2 = null;
    public string _distributeURL_All_LOCAL = null;

    [XmlElement(typeof(LocaleIPBasic))]
    public List<LocaleIPBasic> _itemList = null;
}
