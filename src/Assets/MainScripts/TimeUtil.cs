/*
 * Converts between DateTime values and whole seconds since the Unix epoch; the cast truncates any
 * fractional second.
 */
using System;
using UnityEngine;

public static class TimeUtil {
	private static DateTime UnixEpoch = new DateTime (1970, 1, 1, 0, 0, 0, 0);

	public static long GetUnixTime (DateTime dateTime)
	{
		return (long)(dateTime - UnixEpoch).TotalSeconds;
	}

	public static DateTime GetDateTime (long unixTime)
	{
		return UnixEpoch.AddSeconds (unixTime);
	}
}
