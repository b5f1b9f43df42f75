/*
 * Builds the intro scene's objects in code, calls Activate on the returned context, and enters
 * IntroScene through Scene.ChangeTo. It then reads standard input one line at a time, acts on a
 * button found by name, runs frames through Play until coroutines settle, and prints the active
 * objects. The platform is PlayerPrefs unless the first argument names another PlatformID. Prefs
 * reach disk only after input ends.
 */
using System;
using UnityEngine;

/// <summary>Does the engine's part: lays out the intro scene as its scene file would, starts the game,
/// and plays the player's taps from standard input.</summary>
public static class Program
{
	public static void Main(string[] args)
	{
		SocialPlatformContext.PlatformID platform = SocialPlatformContext.PlatformID.PlayerPrefs;
		if (args.Length > 0)
			platform = (SocialPlatformContext.PlatformID)Enum.Parse(typeof(SocialPlatformContext.PlatformID), args[0]);
		// Layout must come before ChangeTo: Scene finds the handler by the object named
		// IntroScene, and without that object OnEnterScene would never be called.
		Layout(platform).Activate();
		Scene.ChangeTo("IntroScene");
		Play();
		PrintScreen();

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ');
			// The last word is taken as the button name; on a one-word line such as release it is
			// that word itself, and the release branch does not use it.
			GameObject button = GameObject.Find(words[words.Length - 1]);
			// Release is tested before the button check, so it needs no name; it sets the up flag
			// that InputManager reads in the next frame Play runs.
			if (words[0] == "release")
			{
				Input.Release();
				Play();
			}
			else if (words.Length != 2 || button == null || button.GetComponent<tk2dUIItem>() == null)
				Console.WriteLine("Commands: click NAME, press NAME, release. A NAME is a button: btn_Play, btn_PlayChallenge, btn_PlayRelaxMode, btn_Store, btn_Option, btn_JewelCollection, btn_Achievement, btn_Leaderboard, btn_MyInfo.");
			else if (words[0] == "click")
				Click(words[1]);
			else if (words[0] == "press")
				Press(words[1]);
			// Printed after every line, unknown commands included.
			PrintScreen();
		}
		// Prefs are written to disk only here, once ReadLine returns null at the end of input.
		PlayerPrefs.Save();
	}

	/// <summary>The intro scene's objects; the platform is activated by the caller.</summary>
	public static SocialPlatformContext Layout(SocialPlatformContext.PlatformID platform)
	{
		// Platform's Awake runs inside AddComponent and sets Platform.Info, so this instance
		// becomes the shared one at once.
		Platform info = new GameObject("Platform").AddComponent<Platform>();
		info.appName = "Puzzle";
		info.storeKey = "123456789";

		// Any Awake or OnEnable on this component runs inside AddComponent, before the fields
		// below are set; the caller's Activate comes only after Layout returns.
		SocialPlatformContext context = new GameObject("SocialPlatformContext").AddComponent<SocialPlatformContext>();
		context.platform = platform;
		context.twitterConsumerKey = "consumer-key";
		context.twitterConsumerSecret = "consumer-secret";
		context.achievements = new SocialPlatformContext.SeAchievementDescription[] {
			new SocialPlatformContext.SeAchievementDescription { id = "first_clear", googleKey = "CgkI_first_clear" },
			new SocialPlatformContext.SeAchievementDescription { id = "all_jewels", googleKey = "CgkI_all_jewels" } };
		context.leaderboards = new SocialPlatformContext.SeLeaderboard[] {
			new SocialPlatformContext.SeLeaderboard { id = "best_score", googleKey = "CgkI_best_score" },
			new SocialPlatformContext.SeLeaderboard { id = "total_jewels", googleKey = "CgkI_total_jewels" } };

		// Its Update turns the host's Input presses into onMouseDown and onMouseUp events on each
		// frame.
		new GameObject("InputManager").AddComponent<InputManager>();
		new GameObject("Main Camera").AddComponent<Camera>();

		GameObject handlerObject = new GameObject("IntroScene");
		IntroSceneHandler handler = handlerObject.AddComponent<IntroSceneHandler>();
		// Camera.main returns the first object with a Camera, which here is the one just made.
		handler.cam = Camera.main;
		handler.curtain = new GameObject("curtain").AddComponent<Transform>();
		handler.Form = new GameObject("Form");

		string[] buttons = { "btn_Play", "btn_PlayChallenge", "btn_PlayRelaxMode", "btn_Store", "btn_Option", "btn_JewelCollection", "btn_Achievement", "btn_Leaderboard", "btn_MyInfo" };
		// The buttons are stacked top to bottom: centre y is 1160 - i * 120, so btn_Play sits at
		// 1160, btn_PlayChallenge at 1040, and btn_MyInfo at 200; 100-high boxes leave a 20 gap
		// between them.
		for (int i = 0; i < buttons.Length; ++i)
		{
			GameObject button = new GameObject(buttons[i]);
			button.AddComponent<tk2dSprite>().spriteName = buttons[i];
			BoxCollider box = button.AddComponent<BoxCollider>();
			box.center = new Vector3(360, 1160 - i * 120, 0);
			box.size = new Vector3(400, 100, 1);
			// A tap on any of these items sends OnClick to the IntroScene object, where
			// IntroSceneHandler receives it.
			button.AddComponent<tk2dUIItem>().sendMessageTarget = handlerObject;
		}
		handler.Form_btn_Play = GameObject.Find("btn_Play").GetComponent<tk2dSprite>();
		handler.Form_btn_Store = GameObject.Find("btn_Store").GetComponent<tk2dSprite>();
		handler.Form_btn_Option = GameObject.Find("btn_Option").GetComponent<tk2dSprite>();
		handler.Form_btn_JewelCollection = GameObject.Find("btn_JewelCollection").GetComponent<tk2dSprite>();

		handler.Form_Store_Name = new GameObject("Form_Store_Name");
		handler.Form_Option_Name = new GameObject("Form_Option_Name");
		handler.Form_Achievement_Name = new GameObject("Form_Achievement_Name");
		handler.Form_JewelCollection_Name = new GameObject("Form_JewelCollection_Name");
		handler.Form_Leaderboard_Name = new GameObject("Form_Leaderboard_Name");
		return context;
	}

	/// <summary>Plays frames until no coroutine runs, 300 at most.</summary>
	public static void Play()
	{
		int frames = 0;
		// Frame is evaluated before the count, so every call plays at least one frame and at most
		// 300; the loop stops as soon as Frame reports no coroutine left.
		while (Engine.Frame() && ++frames < 300)
		{
		}
	}

	public static void Click(string name)
	{
		// SimulateClick sends OnClick straight to the target and skips colliders and InputManager;
		// Press goes through Input instead.
		GameObject.Find(name).GetComponent<tk2dUIItem>().SimulateClick();
		Play();
	}

	/// <summary>A mouse press over the named object.</summary>
	public static void Press(string name)
	{
		// The press lands at the box centre, where a ray from that point meets this button's box
		// unless a later-made active box covers the point; the press lasts one frame, and the
		// release is its own command.
		Input.Press(GameObject.Find(name).GetComponent<BoxCollider>().center);
		Play();
	}

	/// <summary>The stand-in renderer: each active object, with its sprite name where it has one.</summary>
	static void PrintScreen()
	{
		string screen = "Screen:";
		foreach (GameObject go in Engine.objects)
		{
			if (go.activeSelf)
				screen += " " + go.name + (go.GetComponent<tk2dSprite>() == null ? "," : " [" + go.GetComponent<tk2dSprite>().spriteName + "],");
		}
		Console.WriteLine(screen.TrimEnd(','));
	}
}
