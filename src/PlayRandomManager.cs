/*
 * Holds one shared WellRandom generator for play. CreateRandom reseeds it and stores the seed so
 * GetRandomSeed can return it, and GetRandom draws from that same sequence.
 */
using UnityEngine;

public static class PlayRandomManager
{
	public static void CreateRandom(int _seed)
	{
		_randomSeed = _seed;
		_wellRandom.SetSeed( _randomSeed );
	}

	public static int GetRandomSeed()
	{
		return _randomSeed;
	}
	
	public static int GetRandom(int _min,int _max)
	{
		return _wellRandom.GetRandom( _min,_max );
	}

	private static int _randomSeed = 0;

	private static WellRandom _wellRandom = new WellRandom( );
}
