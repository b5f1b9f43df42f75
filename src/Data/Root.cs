using System;
using UnityEngine;

namespace Data
{
	[Serializable]
	public class Package
	{
		public int num;
		public int[] levels;
	}

	[Serializable]
	public class Packageset
	{
		public Package[] packages;
	}

	[Serializable]
	public class Theme
	{
		public string themeName = "basic";
	}

	[Serializable]
	public class Options
	{
		public bool isNewUser = true;
	}

	/// <summary>The saved game of each mode (0 relax, 1 challenge); mode -1 when there is none.</summary>
	[Serializable]
	public class Resume
	{
		public int mode = -1;
		public int[] resumepackageset = { 0, 0 };
		public int[] resumepackage = { -1, -1 };
		public int[] resumelevel = { 0, 0 };
	}

	/// <summary>A record kept in PlayerPrefs as JSON under its type's name in lower case; the
	/// defaults where absent.</summary>
	public class Saved<T> where T : new()
	{
		public T record
		{
			get
			{
				string key = typeof(T).Name.ToLower();
				return PlayerPrefs.HasKey(key) ? JsonUtility.FromJson<T>(PlayerPrefs.GetString(key)) : new T();
			}
		}
	}

	[Serializable]
	public class Root
	{
		public Packageset[] packagesets;

		public Saved<Theme> theme = new Saved<Theme>();
		public Saved<Options> options = new Saved<Options>();
		public Saved<Resume> resume = new Saved<Resume>();

		public bool isResume;
		public int mode;
		public Packageset currentPackageset;
		public Package currentPackage;
		public int currentLevel;
	}
}
