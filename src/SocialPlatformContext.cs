/*
 * Holds inspector-set social configuration: the target platform, Twitter consumer credentials, and
 * the achievement and leaderboard definitions. Awake publishes the instance through
 * PriveLio.Context.SocialPlatformBase, where other code reads these values. Activate installs the
 * chosen platform's social back end. The getters build Unity AchievementDescription and
 * Leaderboard objects from the serialized definitions on first use and cache them. The lookup
 * methods translate between game IDs and Google Play Games keys.
 */
using UnityEngine;
using System.Collections.Generic;

using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.Impl;

using UnityEngine.SocialPlatforms.Amazon;
using UnityEngine.SocialPlatforms.GameCenter;


using GooglePlayGames;



/// <summary>
/// Boaster로 API를 사용하기 위해 필요한 정보들을 셋팅해 놓는 용도
/// </summary>
public class SocialPlatformContext : MonoBehaviour
{
	[System.Serializable]
	public class SeAchievementDescription
	{
		public string id;
		public LocaleString title;
		public LocaleString unAchievedDesc;
		public LocaleString achievedDesc;
		public bool hidden;
		public int points;
		public Texture2D icon;
		
		/// <summary>
		/// Google Play Games key for this achievement; ToGooglePlayGamesKey and ToGooglePlayGamesID
		/// translate through it.
		/// </summary>
		public string googleKey;

		public AchievementDescription Create()
		{
			return new AchievementDescription(id, title, icon, achievedDesc, unAchievedDesc, hidden, points);
		}
	}
	
	[System.Serializable]
	public class SeLeaderboard
	{
		public string id;
		public Texture2D icon;
		public LocaleString title;
		public LocaleString scoreSuffix_single;
		public LocaleString scoreSuffix_plural;
		
		public string googleKey;
	
		//looks like custom leaderboard doesn't use score-suffix, as it doesn't create much sense.
		//we'll still make "id" array, so that in-game UI could be distinctive for each board & add localizable title.
		public Leaderboard Create()
		{
			// Only id and title are copied; icon and googleKey stay on this definition.
			var lb = new Leaderboard();
			lb.id    = this.id;
			lb.SetTitle(title);
			return lb;
		}
	}

	public PlatformID platform = PlatformID.PlayerPrefs;

	public string twitterConsumerKey;
	public string twitterConsumerSecret;

	public SeAchievementDescription[] achievements;
	public SeLeaderboard[] leaderboards;

	List<Leaderboard> _leaderboards;
	List<AchievementDescription> _achievements;
	
	void Awake()
	{
		// If several instances exist, the last Awake to run is the one published.
		PriveLio.Context.SocialPlatformBase = this;
	}

	public void Activate()
	{
		// PlayerPrefs and Facebook have no case, so for them Social keeps whatever platform it
		// already had.
		switch(platform)
		{
		case PlatformID.AppleGameCenter:
		{
			GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
		
		}
			break;
		case PlatformID.GooglePlayGames:
		{
			PlayGamesPlatform.Activate();
		}
			break;
		case PlatformID.AmazonGameCircle:
		{
			Social.Active = Singleton<GameCircleSocialPlatform>.Instance;
		}
			break;
		}
	}
	


	public List<AchievementDescription> GetAchievementDescription()
	{
		// Built once from achievements; later changes to the array are not reflected in the cached
		// list.
		if(_achievements==null)
		{
			_achievements = new List<AchievementDescription>();
			for(int i=0;i<achievements.Length;++i)
			{
				_achievements.Add(achievements[i].Create());
			}
		}
		
		return _achievements;
	}
	
	public AchievementDescription GetAchievementDescription(string id)
	{
		// Called only to fill the cache. The method returns null when no id matches.
		GetAchievementDescription();
		
		foreach(var a in _achievements)
		{
			if(a.id == id)
				return a;
		}
		
		return null;
	}

	
	public List<Leaderboard> GetLeaderboards()
	{
		if(_leaderboards==null)
		{
			_leaderboards = new List<Leaderboard>();
			for(int i=0;i<leaderboards.Length;++i)
			{
				_leaderboards.Add(leaderboards[i].Create());
			}
		}
		
		return _leaderboards;
	}
	
	public Leaderboard GetBoardByID(string lbid)
	{
		GetLeaderboards();

		for(int i=0;i<_leaderboards.Count;++i)
		{
			if(_leaderboards[i].id == lbid)
				return _leaderboards[i];
		}

		return null;
	}
	
	public int GetBoardIndexByID(string lbid)
	{
		GetLeaderboards();

		for(int i=0;i<_leaderboards.Count;++i)
		{
			if(_leaderboards[i].id == lbid)
				return i;
		}

		// -1 means no board has this id.
		return -1;
	}
	
	public Leaderboard GetBoardByIndex(int index)
	{
		GetLeaderboards();

		// An out-of-range index gives null rather than an exception.
		if(index < 0 || index >= _leaderboards.Count)
			return null;

		return _leaderboards[index];
	}



	public string ToGooglePlayGamesKey(string ID)
	{
		// Achievements are searched before leaderboards, so an id used in both returns the
		// achievement's key. Returns null when neither matches.
		for(int i=0;i<achievements.Length;++i)
		{
			if(achievements[i].id == ID)
			{
				return achievements[i].googleKey;
			}
		}

		for(int i=0;i<leaderboards.Length;++i)
		{
			if(leaderboards[i].id == ID)
			{
				return leaderboards[i].googleKey;
			}
		}


		return null;
	}

	/// <summary>
	/// Reverse of ToGooglePlayGamesKey, with the same search order and the same null result.
	/// </summary>
	public string ToGooglePlayGamesID(string key)
	{
		for(int i=0;i<achievements.Length;++i)
		{
			if(achievements[i].googleKey == key)
			{
				return achievements[i].id;
			}
		}
		
		for(int i=0;i<leaderboards.Length;++i)
		{
			if(leaderboards[i].googleKey == key)
			{
				return leaderboards[i].id;
			}
		}
		
		
		return null;
	}

	public enum PlatformID
	{
		PlayerPrefs,
		AppleGameCenter,
		Facebook,
		AmazonGameCircle,
		GooglePlayGames
		
	}

}
