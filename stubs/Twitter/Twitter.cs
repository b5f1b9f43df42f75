// Stand-in for the Twitter plug-in (a sign-in service): login fails without a consumer key and secret,
// an empty status fails as Twitter refuses one, and each post is printed.
using System;

public static class Twitter
{
	public static event Action<string> loginFailedEvent;
	public static event Action<string> postFailedEvent;
	public static event Action postSucceededEvent;
	static string key, secret;
	static bool loggedIn;

	internal static void Reset()
	{
		key = null;
		secret = null;
		loggedIn = false;
		loginFailedEvent = null;
		postFailedEvent = null;
		postSucceededEvent = null;
	}

	public static void Init(string consumerKey, string consumerSecret)
	{
		key = consumerKey;
		secret = consumerSecret;
	}

	public static bool IsLoggedIn()
	{
		return loggedIn;
	}

	public static void ShowLoginDialog()
	{
		if (string.IsNullOrEmpty(key) || string.IsNullOrEmpty(secret))
		{
			if (loginFailedEvent != null)
				loginFailedEvent("no consumer key and secret");
			return;
		}
		loggedIn = true;
	}

	public static void PostStatusUpdate(string status)
	{
		if (! loggedIn || string.IsNullOrEmpty(status))
		{
			if (postFailedEvent != null)
				postFailedEvent(loggedIn ? "empty status" : "not logged in");
			return;
		}
		Console.WriteLine("Twitter: posted " + status);
		if (postSucceededEvent != null)
			postSucceededEvent();
	}
}
