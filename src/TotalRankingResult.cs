/*
 * A total ranking result with a single code, one, for a user not in the arena.
 */
using UnityEngine;

public enum TotalRankingResult
{
	TRR_NOT_ARENA_USER = 1
}
