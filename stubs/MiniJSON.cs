// Stand-in for the MiniJSON encoder the game uses; hands on to System.Text.Json.
using System.Text.Json;

public static class MiniJSON
{
	public static string jsonEncode(object json)
	{
		return JsonSerializer.Serialize(json);
	}
}
