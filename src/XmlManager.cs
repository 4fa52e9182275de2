/*
 * Loads XML-serialized data objects by name and writes them back to files. A fixed set of names,
 * including the patch-text list for the current locale path, is read from Resources/XML. Every
 * other name goes through ResourceManager's XML bundle. The text is then deserialized into the
 * given type and timed with DateTickCheck.
 */
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;
public static class XmlManager
{
	public static object LoadXML(string _fileName, System.Type _anyType)
	{
		TextAsset textAsset;
		if (_fileName == "ApplicationInfo" || _fileName == "AppPermissionBasicList" || _fileName == "AppLocaleData" || _fileName == "LocaleIPBasicList" || _fileName == "LocaleRegionBasicList" || _fileName == "AppPatchTextBasicList" + AppLocaleData.Data.LocalePath())
		{
			textAsset = (Resources.Load("XML/" + _fileName) as TextAsset);
		}
		else
		{
			textAsset = (ResourceManager.Load(BundleType.XML, _fileName) as TextAsset);
		}
		// A missing asset is logged and null is returned.
		if (textAsset == null)
		{
			GameUtil.Log("null xml : " + _fileName);
			return null;
		}
		DateTickCheck dateTickCheck = new DateTickCheck("OpenFileForRead " + _fileName + " : ");
		TextReader textReader = new StringReader(textAsset.text);
		if (textReader != null)
		{
			object result = null;
			// The serializer is built from _anyType, so the returned object has that type and
			// callers cast it.
			XmlSerializer xmlSerializer = new XmlSerializer(_anyType);
			result = xmlSerializer.Deserialize(textReader);
			textReader.Close();
			dateTickCheck.WriteLog(TickCheckLog.TCL_NORMAL);
			return result;
		}
		GameUtil.Log("LoadXML reader is null! : " + _fileName);
		return null;
	}

	public static string UTF8ByteArrayToString(byte[] _characters)
	{
		UTF8Encoding utf8Encoding = new UTF8Encoding();
		return utf8Encoding.GetString(_characters);
	}
	public static string SerializeObject(object _object, System.Type _anyType)
	{
		string result = null;
		MemoryStream memoryStream = new MemoryStream();
		XmlSerializer xmlSerializer = new XmlSerializer(_anyType);
		// The UTF-8 bytes collect in memory and are then decoded back into a string.
		XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, System.Text.Encoding.UTF8);
		xmlSerializer.Serialize(xmlTextWriter, _object);
		memoryStream = (MemoryStream)xmlTextWriter.BaseStream;
		result = UTF8ByteArrayToString(memoryStream.ToArray());
		return result;
	}
	public static void SaveXML(string _fileName, object _obejct, System.Type _anyType)
	{
		StreamWriter streamWriter;
		FileInfo fileInfo = new FileInfo(_fileName);
		if (!fileInfo.Exists)
		{
			streamWriter = fileInfo.CreateText();
		}
		else
		{
			// An existing file is deleted and created again, so it holds only the new XML text.
			File.Delete(_fileName);
			streamWriter = fileInfo.CreateText();
		}
		streamWriter.Write(SerializeObject(_obejct, _anyType));
		streamWriter.Close();
	}
}
