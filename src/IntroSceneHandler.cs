/*
 * Drives the title menu. It sets the jewel-collection button sprite from the current theme, shows
 * an update popup once per bundle version, and routes taps to scenes, popups or the platform's
 * social UI. While the component is enabled, InputManager press events raycast into the scene to
 * light the label of the touched button, and releases hide every label. UI clicks come in through
 * OnClick, which dispatches on a substring of the clicked object's name. The play handlers fill
 * the shared DataContainer<Root>.Data (mode, isResume, package set, package, level) from the saved
 * resume record before changing scene, so the next scene can read them.
 */
using System.Linq;
using UnityEngine;
using System;
using Data;
using PriveLio;

public class IntroSceneHandler : MonoBehaviour, IHandlerBase, IGameScene
{
	public tk2dSprite Form_btn_Store;
	public tk2dSprite Form_btn_Option;
	public tk2dSprite Form_btn_Play;
	public tk2dSprite Form_btn_JewelCollection;

	public GameObject Form_Store_Name;
	public GameObject Form_Option_Name;
	public GameObject Form_Achievement_Name;
	public GameObject Form_JewelCollection_Name;
	public GameObject Form_Leaderboard_Name;

	public Camera cam;
	public Transform curtain;
	public GameObject Form;

#region IHandlerBase
	public void DoDataExchange()
	{
		// The sprite name is "btn_" plus the theme name, so a theme named "ruby" selects the
		// sprite "btn_ruby".
		Form_btn_JewelCollection.spriteName = "btn_" + DataContainer<Root>.Data.theme.record.themeName;
	}
#endregion

#region IGameScene
	public void OnEnterScene (object lastScene)
	{
		Scene.ClearHistory ();
		InitMenuName ();
		// The key is the bundle version followed by "update". GetInt returns 0 while the key is
		// missing, so the block runs once per version. The flag is also set for new users, so they
		// never see the popup for that version.
		if(PlayerPrefs.GetInt (BMPlatform.bundleVersion + "update") == 0)
		{
			if(DataContainer<Root>.Data.options.record.isNewUser == false)
			{
				Scene.ShowPopup ("UpdatePopup");
			}
			PlayerPrefs.SetInt (BMPlatform.bundleVersion + "update",1);
		}
	}

	public void OnLeaveScene ()
	{
	}
#endregion

#region IMonoBehaviour
	void OnEnable()
	{
		// These subscriptions pair with the removals in OnDisable, so a disabled menu stops
		// reacting to presses.
		InputManager.onMouseDown += OnMouseDown;
		InputManager.onMouseUp += OnMouseUp;
	}

	void OnDisable()
	{
		InputManager.onMouseDown -= OnMouseDown;
		InputManager.onMouseUp -= OnMouseUp;
	}
#endregion

#region input

	void OnMouseDown(Vector3 mousePosition)
	{		
		// The ray comes from Input.mousePosition, not from the mousePosition argument.
		Ray ray = cam.ScreenPointToRay (Input.mousePosition);
		RaycastHit hit;
		// A press that hits no collider leaves the labels as they are. A hit whose name matches no
		// keyword clears them. The first matching substring wins, so the order of the tests
		// decides names that contain several keywords.
		if (Physics.Raycast (ray, out hit)) 
		{
			string objectName = hit.collider.gameObject.name;
			if(objectName.Contains("Leaderboard"))
			{
				Form_Leaderboard_Name.SetActive (true);
			}
			else if(objectName.Contains("Option"))
			{
				Form_Option_Name.SetActive (true);
			}
			else if(objectName.Contains("JewelCollection"))
			{
				Form_JewelCollection_Name.SetActive (true);
			}
			else if(objectName.Contains("Achievement"))
			{
				Form_Achievement_Name.SetActive (true);
			}
			else if(objectName.Contains("Store"))
			{
				Form_Store_Name.SetActive (true);
			}
			else
			{
				InitMenuName ();
			}
		}
	}

	void OnMouseUp(Vector3 mousePosition)
	{		
		// Any release hides all labels, whatever was pressed.
		InitMenuName ();
	}
#endregion

