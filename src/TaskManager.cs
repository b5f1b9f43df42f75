using System;
using System.Collections;
using UnityEngine;

/// <summary>Runs coroutines for classes that are no behaviour, on an object of its own.</summary>
public class TaskManager : MonoBehaviour
{
	static TaskManager instance;

	public static new Coroutine StartCoroutine(IEnumerator routine)
	{
		if (instance == null)
			instance = new GameObject("TaskManager").AddComponent<TaskManager>();
		return ((MonoBehaviour)instance).StartCoroutine(routine);
	}

	/// <summary>Runs the action after the given number of frames.</summary>
	public static void DoNextFrame(Action action, int frames)
	{
		StartCoroutine(coDoNextFrame(action, frames));
	}

	static IEnumerator coDoNextFrame(Action action, int frames)
	{
		for (int i = 0; i < frames; ++i)
			yield return null;
		action();
	}
}
