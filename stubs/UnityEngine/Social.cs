// Stand-in for Unity's Social API. By default Social.Active is a local platform, as in Unity's editor:
// Authenticate signs the local user in; reports are kept in memory and succeed once signed in.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		public static ISocialPlatform Active = new Local();

		public static ILocalUser localUser
		{
			get { return Active.localUser; }
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Active.ReportScore(score, board, callback);
		}

		public static void ReportProgress(string id, double progress, Action<bool> callback)
		{
			Active.ReportProgress(id, progress, callback);
		}

		public static void LoadAchievements(Action<IAchievement[]> callback)
		{
			Active.LoadAchievements(callback);
		}

		public static void ShowAchievementsUI()
		{
			Active.ShowAchievementsUI();
		}

		public static void ShowLeaderboardUI()
		{
			Active.ShowLeaderboardUI();
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ReportProgress(string id, double progress, Action<bool> callback);
		void LoadAchievements(Action<IAchievement[]> callback);
		void ShowAchievementsUI();
		void ShowLeaderboardUI();
	}

	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface IAchievement
	{
		string id { get; }
		double percentCompleted { get; }
	}

	public class Local : ISocialPlatform, ILocalUser
	{
		class Achievement : IAchievement
		{
			public string id { get; set; }
			public double percentCompleted { get; set; }
		}

		bool signedIn;
		Dictionary<string, long> scores = new Dictionary<string, long>();
		Dictionary<string, double> progress = new Dictionary<string, double>();

		public ILocalUser localUser
		{
			get { return this; }
		}

		public bool authenticated
		{
			get { return signedIn; }
		}

		public void Authenticate(Action<bool> callback)
		{
			signedIn = true;
			Console.WriteLine(GetType().Name + ": local user signed in");
			callback(true);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (signedIn)
				scores[board] = score;
			callback(signedIn);
		}

		public void ReportProgress(string id, double value, Action<bool> callback)
		{
			if (signedIn)
				progress[id] = value;
			callback(signedIn);
		}

		public void LoadAchievements(Action<IAchievement[]> callback)
		{
			List<IAchievement> list = new List<IAchievement>();
			foreach (KeyValuePair<string, double> p in progress)
				list.Add(new Achievement { id = p.Key, percentCompleted = p.Value });
			callback(list.ToArray());
		}

		public void ShowAchievementsUI()
		{
			Console.WriteLine(GetType().Name + " achievements: " + string.Join(", ", progress));
		}

		public void ShowLeaderboardUI()
		{
			Console.WriteLine(GetType().Name + " leaderboards: " + string.Join(", ", scores));
		}
	}
}

namespace UnityEngine.SocialPlatforms.Impl
{
	public class AchievementDescription
	{
		public string id;

		/// <summary>
		/// Only id is kept; title, image, both descriptions, hidden and points are dropped, while
		/// Unity's class keeps each as a property.
		/// </summary>
		public AchievementDescription(string id, string title, Texture2D image, string achievedDescription, string unachievedDescription, bool hidden, int points)
		{
			this.id = id;
		}
	}

	public class Leaderboard
	{
		public string id;
		public string title;

		public void SetTitle(string title)
		{
			this.title = title;
		}
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	public class GameCenterPlatform
	{
		/// <summary>
		/// Only prints the value; on iOS Unity uses it to turn Game Center's own completion banner
		/// on or off.
		/// </summary>
		public static void ShowDefaultAchievementCompletionBanner(bool value)
		{
			Console.WriteLine("GameCenter: default achievement completion banner " + value);
		}
	}
}
