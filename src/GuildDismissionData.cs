/*
 * Carries the old master, new master and a GameObject together as one message argument.
 */
using UnityEngine;

public class GuildDismissionData
{
	public GuildMemberBasic _oldMaster;
	public GuildMemberBasic _newMaster;
	public GameObject _object;
	
	public GuildDismissionData(GuildMemberBasic _old, GuildMemberBasic _new, GameObject _obj)
	{
		_oldMaster = _old;
		_newMaster = _new;
		_object = _obj;
	}
}
