/*
 * Drives the intro menu as a player would: it enters through Scene.ChangeTo and Program.Play, then
 * presses or clicks buttons. It checks the loaded level, which name labels are active, the Root
 * data chosen from the saved resume JSON and the printed log. Labels joins the active label names
 * in the fixed order of the labels array, so an empty string means none is shown.
 */
using System.Text.RegularExpressions;
using Data;
using UnityEngine;
using Xunit;

/// <summary>The intro menu, entered through Scene.ChangeTo and tapped as a player does.</summary>
public class IntroTests : GameTest
{
	static readonly string[] labels = { "Store", "Option", "Achievement", "JewelCollection", "Leaderboard" };

	string Labels()
	{
		string shown = "";
		foreach (string label in labels)
		{
			if (GameObject.Find("Form_" + label + "_Name").activeSelf)
				shown += label;
		}
		return shown;
	}

	[Fact]
	public void EnteringShowsUpdatePopupOncePerVersionToReturningUser()
	{
		// A returning user; the next test checks that a new user never gets the popup.
		PlayerPrefs.SetString("options", "{\"isNewUser\":false}");
		Scene.ChangeTo("OptionScene");
		Enter();
		Assert.Empty(Scene.history);
		Assert.Equal("", Labels());
		Assert.Equal("UpdatePopup", Application.loadedLevelName);
		// The flag key is the bundle version followed by "update". Raising the version below to
		// 1.1 looks up an unset key and shows the popup again, and the version is put back to 1.0
		// for later tests.
		Assert.Equal(1, PlayerPrefs.GetInt("1.0update"));

		Enter();
		Assert.Equal("IntroScene", Application.loadedLevelName);
		NativeInterface.bundleVersion = "1.1";
		Enter();
		NativeInterface.bundleVersion = "1.0";
		Assert.Equal("UpdatePopup", Application.loadedLevelName);
	}

	[Fact]
	public void NewUserNeverSeesUpdatePopup()
	{
		Enter();
		Assert.Equal("IntroScene", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("1.0update"));
	}

	[Fact]
	public void JewelCollectionSpriteFollowsTheme()
	{
		PlayerPrefs.SetString("theme", "{\"themeName\":\"ruby\"}");
		Enter();
		Assert.Equal("btn_ruby", GameObject.Find("btn_JewelCollection").GetComponent<tk2dSprite>().spriteName);
	}

	[Fact]
	public void PressShowsLabelUntilReleaseOrAnotherObject()
	{
		Enter();
		foreach (string label in labels)
		{
			Program.Press("btn_" + label);
			Assert.Equal(label, Labels());
			Input.Release();
			Program.Play();
			Assert.Equal("", Labels());
		}
		Program.Press("btn_Store");
		// A press at another point, processed by Play, leaves the Store label shown; pressing
		// another button is what clears it.
		Input.Press(new Vector3(0, 0, 0));
		Program.Play();
		Assert.Equal("Store", Labels());
		Program.Press("btn_MyInfo");
		Assert.Equal("", Labels());

		// With the IntroScene object inactive, presses show no label.
		GameObject.Find("IntroScene").SetActive(false);
		Program.Press("btn_Option");
		Assert.Equal("", Labels());
	}

	[Fact]
	public void PlayResumesSavedPackageAndLevel()
	{
		// The arrays are indexed by mode. The asserted level fits package number times 100 plus
		// saved level plus 1: mode 1 gives package 2 and level 2, so 2×100+2+1=203.
		PlayerPrefs.SetString("resume", "{\"mode\":1,\"resumepackageset\":[0,1],\"resumepackage\":[-1,2],\"resumelevel\":[0,2]}");
		Enter();
		Program.Click("btn_Play");
		Root data = DataContainer<Root>.Data;
		Assert.Equal("PuzzlePlayScene", Application.loadedLevelName);
		Assert.True(data.isResume);
		Assert.Equal(1, data.mode);
		Assert.Same(data.packagesets[1], data.currentPackageset);
		Assert.Equal(2, data.currentPackage.num);
		Assert.Equal(203, data.currentLevel);
	}

