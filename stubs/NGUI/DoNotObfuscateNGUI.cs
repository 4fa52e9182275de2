// Stands in for NGUI's DoNotObfuscateNGUI attribute (plain: a marker that keeps names through
// obfuscation; nothing reads it here).
using System;

[AttributeUsage(AttributeTargets.All)]
public class DoNotObfuscateNGUI : Attribute
{
}
