/*
 * Root of the region XML table; each LocaleRegionBasic is an element directly under it.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

public class LocaleRegionBasicList
{
    [XmlElement(typeof(LocaleRegionBasic))]
    public List<LocaleRegionBasic> _itemList = null;
}
