// Stand-in for Holoville.HOTween.HOTween (HOTween plug-in): starts and kills tweens; a kept "HOTween" object runs them.
using UnityEngine;

namespace Holoville.HOTween
{
	public static class HOTween
	{
		static bool overwrite;
		static HOTweenDriver driver;

		public static void Init(bool permanentInstances, bool renameInstance, bool allowEditorUpdates)
		{
			Driver();
		}

		/// <summary>
		/// While on, a new tween takes over the properties it shares with running tweens of the same target.
		/// </summary>
		public static void EnableOverwriteManager(bool enable)
		{
			overwrite = enable;
		}

		public static void To(object target, float duration, TweenParms parms)
		{
			Tween tween = new Tween(target, duration, parms);
			HOTweenDriver d = Driver();
			if (overwrite)
			{
				d.Overwrite(tween);
			}
			d.tweens.Add(tween);
		}

		public static void To(object target, float duration, string propName, object endValue)
		{
			To(target, duration, new TweenParms().Prop(propName, endValue));
		}

		public static void Kill(object target)
		{
			if (driver == null)
			{
				return;
			}
			driver.tweens.RemoveAll(t => t.target == target);
		}

		// The engine's reset destroys every object, this one too: a new one starts with no tweens.
		static HOTweenDriver Driver()
		{
			if (driver == null)
			{
				GameObject go = new GameObject("HOTween");
				Object.DontDestroyOnLoad(go);
				driver = go.AddComponent<HOTweenDriver>();
			}
			return driver;
		}
	}
}
