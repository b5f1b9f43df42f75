/// <summary>
/// Exposes the app's bundle version as reported by NativeInterface.
/// </summary>
public static class BMPlatform
{
	public static string bundleVersion
	{
		get { return NativeInterface.GetBundleVersion(); }
	}
}
