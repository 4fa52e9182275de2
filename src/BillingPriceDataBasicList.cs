/*
 * Root object that XmlManager deserializes into BillingPriceBasic entries.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;

public class BillingPriceDataBasicList
{
	[XmlElement(Type=typeof(BillingPriceBasic))]public List<BillingPriceBasic> _itemList;
}
