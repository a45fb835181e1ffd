// Stand-in for UnityEngine.Component (Unity engine): a part of a GameObject, with lookups of its siblings.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject owner;
		internal bool awoken;

		public GameObject gameObject
		{
			get { return owner; }
		}

		public Transform transform
		{
			get
			{
				if ((object)owner == null)
					throw new NullReferenceException("This component is not attached to a GameObject.");
				return owner.transform;
			}
		}

		public override string name
		{
			get { return (object)owner != null ? owner.name : base.name; }
			set
			{
				if ((object)owner != null)
					owner.name = value;
				else
					base.name = value;
			}
		}

		public string tag
		{
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return gameObject.GetComponent(type);
		}

		public Component GetComponent(string type)
		{
			return gameObject.GetComponent(type);
		}

		public T[] GetComponents<T>()
		{
			return gameObject.GetComponents<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return gameObject.GetComponentInChildren<T>();
		}

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			return gameObject.GetComponentInChildren<T>(includeInactive);
		}

		public Component GetComponentInChildren(Type type)
		{
			return gameObject.GetComponentInChildren(type);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return gameObject.GetComponentsInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return gameObject.GetComponentsInChildren<T>(includeInactive);
		}

		public Component[] GetComponentsInChildren(Type type)
		{
			return gameObject.GetComponentsInChildren(type);
		}

		public T GetComponentInParent<T>()
		{
			return gameObject.GetComponentInParent<T>();
		}

		public void SendMessage(string methodName, object value)
		{
			gameObject.SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			gameObject.SendMessage(methodName, null, options);
		}

		internal void DestroyNow()
		{
			if (destroyed)
				return;
			Behaviour b = this as Behaviour;
			if ((object)b != null && awoken && b.enabled && owner.activeInHierarchy)
				StandInPlayer.SendEngineMessage(this, "OnDisable");
			if (awoken)
				StandInPlayer.SendEngineMessage(this, "OnDestroy");
			destroyed = true;
			if ((object)owner != null)
				owner.components.Remove(this);
			StandInPlayer.Forget(this);
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value)
					return;
				isEnabled = value;
				if ((object)gameObject == null || !gameObject.activeInHierarchy || !awoken)
					return;
				StandInPlayer.SendEngineMessage(this, value ? "OnEnable" : "OnDisable");
			}
		}

		public bool isActiveAndEnabled
		{
			get { return isEnabled && (object)gameObject != null && gameObject.activeInHierarchy; }
		}
	}
}
