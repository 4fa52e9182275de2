/*
 * Holds an int only as value XOR one of ten random masks, moving to the next mask on every write.
 */
using System;
using UnityEngine;


public class ObscuredInt
{
	private int _seed = 0;
	private int _seedID = 0;

	private int[] _randomSeed = new int[10];

	public ObscuredInt(int value)
	{
		for( int i = 0; i < _randomSeed.Length; ++i )
			_randomSeed[i] = UnityEngine.Random.Range( int.MinValue, int.MaxValue );

		this.value = value;
	}

	public int value {
		get {
			return _randomSeed[_seedID] ^ _seed;
		}
		set {
			if( ++_seedID >= _randomSeed.Length )
				_seedID = 0;

			// The mask index wraps from 9 to 0. The constructor's first write uses mask 1.
			// Example: with value 5 and mask 12, the stored seed is 9, and the getter computes 9 ^
			// 12 = 5.
			_seed = value ^ _randomSeed[_seedID];
		}
	}
}
