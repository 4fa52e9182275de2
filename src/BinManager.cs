/*
 * Loads objects from binary bundle assets with BinaryFormatter and writes such files for tests.
 */
using UnityEngine;
using System.IO;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

public static class BinManager
{
	/// <summary>
	/// Returns null and logs when the asset is missing. Otherwise it deserializes the whole asset
	/// byte array and logs how long that took.
	/// </summary>
	public static object LoadBIN(string _fileName, System.Type _anyType, bool _editorTest = false)
	{
		TextAsset asset = ResourceManager.Load(BundleType.BIN, _fileName) as TextAsset;
		if ( asset == null )
		{
			GameUtil.Log("null bin : " + _fileName);
			return null;
		}
		
		DateTickCheck tickCheck		=	new DateTickCheck("OpenBinaryRead " + _fileName + " : ");
		
		MemoryStream stream	=	new MemoryStream(asset.bytes);
		BinaryFormatter	bFormatter	=	new BinaryFormatter();
		object retObject	=	bFormatter.Deserialize(stream);
		stream.Close();
		
		tickCheck.WriteLog(TickCheckLog.TCL_NORMAL);
		
		return retObject;
	}
	
	public static void ConvertBIN( string _fileName, object _object )
	{
		// 테스트용 바이너리 변환기
		System.Runtime.Serialization.IFormatter formatter	=	new BinaryFormatter();
		// Relative project path, so the file is written only where an Assets/BundleResources/BIN
		// folder exists under the working directory; an existing file is overwritten.
		Stream stream										=	new FileStream("Assets/BundleResources/BIN/" + _fileName + ".bytes", FileMode.Create, FileAccess.Write, FileShare.None);
		
		formatter.Serialize(stream, _object);
		stream.Close();
		
		Debug.Log("Complete Convert BIN : " + _fileName + ".bytes");
	}
}
