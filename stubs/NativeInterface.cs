// Stand-in for the phone's native side: the installed apps' URL schemes and this app's bundle
// identifier and version are stand-in settings.
using System.Collections.Generic;

public static class NativeInterface
{
	public static List<string> installedSchemes = new List<string>();
	public static string bundleIdentifier = "com.example.puzzle";
	public static string bundleVersion = "1.0";

	public static bool CanOpenURL(string url)
	{
		return installedSchemes.Contains(url.Split(':')[0]);
	}

	public static string GetBundleIdentifier()
	{
		return bundleIdentifier;
	}

	public static string GetBundleVersion()
	{
		return bundleVersion;
	}
}
