// Stands in for the AppsFlyer analytics plug-in: a plain stand-in that sends nothing anywhere.
using System.Collections.Generic;

public static class AppsFlyer
{
	public static void setAppsFlyerKey(string _key)
	{
	}

	public static void setIsDebug(bool _isDebug)
	{
	}

	public static void setAppID(string _appId)
	{
	}

	public static void init(string _devKey)
	{
	}

	public static void setCustomerUserID(string _userId)
	{
	}

	public static void trackRichEvent(string _eventName, Dictionary<string, string> _eventValues)
	{
	}
}
