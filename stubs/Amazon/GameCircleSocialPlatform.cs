// Stand-in for the Amazon GameCircle plug-in: the local platform under its name.
namespace UnityEngine.SocialPlatforms.Amazon
{
	public class GameCircleSocialPlatform : Local
	{
	}
}
