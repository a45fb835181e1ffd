// Stand-in for HOTween's update loop (HOTween plug-in): the behaviour on the "HOTween" object that steps the tweens each frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Holoville.HOTween
{
	internal class HOTweenDriver : MonoBehaviour
	{
		internal readonly List<Tween> tweens = new List<Tween>();

		void Update()
		{
			float dt = Time.deltaTime;
			// A callback may start or kill tweens: step a copy and skip those killed meanwhile.
			foreach (Tween tween in tweens.ToArray())
			{
				if (!tweens.Contains(tween))
				{
					continue;
				}
				bool done;
				try
				{
					done = tween.Step(dt);
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					done = true;
				}
				if (!done)
				{
					continue;
				}
				tweens.Remove(tween);
				if (tween.completed && tween.parms.onComplete != null)
				{
					try
					{
						tween.parms.onComplete();
					}
					catch (Exception e)
					{
						Debug.LogException(e);
					}
				}
			}
		}

		internal void Overwrite(Tween newer)
		{
			foreach (Tween tween in tweens.ToArray())
			{
				if (tween.target != newer.target)
				{
					continue;
				}
				tween.props.RemoveAll(p => newer.props.Exists(n => n.name == p.name));
				if (tween.props.Count == 0)
				{
					tweens.Remove(tween);
				}
			}
		}
	}
}
