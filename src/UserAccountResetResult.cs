/*
 * Account reset result with a single failure code, one, for a mismatch.
 */
using UnityEngine;

public enum UserAccountResetResult
{
	UARR_NOT_MATCH = 1
}
