/*
 * Logs the message as an error when the condition is false, without stopping execution.
 */
using UnityEngine;

namespace PriveLio.Diagnostics
{
	public static class Debugger
	{
		public static void Assert(bool condition, string message = "Assertion failed")
		{
			if (! condition)
				Debug.LogError(message);
		}
	}
}