	void OnClick(tk2dUIItem item)
	{
		string itemName = item.gameObject.name;
		// "Challenge" and "RelaxMode" are tested before "Play", so a name such as
		// "btn_PlayChallenge" starts challenge mode and not the resume path.
		if(itemName.Contains("Leaderboard"))
		{
			OnClick_Form_btn_Leaderboard();
		}
		else if(itemName.Contains("Option"))
		{
			OnClick_Form_btn_Option();
		}
		else if (itemName.Contains ("Challenge")) 
		{
			OnClick_Form_btn_PlayChallengeMode();
		} 
		else if (itemName.Contains ("RelaxMode")) 
		{
			OnClick_Form_btn_PlayRelaxMode();
		} 
		else if (itemName.Contains ("Play")) 
		{
			OnClick_Form_btn_Play();
		} 
		else if (itemName.Contains ("JewelCollection")) 
		{
			OnClick_Form_btn_JewelCollection();
		}
		else if (itemName.Contains ("Achievement")) 
		{
			OnClick_Form_btn_Achievement();
		}
		else if (itemName.Contains ("Store")) 
		{
			OnClick_Form_btn_Store();
		}
		else if (itemName.Contains ("MyInfo")) 
		{
			OnClick_Form_btn_MyInfo();
		}
		else 
		{
			// Names that match no keyword are only logged.
			Debug.LogError("non button inputed : "+itemName);
		}
	}

	/// <summary>
	/// Hides all five hover labels. It runs on scene entry, on every release, and on a press over
	/// an unrelated collider.
	/// </summary>
	void InitMenuName()
	{
		Form_Achievement_Name.SetActive (false);
		Form_Leaderboard_Name.SetActive (false);
		Form_Option_Name.SetActive (false);
		Form_Store_Name.SetActive (false);
		Form_JewelCollection_Name.SetActive (false);
	}

	void OnClick_Form_btn_MyInfo()
	{
		Sound.Play ("switch1", 1);
		Scene.ChangeTo ("MyInfoScene");
	}

	void OnClick_Form_btn_Play()
	{
		Sound.Play ("switch1", 1);
		DataContainer<Root>.Data.isResume = true;

		// A negative saved mode means there is nothing to resume. The method returns without
		// changing scene, after isResume has already been set.
		if (DataContainer<Root>.Data.resume.record.mode < 0) {
			return;
		}

		DataContainer<Root>.Data.mode = DataContainer<Root>.Data.resume.record.mode;
		// The mode is the index into the per-mode arrays resumepackageset, resumepackage and
		// resumelevel.
		DataContainer<Root>.Data.currentPackageset = DataContainer<Root>.Data.packagesets [DataContainer<Root>.Data.resume.record.resumepackageset [DataContainer<Root>.Data.mode]];

		var packageNum = DataContainer<Root>.Data.resume.record.resumepackage [DataContainer<Root>.Data.mode];
		// Array.Find returns null when no package has the saved num, and the next lines then fall
		// back to the first package. The saved level index is then used directly into that
		// package's levels.
		DataContainer<Root>.Data.currentPackage = System.Array.Find (DataContainer<Root>.Data.currentPackageset.packages, param => param.num == packageNum);
		if (null == DataContainer<Root>.Data.currentPackage) {
			DataContainer<Root>.Data.currentPackage = DataContainer<Root>.Data.currentPackageset.packages [0];
		}
		DataContainer<Root>.Data.currentLevel = DataContainer<Root>.Data.currentPackage.levels [DataContainer<Root>.Data.resume.record.resumelevel [DataContainer<Root>.Data.mode]];

		Scene.ChangeTo ("PuzzlePlayScene");
	}

	void OnClick_Form_btn_PlayChallengeMode()
	{
		Sound.Play ("switch1", 1);
		// Mode 1 is used here and mode 0 in the relax handler. A negative saved package for the
		// mode means no progress, so the player goes to PackageScene with the first package set
		// and isResume false.
		DataContainer<Root>.Data.mode = 1;
		if (DataContainer<Root>.Data.resume.record.resumepackage [1] < 0) {
			DataContainer<Root>.Data.isResume = false;
			DataContainer<Root>.Data.currentPackageset = DataContainer<Root>.Data.packagesets [0];
			Scene.ChangeTo ("PackageScene");
		} else {
			DataContainer<Root>.Data.isResume = true;
			DataContainer<Root>.Data.currentPackageset = DataContainer<Root>.Data.packagesets [DataContainer<Root>.Data.resume.record.resumepackageset [DataContainer<Root>.Data.mode]];

			var packageNum = DataContainer<Root>.Data.resume.record.resumepackage [DataContainer<Root>.Data.mode];
			// This resolves the package and level the same way as OnClick_Form_btn_Play, including
			// the fallback to the first package.
			DataContainer<Root>.Data.currentPackage = System.Array.Find (DataContainer<Root>.Data.currentPackageset.packages, param => param.num == packageNum);
			if (null == DataContainer<Root>.Data.currentPackage) {
				DataContainer<Root>.Data.currentPackage = DataContainer<Root>.Data.currentPackageset.packages [0];
			}
			DataContainer<Root>.Data.currentLevel = DataContainer<Root>.Data.currentPackage.levels [DataContainer<Root>.Data.resume.record.resumelevel [DataContainer<Root>.Data.mode]];
			
			Scene.ChangeTo("PuzzlePlayScene");
		}
	}

