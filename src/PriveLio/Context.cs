namespace PriveLio
{
	public static class Context
	{
		/// <summary>The SocialPlatformContext that registered itself in Awake.</summary>
		public static SocialPlatformContext SocialPlatformBase;
	}
}
