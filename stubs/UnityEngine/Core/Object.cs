// Stand-in for UnityEngine.Object (Unity engine): names, destroyed objects equal to null, Destroy, Instantiate, Find.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		int instanceId = System.Threading.Interlocked.Increment(ref lastId);
		string objectName = string.Empty;
		internal bool destroyed;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		public int GetInstanceID()
		{
			return instanceId;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		internal static bool Alive(Object o)
		{
			return (object)o != null && !o.destroyed;
		}

		public static implicit operator bool(Object o)
		{
			return Alive(o);
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aliveA = Alive(a), aliveB = Alive(b);
			if (!aliveA || !aliveB)
				return !aliveA && !aliveB;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			if (other == null)
				return !Alive(this);
			Object o = other as Object;
			return (object)o != null && this == o;
		}

		public override int GetHashCode()
		{
			return instanceId;
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			if (!Alive(obj))
				return;
			StandInPlayer.ScheduleDestroy(obj, t);
		}

		public static void DestroyObject(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void DestroyObject(Object obj, float t)
		{
			Destroy(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (!Alive(obj))
				return;
			GameObject go = obj as GameObject;
			if ((object)go != null) {
				go.DestroyNow();
				return;
			}
			Component c = obj as Component;
			if ((object)c != null) {
				if (c is Transform) {
					Debug.LogError("Destroying the transform component is not allowed; destroy the GameObject instead (" + c.name + ")");
					return;
				}
				c.DestroyNow();
				return;
			}
			obj.destroyed = true;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if ((object)go == null && target is Component)
				go = ((Component)target).gameObject;
			if (!Alive(go))
				return;
			if (go.transform.parent != null) {
				Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects (" + go.name + ")");
				return;
			}
			// Here this only sets a flag, so the object stays in the scene list and the next scene
			// load spares it. Unity moves the object into its own DontDestroyOnLoad scene.
			go.keptOnLoad = true;
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Clone(original, null, null);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Clone(original, position, rotation);
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (!Alive(original))
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject go = original as GameObject;
			Component comp = original as Component;
			if ((object)go == null && (object)comp == null) {
				// This is a shallow copy, so reference fields such as arrays are shared with the
				// original. Unity's Instantiate rebuilds serialized data, giving the copy its own
				// arrays.
				Object copy = (Object)original.MemberwiseCloneObject();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			GameObject source = (object)go != null ? go : comp.gameObject;
			GameObject clone = GameObject.CloneHierarchy(source, position, rotation);
			if ((object)go != null)
				return clone;
			int index = source.components.IndexOf(comp);
			return clone.components[index];
		}

		object MemberwiseCloneObject()
		{
			Object copy = (Object)MemberwiseClone();
			copy.instanceId = System.Threading.Interlocked.Increment(ref lastId);
			return copy;
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject g in StandInPlayer.SceneObjects()) {
				if (!g.activeInHierarchy)
					continue;
				if (type.IsInstanceOfType(g))
					found.Add(g);
				foreach (Component c in g.components)
					if (type.IsInstanceOfType(c))
						found.Add(c);
			}
			return found.ToArray();
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			Object[] all = FindObjectsOfType(typeof(T));
			T[] typed = new T[all.Length];
			for (int i = 0; i < all.Length; i++)
				typed[i] = (T)all[i];
			return typed;
		}
	}
}
