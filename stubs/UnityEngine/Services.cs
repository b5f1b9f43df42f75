// Stand-in for Unity's log, PlayerPrefs (the phone's storage, kept in PlayerPrefs.json in the working
// directory), level loading, URL opening, resources, JSON, URL escaping and audio, on .NET.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}

	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.json";
		static Dictionary<string, string> prefs;

		static Dictionary<string, string> Prefs
		{
			get
			{
				if (prefs == null)
					prefs = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
				return prefs;
			}
		}

		public static bool HasKey(string key)
		{
			return Prefs.ContainsKey(key);
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return HasKey(key) ? Prefs[key] : defaultValue;
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return HasKey(key) ? int.Parse(Prefs[key], CultureInfo.InvariantCulture) : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0)
		{
			return HasKey(key) ? float.Parse(Prefs[key], CultureInfo.InvariantCulture) : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Prefs[key] = value;
		}

		public static void SetInt(string key, int value)
		{
			SetString(key, value.ToString(CultureInfo.InvariantCulture));
		}

		public static void SetFloat(string key, float value)
		{
			SetString(key, value.ToString("R", CultureInfo.InvariantCulture));
		}

		public static void DeleteKey(string key)
		{
			Prefs.Remove(key);
		}

		public static void DeleteAll()
		{
			prefs = new Dictionary<string, string>();
		}

		/// <summary>
		/// Prefs reach the file only when Save is called; Unity also saves them when the
		/// application quits.
		/// </summary>
		public static void Save()
		{
			File.WriteAllText(file, JsonSerializer.Serialize(Prefs, new JsonSerializerOptions { WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
		}
	}

	public static class Application
	{
		public static string loadedLevelName;

		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL: " + url);
		}

		/// <summary>
		/// Only the name is recorded and printed; no objects are created or destroyed, whereas
		/// Unity replaces the current scene's objects with the loaded level's.
		/// </summary>
		public static void LoadLevel(string name)
		{
			Console.WriteLine("LoadLevel: " + name);
			loadedLevelName = name;
		}

		public static void LoadLevelAdditive(string name)
		{
			Console.WriteLine("LoadLevelAdditive: " + name);
			loadedLevelName = name;
		}
	}

	public static class Resources
	{
		/// <summary>A TextAsset from Resources/PATH.json beside the program; an AudioClip is a blank
		/// placeholder named PATH.</summary>
		public static T Load<T>(string path) where T : class
		{
			if (typeof(T) == typeof(AudioClip))
				return (T)(object)new AudioClip { name = path };
			// A missing file throws FileNotFoundException here, whereas Unity's Resources.Load
			// returns null.
			return (T)(object)new TextAsset { text = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json")) };
		}
	}

	public static class JsonUtility
	{
		public static T FromJson<T>(string json)
		{
			return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
		}
	}

	public class WWW
	{
		public static string EscapeURL(string s)
		{
			return WebUtility.UrlEncode(s);
		}
	}

	public class AudioSource
	{
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			Console.WriteLine("Sound: " + clip.name + " at volume " + volume);
		}
	}
}
