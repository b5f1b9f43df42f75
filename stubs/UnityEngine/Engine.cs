// Stand-in for the Unity engine's objects and main loop, so that the game's code runs on .NET.
// Engine.Frame() plays one frame; Engine.Reset() forgets every object, coroutine, pref and report.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();

		/// <summary>Update of every behaviour on an active object, then one step of every running
		/// coroutine. Returns whether coroutines still run.</summary>
		public static bool Frame()
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (go.activeSelf)
					go.SendMessage("Update", null);
			}
			Input.EndFrame();
			foreach (Coroutine c in Coroutine.running.ToArray())
				c.Step();
			return Coroutine.running.Count > 0;
		}

		public static void Reset()
		{
			foreach (GameObject go in objects)
				go.SetActive(false);
			objects.Clear();
			Coroutine.running.Clear();
			PlayerPrefs.DeleteAll();
			Input.EndFrame();
			Social.Active = new SocialPlatforms.Local();
			Facebook.FB.Reset();
			Twitter.Reset();
		}
	}

	public class GameObject
	{
		public string name;
		public bool activeSelf { get; private set; }
		List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			Engine.objects.Add(this);
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.Find(go => go.name == name);
		}

		public void SetActive(bool value)
		{
			if (activeSelf == value)
				return;
			activeSelf = value;
			SendMessage(value ? "OnEnable" : "OnDisable", null);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			c.Send("Awake", null);
			if (activeSelf)
				c.Send("OnEnable", null);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
			{
				if (c is T)
					return (T)(object)c;
			}
			return default(T);
		}

		/// <summary>Calls the method, private ones too, on each component that has it.</summary>
		public void SendMessage(string method, object value)
		{
			foreach (Component c in components.ToArray())
				c.Send(method, value);
		}
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }

		internal void Send(string method, object value)
		{
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
				m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new object[] { value }, null);
		}
	}

	public class MonoBehaviour : Component
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return new Coroutine(routine);
		}
	}

	/// <summary>Its first step runs when started; a yielded Coroutine is waited for until it ends,
	/// anything else for one frame.</summary>
	public sealed class Coroutine
	{
		internal static List<Coroutine> running = new List<Coroutine>();
		IEnumerator routine;
		Coroutine wait;
		bool done;

		internal Coroutine(IEnumerator routine)
		{
			this.routine = routine;
			running.Add(this);
			Step();
		}

		internal void Step()
		{
			if (wait != null && ! wait.done)
				return;
			if (routine.MoveNext())
				wait = routine.Current as Coroutine;
			else
			{
				done = true;
				running.Remove(this);
			}
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public class Transform : Component
	{
	}

	public class Texture2D
	{
	}

	public class TextAsset
	{
		public string text;
	}

	public class AudioClip
	{
		public string name;
	}
}
