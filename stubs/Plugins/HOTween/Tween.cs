// Stand-in for a HOTween tween (HOTween plug-in): moves the named fields or properties of one target by reflection.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
	internal class Tween
	{
		internal class PropTween
		{
			internal string name;
			internal object end;
			internal PropertyInfo property;
			internal FieldInfo field;
			internal object start;
		}

		internal readonly object target;
		internal readonly float duration;
		internal readonly TweenParms parms;
		internal readonly List<PropTween> props = new List<PropTween>();
		internal bool completed;
		float elapsed;
		bool started;

		internal Tween(object target, float duration, TweenParms parms)
		{
			this.target = target;
			this.duration = duration;
			this.parms = parms;
			foreach (KeyValuePair<string, object> p in parms.props)
			{
				props.Add(new PropTween { name = p.Key, end = p.Value });
			}
		}

		/// <summary>
		/// Advances by dt seconds; true when the tween is over (completed, or its target destroyed).
		/// </summary>
		internal bool Step(float dt)
		{
			if (target is UnityEngine.Object o && o == null)
			{
				return true;
			}
			elapsed += dt;
			if (elapsed < parms.delay)
			{
				return false;
			}
			if (!started)
			{
				started = true;
				Start();
			}
			float t = elapsed - parms.delay;
			int loop = duration > 0 ? (int)(t / duration) : int.MaxValue;
			if (parms.loops >= 0 && loop >= parms.loops)
			{
				Apply(Math.Max(parms.loops, 1) - 1, 1f);
				completed = true;
				return true;
			}
			Apply(loop, (t - loop * duration) / duration);
			return false;
		}

		void Start()
		{
			Type type = target.GetType();
			const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
			foreach (PropTween p in props.ToArray())
			{
				p.property = type.GetProperty(p.name, flags);
				if (p.property == null)
				{
					p.field = type.GetField(p.name, flags);
				}
				if (p.property == null && p.field == null)
				{
					Debug.LogWarning("HOTween: " + type.Name + " has no field or property " + p.name);
					props.Remove(p);
					continue;
				}
				p.start = p.property != null ? p.property.GetValue(target) : p.field.GetValue(target);
			}
		}

		// loop is the index of the current loop, f the fraction of it done (0..1).
		void Apply(int loop, float f)
		{
			float e = Ease(parms.ease, f);
			float s;
			switch (parms.loopType)
			{
				case LoopType.YoyoInverse:
					s = loop % 2 == 0 ? e : 1f - e;
					break;
				case LoopType.Incremental:
					s = loop + e;
					break;
				default:
					s = e;
					break;
			}
			foreach (PropTween p in props)
			{
				object value = Interpolate(p.start, p.end, s);
				if (p.property != null)
				{
					p.property.SetValue(target, value);
				}
				else
				{
					p.field.SetValue(target, value);
				}
			}
		}

		static object Interpolate(object start, object end, float s)
		{
			if (start is Vector3 v0)
			{
				Vector3 v1 = (Vector3)end;
				return new Vector3(v0.x + (v1.x - v0.x) * s, v0.y + (v1.y - v0.y) * s, v0.z + (v1.z - v0.z) * s);
			}
			if (start is Color c0)
			{
				Color c1 = (Color)end;
				return new Color(c0.r + (c1.r - c0.r) * s, c0.g + (c1.g - c0.g) * s, c0.b + (c1.b - c0.b) * s, c0.a + (c1.a - c0.a) * s);
			}
			if (start is Quaternion q0)
			{
				return Quaternion.Lerp(q0, (Quaternion)end, s);
			}
			if (start is int i0)
			{
				return (int)Math.Round(i0 + (Convert.ToSingle(end) - i0) * s);
			}
			// Any other type falls through to Convert.ToSingle in this stub, so a Vector2, Rect or
			// string end value throws; HOTween itself tweens those types with its own plug-ins.
			float f0 = Convert.ToSingle(start);
			return f0 + (Convert.ToSingle(end) - f0) * s;
		}

		static float Ease(EaseType ease, float t)
		{
			switch (ease)
			{
				case EaseType.EaseOutQuart:
					return 1f - (1f - t) * (1f - t) * (1f - t) * (1f - t);
				case EaseType.EaseInOutQuart:
					if (t < 0.5f)
					{
						return 8f * t * t * t * t;
					}
					float u = 2f - 2f * t;
					return 1f - u * u * u * u / 2f;
				case EaseType.EaseInBack:
					const float back = 1.70158f;
					return (back + 1f) * t * t * t - back * t * t;
				default:
					return t;
			}
		}
	}
}
