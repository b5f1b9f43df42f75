// Stand-in for the Facebook SDK (a sign-in service): Login signs the user in and grants what is asked,
// the permissions and like requests and the feed dialog are answered here, and each post and like is
// printed. Stand-in setting: FB.cancelDialogs makes the user cancel the feed dialog.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace Facebook
{
	public enum HttpMethod
	{
		GET,
		POST
	}

	public class FBResult
	{
		public string Text;
	}

	public static class FB
	{
		public static bool cancelDialogs;
		public static bool IsLoggedIn { get; private set; }
		static List<string> granted = new List<string>();
		static int lastID;

		internal static void Reset()
		{
			IsLoggedIn = false;
			granted.Clear();
			cancelDialogs = false;
		}

		public static void Login(string scope, Action<FBResult> callback)
		{
			IsLoggedIn = true;
			foreach (string p in ("public_profile," + scope).Split(','))
			{
				if (p != "" && ! granted.Contains(p))
					granted.Add(p);
			}
			callback(Answer(new { is_logged_in = true, granted_scopes = granted }));
		}

		/// <summary>
		/// Any query other than these two gets an error body, not a Graph API answer, and formData
		/// is read only for its object entry.
		/// </summary>
		public static void API(string query, HttpMethod method, Action<FBResult> callback, Dictionary<string, string> formData = null)
		{
			if (query == "/me/permissions" && method == HttpMethod.GET)
			{
				List<object> data = new List<object>();
				foreach (string p in granted)
					data.Add(new { permission = p, status = "granted" });
				callback(Answer(new { data = data }));
			}
			else if (query == "/me/og.likes" && method == HttpMethod.POST)
			{
				Console.WriteLine("Facebook: liked " + formData["object"]);
				callback(Answer(new { id = "like_" + ++lastID }));
			}
			else
				callback(Answer(new { error = "unsupported request " + method + " " + query }));
		}

		/// <summary>
		/// Only cancelDialogs and linkCaption shape the result; the other arguments, which the real
		/// SDK passes to its feed dialog, are ignored here.
		/// </summary>
		public static void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription, string picture, string mediaSource, string actionName, string actionLink, string reference, Dictionary<string, string[]> properties, Action<FBResult> callback)
		{
			if (cancelDialogs)
			{
				callback(Answer(new { cancelled = true }));
				return;
			}
			Console.WriteLine("Facebook: posted " + linkCaption);
			callback(Answer(new { id = "post_" + ++lastID }));
		}

		static FBResult Answer(object json)
		{
			return new FBResult { Text = JsonSerializer.Serialize(json) };
		}
	}
}

namespace Facebook.MiniJSON
{
	public static class Json
	{
		/// <summary>Objects become Dictionary&lt;string, object&gt;, arrays List&lt;object&gt;, whole
		/// numbers long and other numbers double.</summary>
		public static object Deserialize(string json)
		{
			return ToObject(JsonDocument.Parse(json).RootElement);
		}

		static object ToObject(JsonElement e)
		{
			switch (e.ValueKind)
			{
			case JsonValueKind.Object:
			{
				Dictionary<string, object> dict = new Dictionary<string, object>();
				foreach (JsonProperty p in e.EnumerateObject())
					dict[p.Name] = ToObject(p.Value);
				return dict;
			}
			case JsonValueKind.Array:
			{
				List<object> list = new List<object>();
				foreach (JsonElement item in e.EnumerateArray())
					list.Add(ToObject(item));
				return list;
			}
			case JsonValueKind.String:
				return e.GetString();
			case JsonValueKind.Number:
			{
				long l;
				if (e.TryGetInt64(out l))
					return l;
				return e.GetDouble();
			}
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			}
			return null;
		}
	}
}
