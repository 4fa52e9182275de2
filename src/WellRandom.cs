/*
 * A pseudo-random integer source built on 16 long state words; the same seed always gives the same
 * sequence.
 */
using UnityEngine;
public class WellRandom
{
	public WellRandom()
	{
	}
	public WellRandom(long _seed)
	{
		SetSeed(_seed);
	}
	public void SetSeed(long _seed)
	{
		// Seeding also resets _index, so seeding again restarts the sequence exactly.
		_index = 0;
		for (int i = 0; i < _state.Length; i++)
		{
			_state[i] = _seed + i * 90;
		}
	}
	public int GetRandom(int _min, int _max)
	{
		// The result lies in [_min, _max): with 3 and 7 it is 3 plus |r % 4|, so 3 to 6. When _max
		// <= _min the modulus is 1 and _min is returned.
		return _min + Mathf.Abs((int)(WellRng512() % Mathf.Max(1, _max - _min)));
	}
	private long WellRng512()
	{
		long num = _state[_index];
		long num2 = _state[(_index + 13) & 0xF];
		long num3 = _state[(_index + 9) & 0xF];
		long num5 = num ^ num2 ^ (num << 16) ^ (num2 << 15);
		num3 ^= (num3 >> 11);
		num = (_state[_index] = num5 ^ num3);
		long num4 = num ^ ((num << 5) & 0xDA442D20L);
		// Masking with 0xF keeps every index within the 16 words; adding 15 moves the index back
		// by one.
		_index = (_index + 15) & 0xF;
		num = _state[_index];
		_state[_index] = num ^ num5 ^ num4 ^ (num << 2) ^ (num5 << 18) ^ (num3 << 28);
		return _state[_index];
	}

	private int _index;

	private long[] _state = new long[16];
}
