/// <summary>
/// Internal request error codes, each explicitly numbered from -1 down to -14, so no two members
/// share a value and none equals zero.
/// </summary>
internal enum RequestPublicError
{
	RPE_SESSION_DST = -1,
	RPE_DB_CLOSE = -2,
	RPE_QUERY_ERROR = -3,
	RPE_VERSION_FAILED = -4,
	RPE_WAIT_TIMEOUT = -5,
	RPE_REQUEST_FAILED = -6,
	RPE_NETWORK_UNREACHABLE = -7,
	RPE_NETWORK_ECONNREFUSED = -8,
	RPE_NOT_PINGCHECK_SESSION_DST = -9,
	RPE_ALREADY_LOGIN = -10,
	RPE_WWW_ERROR = -11,
	RPE_WAIT_TIMEOUT_NOT_RECONNECT = -12,
	RPE_WAIT_PROCESS_REDIRECT = -13,
	RPE_REQUEST_CATCH_EXCEPTION = -14
}
