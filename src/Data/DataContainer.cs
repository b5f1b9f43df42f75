/*
 * Caches one deserialized T per type, read on first access from the resource named after T.
 */
using UnityEngine;

namespace Data
{
	public static class DataContainer<T> where T : class
	{
		static T data;

		/// <summary>Loaded once from Resources/(T's name).json.</summary>
		public static T Data
		{
			get
			{
				if (data == null)
					data = JsonUtility.FromJson<T>(Resources.Load<TextAsset>(typeof(T).Name).text);
				return data;
			}
		}
	}
}
