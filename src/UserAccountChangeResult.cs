/*
 * Account change outcome: zero is OK, followed by an invalid-key code and a same-account code.
 */
using UnityEngine;

public enum UserAccountChangeResult
{
	UACR_OK,
	UACR_INVAILD_KEY,
	UACR_SAME_ACCOUNT
}
