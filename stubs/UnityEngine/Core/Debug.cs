// Stand-in for UnityEngine.Debug (Unity engine): messages to standard output, errors and exceptions to standard error.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			Write(Text(message), false);
		}

		public static void Log(object message, Object context)
		{
			Write(Text(message), false);
		}

		public static void LogWarning(object message)
		{
			Write("Warning: " + Text(message), false);
		}

		public static void LogError(object message)
		{
			Write("Error: " + Text(message), true);
		}

		public static void LogException(Exception exception)
		{
			Write("Exception: " + exception, true);
		}

		/// <summary>
		/// Nothing is drawn here. Unity draws the ray as a line in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color)
		{
		}

		static string Text(object message)
		{
			return message == null ? "Null" : message.ToString();
		}

		static void Write(string text, bool isError)
		{
			if (isError)
				Console.Error.WriteLine(text);
			else
				Console.Out.WriteLine(text);
			StandInPlayer.OnLogged(text, isError);
		}
	}
}