	[Fact]
	public void PlayStaysWithoutSavedGameAndFallsBackToFirstPackage()
	{
		Enter();
		Program.Click("btn_Play");
		Assert.Equal("IntroScene", Application.loadedLevelName);

		// Mode 0 saves package 9, which the test expects to fall back to the set's first package,
		// number 7; with saved level 1 that gives 7×100+1+1=702.
		PlayerPrefs.SetString("resume", "{\"mode\":0,\"resumepackageset\":[1,0],\"resumepackage\":[9,-1],\"resumelevel\":[1,0]}");
		Program.Click("btn_Play");
		Assert.Equal(7, DataContainer<Root>.Data.currentPackage.num);
		Assert.Equal(702, DataContainer<Root>.Data.currentLevel);
	}

	[Fact]
	public void ModesStartNewGameOrResumeTheirOwn()
	{
		PlayerPrefs.SetString("resume", "{\"mode\":1,\"resumepackageset\":[0,1],\"resumepackage\":[-1,5],\"resumelevel\":[0,0]}");
		Enter();
		Root data = DataContainer<Root>.Data;
		// Relax mode starts a new game in mode 0, while Challenge resumes the saved mode 1 entry:
		// package 5 and level 0 give 501.
		Program.Click("btn_PlayRelaxMode");
		Assert.Equal("PackageScene", Application.loadedLevelName);
		Assert.False(data.isResume);
		Assert.Equal(0, data.mode);
		Assert.Same(data.packagesets[0], data.currentPackageset);

		Program.Click("btn_PlayChallenge");
		Assert.Equal("PuzzlePlayScene", Application.loadedLevelName);
		Assert.True(data.isResume);
		Assert.Equal(1, data.mode);
		Assert.Equal(501, data.currentLevel);
	}

	[Fact]
	public void MenuButtonsOpenTheirScenesWithClickSound()
	{
		Enter();
		Program.Click("btn_Store");
		Assert.Equal("StorePopup", Application.loadedLevelName);
		Program.Click("btn_Option");
		Assert.Equal("OptionScene", Application.loadedLevelName);
		Program.Click("btn_MyInfo");
		Assert.Equal("MyInfoScene", Application.loadedLevelName);
		Program.Click("btn_JewelCollection");
		Assert.Equal("JewelCollectionScene", Application.loadedLevelName);
		Assert.Equal(4, Regex.Matches(output.ToString(), "Sound: switch1").Count);

		new GameObject("btn_Unknown").AddComponent<tk2dUIItem>().sendMessageTarget = GameObject.Find("IntroScene");
		Program.Click("btn_Unknown");
		Assert.Contains("Error: non button inputed : btn_Unknown", output.ToString());
	}

	[Fact]
	public void LeaderboardSignsInResendsKeptValuesThenShowsUI()
	{
		// 16777217 is 2^24+1, the smallest positive integer a float cannot hold, so the test shows
		// the kept score is resent unchanged.
		PlayerPrefs.SetString("sync_lb_best_score", "16777217");
		PlayerPrefs.SetString("sync_ac_first_clear", "50");
		Enter();
		Program.Click("btn_Leaderboard");
		Assert.Matches("Blocked : Loading(.|\n)*Unblocked(.|\n)*Local leaderboards: \\[best_score, 16777217\\]", output.ToString());
		Assert.False(PlayerPrefs.HasKey("sync_lb_best_score"));
		Assert.False(PlayerPrefs.HasKey("sync_ac_first_clear"));
	}

	[Fact]
	public void AchievementsShowAtOnceWhenSignedInAndUnblockWhenSignInFails()
	{
		SignIn();
		Enter();
		Program.Click("btn_Achievement");
		Assert.Matches("Blocked : Loading(.|\n)*Local achievements: (.|\n)*Unblocked", output.ToString());

		Social.Active = new FailingPlatform();
		Program.Click("btn_Achievement");
		Assert.EndsWith("Unblocked\nWarning: SocialInit Fail\n", output.ToString());
	}
}
