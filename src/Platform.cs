/*
 * Holds app settings; the last instance to wake becomes Info, and SafeCallback skips null
 * callbacks.
 */
using System;
using UnityEngine;

public class Platform : MonoBehaviour
{
	public static Platform Info;

	public string appName;
	public string storeKey;

	void Awake()
	{
		Info = this;
	}

	public static void SafeCallback(Action<bool> callback, bool value)
	{
		if (callback != null)
			callback(value);
	}
}
