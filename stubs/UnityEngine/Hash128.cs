// Part of the stand-in for Unity's engine API (UnityEngine.Hash128): a bundle's version hash, written
// as Unity writes a hash: 32 hex digits (all zero for the default hash).
using System;

namespace UnityEngine
{
	public struct Hash128 : IEquatable<Hash128>
	{
		readonly string _hex;

		Hash128(string _hex)
		{
			this._hex = _hex;
		}

		/// <summary>The hash written as hex digits (as ToString gives it); other text gives the zero hash.</summary>
		public static Hash128 Parse(string _hashString)
		{
			string _value = (_hashString ?? string.Empty).Trim().ToLowerInvariant();
			foreach (char _char in _value)
			{
				if (Uri.IsHexDigit(_char) == false)
				{
					return new Hash128();
				}
			}
			return new Hash128(_value.Length == 0 ? null : _value.PadLeft(32, '0'));
		}

		public bool isValid { get { return _hex != null && _hex.Trim('0').Length > 0; } }

		public bool Equals(Hash128 _other) { return ToString() == _other.ToString(); }
		public override bool Equals(object _other) { return _other is Hash128 && Equals((Hash128)_other); }
		public override int GetHashCode() { return ToString().GetHashCode(); }
		public override string ToString() { return _hex ?? new string('0', 32); }
	}
}
