using System;
using UnityEngine;

public static class BMTool
{
	/// <summary>A screen diagonal of 7 inches or more.</summary>
	public static bool IsTablet()
	{
		return Math.Sqrt(Screen.width * Screen.width + Screen.height * Screen.height) / Screen.dpi >= 7;
	}
}
