// Stand-in for UnityEngine.GameObject (Unity engine): named objects with a transform, components and an active state.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool isAsset;
		internal bool keptOnLoad;
		bool active = true;
		Transform ownTransform;

		/// <summary>
		/// Any int is kept here. Unity accepts only layers 0 to 31 and logs an error for any other
		/// value.
		/// </summary>
		public int layer;
		string ownTag = "Untagged";

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, false)
		{
		}

		public GameObject(string name, params Type[] components) : this(name, false)
		{
			foreach (Type t in components)
				AddComponent(t);
		}

		GameObject(string name, bool asAsset)
		{
			this.name = name;
			isAsset = asAsset;
			ownTransform = new Transform();
			ownTransform.owner = this;
			ownTransform.awoken = true;
			components.Add(ownTransform);
			if (!isAsset)
				StandInPlayer.Register(this);
		}

		/// <summary>The stand-in's own: a prefab-like object that is not part of the scene (asset bundles give these).</summary>
		internal static GameObject CreateAsset(string name)
		{
			return new GameObject(name, true);
		}

		public Transform transform
		{
			get { return ownTransform; }
		}

		public string tag
		{
			get { return ownTag; }
			// Any string is accepted here. Unity throws when the tag is not defined in its tag
			// manager.
			set { ownTag = value; }
		}

		public bool CompareTag(string tag)
		{
			return ownTag == tag;
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get
			{
				if (isAsset || destroyed)
					return false;
				for (Transform t = ownTransform; t != null; t = t.parent)
					if (!t.gameObject.active)
						return false;
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (active == value)
				return;
			List<GameObject> before = StandInPlayer.ActiveSubtree(this);
			active = value;
			StandInPlayer.ApplyActivation(before, this);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(req.m_Type0) == null)
					AddComponent(req.m_Type0);
			Component c = NewComponent(componentType);
			c.owner = this;
			components.Add(c);
			StandInPlayer.Track(c);
			if (activeInHierarchy)
				StandInPlayer.Awaken(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T && !c.destroyed)
					return (T)(object)c;
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed)
					return c;
			return null;
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in components)
				if (c.GetType().Name == type && !c.destroyed)
					return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in components)
				if (c is T && !c.destroyed)
					found.Add((T)(object)c);
			return found.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			return GetComponentInChildren<T>(false);
		}

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		public Component GetComponentInChildren(Type type)
		{
			Component[] all = GetComponentsInChildren(type);
			return all.Length > 0 ? all[0] : null;
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> found = new List<T>();
			foreach (Component c in ComponentsBelow(includeInactive))
				if (c is T)
					found.Add((T)(object)c);
			return found.ToArray();
		}

		public Component[] GetComponentsInChildren(Type type)
		{
			List<Component> found = new List<Component>();
			foreach (Component c in ComponentsBelow(false))
				if (type.IsInstanceOfType(c))
					found.Add(c);
			return found.ToArray();
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = ownTransform; t != null; t = t.parent) {
				if (!t.gameObject.activeInHierarchy)
					continue;
				T c = t.gameObject.GetComponent<T>();
				if (c != null)
					return c;
			}
			return default(T);
		}

		/// <summary>Depth first, this object first; inactive objects (and what lies under them) are skipped unless asked for.</summary>
		IEnumerable<Component> ComponentsBelow(bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy && !isAsset)
				yield break;
			if (!includeInactive && isAsset && !active)
				yield break;
			foreach (Component c in components.ToArray())
				if (!c.destroyed)
					yield return c;
			foreach (Transform child in ownTransform.ChildList())
				foreach (Component c in child.gameObject.ComponentsBelow(includeInactive))
					yield return c;
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in components.ToArray()) {
				if (!(c is MonoBehaviour) || c.destroyed)
					continue;
				MethodInfo m = StandInPlayer.FindMethod(c.GetType(), methodName);
				if (m == null)
					continue;
				received = true;
				object[] args = m.GetParameters().Length == 1 ? new object[] { value } : new object[0];
				m.Invoke(c, args);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			string[] path = name.Trim('/').Split('/');
			bool absolute = name.StartsWith("/");
			foreach (GameObject g in StandInPlayer.SceneObjects()) {
				if (!g.activeInHierarchy || g.name != path[path.Length - 1])
					continue;
				Transform t = g.transform;
				bool ok = true;
				for (int i = path.Length - 2; i >= 0 && ok; i--) {
					t = t.parent;
					ok = t != null && t.name == path[i];
				}
				if (ok && (!absolute || t.parent == null))
					return g;
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject g in StandInPlayer.SceneObjects())
				if (g.activeInHierarchy && g.ownTag == tag)
					found.Add(g);
			return found.ToArray();
		}

		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject g = new GameObject(type.ToString());
			// No mesh or material is assigned here. Unity's primitive comes with its built-in mesh
			// and a default material.
			g.AddComponent<MeshFilter>();
			g.AddComponent<MeshRenderer>();
			if (type == PrimitiveType.Sphere)
				g.AddComponent<SphereCollider>();
			else
				g.AddComponent<BoxCollider>();
			return g;
		}

		internal void DestroyNow()
		{
			if (destroyed)
				return;
			foreach (Transform child in ownTransform.ChildList())
				child.gameObject.DestroyNow();
			bool wasActive = activeInHierarchy;
			foreach (Component c in components.ToArray()) {
				if (c is Transform)
					continue;
				Behaviour b = c as Behaviour;
				if ((object)b != null && wasActive && c.awoken && b.enabled)
					StandInPlayer.SendEngineMessage(c, "OnDisable");
			}
			foreach (Component c in components.ToArray())
				if (!(c is Transform) && c.awoken)
					StandInPlayer.SendEngineMessage(c, "OnDestroy");
			foreach (Component c in components.ToArray()) {
				c.destroyed = true;
				StandInPlayer.Forget(c);
			}
			ownTransform.SetParentInternal(null);
			destroyed = true;
			StandInPlayer.Unregister(this);
		}

		/// <summary>Copies a hierarchy: fields are copied, and references into the copied hierarchy point at the copies.</summary>
		internal static GameObject CloneHierarchy(GameObject source, Vector3? position, Quaternion? rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = CopyObjects(source, null, map);
			clone.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields(pair.Key, pair.Value, map);
			if (position.HasValue)
				clone.transform.position = position.Value;
			if (rotation.HasValue)
				clone.transform.rotation = rotation.Value;
			if (clone.activeInHierarchy)
				StandInPlayer.ApplyActivation(new List<GameObject>(), clone);
			return clone;
		}

		static GameObject CopyObjects(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.active = source.active;
			copy.layer = source.layer;
			copy.ownTag = source.ownTag;
			map[source] = copy;
			map[source.ownTransform] = copy.ownTransform;
			Transform t = copy.ownTransform;
			t.localPosition = source.ownTransform.localPosition;
			t.localRotation = source.ownTransform.localRotation;
			t.localScale = source.ownTransform.localScale;
			if (parent != null)
				t.SetParentInternal(parent);
			foreach (Component c in source.components) {
				if (c is Transform || c.destroyed)
					continue;
				Component cc = NewComponent(c.GetType());
				cc.owner = copy;
				copy.components.Add(cc);
				StandInPlayer.Track(cc);
				map[c] = cc;
			}
			foreach (Transform child in source.ownTransform.ChildList())
				CopyObjects(child.gameObject, t, map);
			return copy;
		}

		/// <summary>
		/// A new script by its parameterless constructor. A script class without one (src/Asset.cs) Unity makes
		/// without a constructor call; here the engine's base classes are still set up.
		/// </summary>
		static Component NewComponent(Type type)
		{
			BindingFlags any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			if (type.GetConstructor(any, null, Type.EmptyTypes, null) != null)
				return (Component)Activator.CreateInstance(type, true);
			Component c = (Component)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
			Type engine = type.BaseType;
			while (engine.GetConstructor(any, null, Type.EmptyTypes, null) == null)
				engine = engine.BaseType;
			engine.GetConstructor(any, null, Type.EmptyTypes, null).Invoke(c, null);
			return c;
		}

		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour)
				((Behaviour)to).enabled = ((Behaviour)from).enabled;
			for (Type type = from.GetType(); type != null && type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType) {
				// Private fields are copied too, whether or not they carry SerializeField. Unity's
				// Instantiate copies only serialized fields, so there a private unmarked field of
				// a clone keeps its initializer value.
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsInitOnly || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType))
						continue;
					object value = f.GetValue(from);
					if (Copyable(f.FieldType, value))
						f.SetValue(to, CopyValue(value, map));
				}
			}
		}

		static bool Copyable(Type type, object value)
		{
			if (type.IsValueType || type == typeof(string) || typeof(Object).IsAssignableFrom(type))
				return true;
			if (type.IsArray)
				return Copyable(type.GetElementType(), null);
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
				return Copyable(type.GetGenericArguments()[0], null);
			return type.IsSerializable && !typeof(IEnumerable).IsAssignableFrom(type);
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if ((object)o != null) {
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			Array array = value as Array;
			if (array != null) {
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
					copy.SetValue(CopyValue(array.GetValue(i), map), i);
				return copy;
			}
			IList list = value as IList;
			if (list != null) {
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
					copy.Add(CopyValue(item, map));
				return copy;
			}
			return value;
		}
	}
}
