/*
 * ChangeTo tells the old handler it is leaving, puts the old name in history, loads the level, and
 * then gives the new handler the previous name and, if it is an IHandlerBase, a DoDataExchange
 * call. Popups load additively and leave current and history alone, and blocking only logs.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>Scene changes, popups and the screen blocker. The handler of a scene is the IGameScene on
/// the object named after it.</summary>
public static class Scene
{
	public static List<string> history = new List<string>();
	static string current;

	public static Camera SceneCamera
	{
		get { return Camera.main; }
	}

	public static void ClearHistory()
	{
		history.Clear();
	}

	public static void ChangeTo(string name)
	{
		string last = current;
		IGameScene scene = Handler(last);
		if (scene != null)
			scene.OnLeaveScene();
		// On the first change there is no last scene, so nothing goes into history and
		// OnEnterScene receives null.
		if (last != null)
			history.Add(last);

		current = name;
		Application.LoadLevel(name);
		scene = Handler(name);
		if (scene != null)
		{
			scene.OnEnterScene(last);
			if (scene is IHandlerBase)
				((IHandlerBase)scene).DoDataExchange();
		}
	}

	static IGameScene Handler(string name)
	{
		GameObject go = GameObject.Find(name);
		return go == null ? null : go.GetComponent<IGameScene>();
	}

	public static void ShowPopup(string name)
	{
		Application.LoadLevelAdditive(name);
	}

	public static void BlockWithMsg(string message, Camera camera)
	{
		Debug.Log("Blocked : " + message);
	}

	public static void UnBlock(Camera camera)
	{
		Debug.Log("Unblocked");
	}
}
