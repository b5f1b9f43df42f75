/// <summary>
/// Converts implicitly to its text, and a null instance to null.
/// </summary>
[System.Serializable]
public class LocaleString
{
	public string text;

	public static implicit operator string(LocaleString s)
	{
		return s == null ? null : s.text;
	}
}
