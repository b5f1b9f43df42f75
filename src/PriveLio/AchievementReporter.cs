using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace PriveLio
{
	public static class AchievementReporter
	{
		/// <summary>Loads the signed-in player's achievements from the platform, then calls back.</summary>
		public static void SyncAchievements(Action callback)
		{
			Social.LoadAchievements(delegate(IAchievement[] achievements)
			{
				Debug.Log("Achievements loaded : " + achievements.Length);
				if (callback != null)
					callback();
			});
		}

		/// <summary>Resends every progress kept while signed out.</summary>
		public static void ReportAll()
		{
			SocialInfoReporter.SyncAchievements();
		}
	}
}
