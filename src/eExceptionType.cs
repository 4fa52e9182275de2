/*
 * Bit flags for log and exception kinds that can be combined with bitwise OR; None is zero.
 */
using System;

[Flags]
public enum eExceptionType
{
	None = 0,
	Log = 1,
	Warning = 2,
	Assert = 4,
	Error = 8,
	Exception = 0x10
}
