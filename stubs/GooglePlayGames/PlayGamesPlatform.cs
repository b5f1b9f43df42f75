// Stand-in for the Google Play Games plug-in: the local platform under its name.
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : Local
	{
		public static void Activate()
		{
			Social.Active = new PlayGamesPlatform();
		}
	}
}