	void OnClick_Form_btn_PlayRelaxMode()
	{
		Sound.Play ("switch1", 1);
		// Mode 0 follows the same steps as the challenge handler, using its own slot in the resume
		// arrays.
		DataContainer<Root>.Data.mode = 0;
		if (DataContainer<Root>.Data.resume.record.resumepackage [0] < 0) {
			DataContainer<Root>.Data.isResume = false;
			DataContainer<Root>.Data.currentPackageset = DataContainer<Root>.Data.packagesets [0];
			Scene.ChangeTo ("PackageScene");
		} else {
			DataContainer<Root>.Data.isResume = true;
			DataContainer<Root>.Data.currentPackageset = DataContainer<Root>.Data.packagesets [DataContainer<Root>.Data.resume.record.resumepackageset [DataContainer<Root>.Data.mode]];

			var packageNum = DataContainer<Root>.Data.resume.record.resumepackage [DataContainer<Root>.Data.mode];
			DataContainer<Root>.Data.currentPackage = System.Array.Find (DataContainer<Root>.Data.currentPackageset.packages, param => param.num == packageNum);
			if (null == DataContainer<Root>.Data.currentPackage) {
				DataContainer<Root>.Data.currentPackage = DataContainer<Root>.Data.currentPackageset.packages [0];
			}
			DataContainer<Root>.Data.currentLevel = DataContainer<Root>.Data.currentPackage.levels [DataContainer<Root>.Data.resume.record.resumelevel [DataContainer<Root>.Data.mode]];

			Scene.ChangeTo("PuzzlePlayScene");
		}
	}

	void OnClick_Form_btn_Store()
	{
		Sound.Play ("switch1", 1);
		// Store opens a popup over this scene instead of changing scene.
		Scene.ShowPopup ("StorePopup");
	}
	
	void OnClick_Form_btn_Option()
	{
		Sound.Play ("switch1", 1);
		Scene.ChangeTo ("OptionScene");
	}

	void OnClick_Form_btn_Achievement()
	{
		// The loading block goes up before the sign-in check. It comes down at once if the user is
		// already signed in, or otherwise in the Authenticate callback, whether sign-in succeeds
		// or fails.
		Scene.BlockWithMsg ("Loading", Scene.SceneCamera);
		Sound.Play ("switch1", 1);
		if (Social.localUser.authenticated) {
			Social.ShowAchievementsUI ();
			Scene.UnBlock (Scene.SceneCamera);
		} else {
			Social.localUser.Authenticate ((bool success) => {
				Scene.UnBlock (Scene.SceneCamera);
				if (success) {
					// After a successful sign-in, achievements are synced and then all
					// achievements and leaderboards are reported in the sync callback. The
					// achievements UI opens right away, without waiting for the sync.
					AchievementReporter.SyncAchievements (() => {
						AchievementReporter.ReportAll ();
						LeaderboardReporter.ReportAll ();
					});
					Social.ShowAchievementsUI ();
				} else {
					Debug.LogWarning ("SocialInit Fail");
				}
			});
		}
	}

	void OnClick_Form_btn_Leaderboard()
	{
		// This uses the same sign-in, unblock and sync flow as the achievements button, but opens
		// the leaderboard UI.
		Scene.BlockWithMsg ("Loading", Scene.SceneCamera);
		Sound.Play ("switch1", 1);
		if (Social.localUser.authenticated) {
			Social.ShowLeaderboardUI ();
			Scene.UnBlock (Scene.SceneCamera);
		} else {
			Social.localUser.Authenticate ((bool success) => {
				Scene.UnBlock (Scene.SceneCamera);
				if (success) {
					AchievementReporter.SyncAchievements (() => {
						AchievementReporter.ReportAll ();
						LeaderboardReporter.ReportAll ();
					});
					Social.ShowLeaderboardUI ();
				} else {
					Debug.LogWarning ("SocialInit Fail");
				}
			});
		}
	}	

	void OnClick_Form_btn_JewelCollection()
	{
		Sound.Play ("switch1", 1);
		Scene.ChangeTo ("JewelCollectionScene");
	}
}
