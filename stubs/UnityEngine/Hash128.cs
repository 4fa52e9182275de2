// Part of the stand-in for Unity's engine API (UnityEngine.Hash128): plain, no bundles are read, so
// the only hash there is is the zero hash, written as Unity writes a hash: 32 hex digits.
namespace UnityEngine
{
	public struct Hash128
	{
		public override string ToString() { return new string('0', 32); }
	}
}
