/*
 * Base for the xUnit test classes. Its constructor resets the engine, sends console output into a
 * StringWriter, nulls three non-public static fields of Boaster and builds the layout, so no test
 * inherits state from another. Helpers enter the intro, record a callback's answer and sign in.
 * Parallel runs are turned off because that shared state is static.
 */
using System;
using System.IO;
using System.Reflection;
using PriveLio.SocialAPI;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh engine with the example's intro layout; what the game
/// prints is kept in output.</summary>
public abstract class GameTest
{
	protected StringWriter output = new StringWriter();
	protected SocialPlatformContext context;
	/// <summary>
	/// Null until a callback answers, so a test can tell "not called yet" from false.
	/// </summary>
	protected bool? result;

	protected GameTest()
	{
		Engine.Reset();
		Console.SetOut(output);
		// These statics are reset by reflection because they outlive a single test.
		foreach (string field in new[] { "fbInit", "twInit", "permissions" })
			typeof(Boaster).GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		context = Program.Layout(SocialPlatformContext.PlatformID.PlayerPrefs);
	}

	protected void Enter()
	{
		Scene.ChangeTo("IntroScene");
		Program.Play();
	}

	protected void Result(bool success)
	{
		result = success;
	}

	protected void SignIn()
	{
		Social.localUser.Authenticate(delegate(bool success) { });
	}
}

/// <summary>A platform that refuses sign-in and every report.</summary>
class FailingPlatform : ISocialPlatform, ILocalUser
{
	public bool authenticated { get; set; }

	public ILocalUser localUser
	{
		get { return this; }
	}

	public void Authenticate(Action<bool> callback)
	{
		callback(false);
	}

	public void ReportScore(long score, string board, Action<bool> callback)
	{
		callback(false);
	}

	public void ReportProgress(string id, double progress, Action<bool> callback)
	{
		callback(false);
	}

	public void LoadAchievements(Action<IAchievement[]> callback)
	{
	}

	public void ShowAchievementsUI()
	{
	}

	public void ShowLeaderboardUI()
	{
	}
}
