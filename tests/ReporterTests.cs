/*
 * Checks SocialInfoReporter against PlayerPrefs. An unsent score or progress is kept under a
 * sync_lb_ or sync_ac_ key, dropped when a report succeeds and written back when it fails, and the
 * sync calls resend only ids the context lists. It also checks which Social.Active each platform
 * setting of SocialPlatformContext installs, and the context's lookups by id, index and Google
 * Play Games key.
 */
using GooglePlayGames;
using PriveLio;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.Amazon;
using Xunit;

/// <summary>Offline-safe reporting and the social platform settings, called as the game's scenes call them.</summary>
public class ReporterTests : GameTest
{
	[Fact]
	public void ScoreKeptExactlyWhileSignedOutFailsOnALaterFrame()
	{
		SocialInfoReporter.ReportScore(16777217, "best_score", Result);
		// While signed out, the callback is not called at once; the false answer arrives only
		// after Engine.Frame.
		Assert.Null(result);
		Engine.Frame();
		Assert.False(result);
		Assert.Equal("16777217", PlayerPrefs.GetString("sync_lb_best_score"));
	}

	[Fact]
	public void SignedInReportDropsKeptCopyAndFailureWritesItBack()
	{
		SignIn();
		PlayerPrefs.SetString("sync_lb_best_score", "5");
		SocialInfoReporter.ReportScore(16777217, "best_score", Result);
		Assert.True(result);
		Assert.False(PlayerPrefs.HasKey("sync_lb_best_score"));
		Social.ShowLeaderboardUI();
		Assert.Contains("Local leaderboards: [best_score, 16777217]", output.ToString());

		// The platform reports itself signed in but fails every report, so the value is kept
		// again.
		Social.Active = new FailingPlatform { authenticated = true };
		SocialInfoReporter.ReportScore(7, "best_score", Result);
		Assert.False(result);
		Assert.Equal("7", PlayerPrefs.GetString("sync_lb_best_score"));
		SocialInfoReporter.ReportProgress(30, "first_clear", Result);
		// Progress is kept as a float, not as a string like scores.
		Assert.Equal(30, PlayerPrefs.GetFloat("sync_ac_first_clear"));
	}

	[Fact]
	public void EmptyIdFailsTheAssertion()
	{
		// No callback is passed here; an empty key or a null id logs an error.
		SocialInfoReporter.ReportScore(1, "");
		SocialInfoReporter.ReportProgress(1, null);
		Assert.Contains("Error: SocialInfoReporter.ReportScore key not set", output.ToString());
		Assert.Contains("Error: SocialInfoReporter.ReportProgress id not set", output.ToString());
	}

	[Fact]
	public void SyncLeaderBoardResendsListedBoardsOnly()
	{
		PlayerPrefs.SetString("sync_lb_best_score", "16777217");
		// "other" is not one of the context's two boards, so its kept value survives the sync.
		PlayerPrefs.SetString("sync_lb_other", "3");
		SignIn();
		SocialInfoReporter.SyncLeaderBoard();
		Social.ShowLeaderboardUI();
		Assert.Contains("Local leaderboards: [best_score, 16777217]\n", output.ToString());
		Assert.False(PlayerPrefs.HasKey("sync_lb_best_score"));
		Assert.True(PlayerPrefs.HasKey("sync_lb_other"));
	}

	[Fact]
	public void ProgressKeptWhileSignedOutThenSynced()
	{
		SocialInfoReporter.ReportProgress(50, "first_clear", Result);
		Engine.Frame();
		Assert.False(result);
		PlayerPrefs.SetFloat("sync_ac_other", 10);
		SignIn();
		SocialInfoReporter.SyncAchievements();
		Social.ShowAchievementsUI();
		Assert.Contains("Local achievements: [first_clear, 50]\n", output.ToString());
		Assert.False(PlayerPrefs.HasKey("sync_ac_first_clear"));
		Assert.True(PlayerPrefs.HasKey("sync_ac_other"));
	}

	[Fact]
	public void AwakeRegistersContextAndActivateSetsPlatform()
	{
		// Building the layout has already registered the context.
		Assert.Same(context, Context.SocialPlatformBase);
		context.Activate();
		context.platform = SocialPlatformContext.PlatformID.Facebook;
		context.Activate();
		context.platform = SocialPlatformContext.PlatformID.AppleGameCenter;
		context.Activate();
		// PlayerPrefs, Facebook and AppleGameCenter all leave the Local platform active, and Game
		// Center logs its banner setting.
		Assert.IsType<Local>(Social.Active);
		Assert.Contains("GameCenter: default achievement completion banner True", output.ToString());

		context.platform = SocialPlatformContext.PlatformID.GooglePlayGames;
		context.Activate();
		Assert.IsType<PlayGamesPlatform>(Social.Active);
		context.platform = SocialPlatformContext.PlatformID.AmazonGameCircle;
		context.Activate();
		Assert.IsType<GameCircleSocialPlatform>(Social.Active);
	}

	[Fact]
	public void LookUpsByIdIndexAndGoogleKey()
	{
		Assert.Equal("total_jewels", context.GetBoardByID("total_jewels").id);
		Assert.Null(context.GetBoardByID("none"));
		context = Program.Layout(SocialPlatformContext.PlatformID.PlayerPrefs);
		Assert.Equal(1, context.GetBoardIndexByID("total_jewels"));
		Assert.Equal(-1, context.GetBoardIndexByID("none"));
		context = Program.Layout(SocialPlatformContext.PlatformID.PlayerPrefs);
		Assert.Equal("best_score", context.GetBoardByIndex(0).id);
		// Two boards exist, so index 2 and index -1 are both out of range and give null.
		Assert.Null(context.GetBoardByIndex(2));
		Assert.Null(context.GetBoardByIndex(-1));
		Assert.Equal(2, context.GetLeaderboards().Count);

		Assert.Equal(2, context.GetAchievementDescription().Count);
		Assert.Equal("all_jewels", context.GetAchievementDescription("all_jewels").id);
		Assert.Null(context.GetAchievementDescription("none"));
		// The Google key is the id with the CgkI_ prefix, and ToGooglePlayGamesID maps it back;
		// unknown ids give null.
		Assert.Equal("CgkI_total_jewels", context.ToGooglePlayGamesKey("total_jewels"));
		Assert.Equal("first_clear", context.ToGooglePlayGamesID("CgkI_first_clear"));
		Assert.Null(context.ToGooglePlayGamesKey("none"));
		Assert.Null(context.ToGooglePlayGamesID("none"));
	}
}
