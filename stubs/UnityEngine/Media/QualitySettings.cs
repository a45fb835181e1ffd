// Stand-in for UnityEngine.QualitySettings (Unity engine): the members src/ uses.
namespace UnityEngine
{
	public static class QualitySettings
	{
		// The quality levels of a default project, lowest first.
		internal static readonly string[] names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
		private static int level = names.Length - 1;

		public static int GetQualityLevel()
		{
			return level;
		}

		public static void SetQualityLevel(int index)
		{
			level = Mathf.Clamp(index, 0, names.Length - 1);
		}

		/// <summary>Back to the start-up level (for the stand-in's reset between runs).</summary>
		internal static void Reset()
		{
			level = names.Length - 1;
		}

		public static void IncreaseLevel(bool applyExpensiveChanges)
		{
			SetQualityLevel(level + 1);
		}

		public static void DecreaseLevel(bool applyExpensiveChanges)
		{
			SetQualityLevel(level - 1);
		}
	}
}
