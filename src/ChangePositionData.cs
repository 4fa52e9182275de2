/*
 * Pairs a guild member with the position that member is to be given, as one value object.
 */
using UnityEngine;

public class ChangePositionData
{
     public GuildMemberBasic _basic;
     public GuildMemberPosition _changePosition;

     public ChangePositionData(GuildMemberBasic _targetMember, GuildMemberPosition _targetPosition)
     {
          _basic = _targetMember;
          _changePosition = _targetPosition;
     }
}
