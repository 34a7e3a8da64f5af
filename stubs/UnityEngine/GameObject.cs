// Plain Unity engine stand-in for this project: GameObject, Component, Behaviour.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool keepOnLoad, asset;
		Transform trans;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		public GameObject(string name, params Type[] components) : this(name, true)
		{
			foreach (Type t in components) AddComponent(t);
		}
		internal GameObject(string name, bool bare)
		{
			this.name = name;
			trans = (Transform)Attach(new Transform());
			EngineHost.objects.Add(this);
		}

		public Transform transform { get { return trans; } }
		public GameObject gameObject { get { return this; } }
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public bool activeSelf { get; internal set; } = true;
		public bool activeInHierarchy { get { return !destroyed && !trans.root.gameObject.asset && ActiveTree; } }
		// Active ignoring the prefab mark, so queries on a prefab see its components.
		bool ActiveTree { get { return !destroyed && activeSelf && (trans.parentT == null || trans.parentT.gameObject.ActiveTree); } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public bool isStatic { get; set; }
		public bool CompareTag(string tag) { return this.tag == tag; }

		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was == activeInHierarchy) return;
			if (value) Activate();
			else Deactivate();
		}

		// Awake (first time) and OnEnable for every active object of this hierarchy.
		internal void Activate()
		{
			if (!activeInHierarchy) return;
			foreach (Component c in components.ToArray())
			{
				Behaviour b = c as Behaviour;
				if (b == null || b.destroyed || c.gameObject != this) continue;
				if (!b.awoken) { b.awoken = true; Script.Call(b, "Awake"); }
				if (b.enabledSelf && !b.destroyed && activeInHierarchy) Script.Call(b, "OnEnable");
			}
			foreach (Transform ch in trans.children.ToArray())
				if (ch.gameObject.activeSelf) ch.gameObject.Activate();
		}

		internal void Deactivate()
		{
			foreach (Component c in components.ToArray())
			{
				Behaviour b = c as Behaviour;
				if (b == null || b.destroyed) continue;
				if (b is MonoBehaviour) ((MonoBehaviour)b).StopAllCoroutines();
				if (b.awoken && b.enabledSelf) Script.Call(b, "OnDisable");
			}
			foreach (Transform ch in trans.children.ToArray())
				if (ch.gameObject.activeSelf) ch.gameObject.Deactivate();
		}

		internal Component Attach(Component c)
		{
			c.go = this;
			components.Add(c);
			if (c is MonoBehaviour) EngineHost.behaviours.Add((MonoBehaviour)c);
			c.Attached();
			return c;
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			Component c = Attach((Component)Activator.CreateInstance(type));
			Behaviour b = c as Behaviour;
			if (b != null && activeInHierarchy)
			{
				b.awoken = true;
				Script.Call(b, "Awake");
				if (b.enabledSelf && !b.destroyed && activeInHierarchy) Script.Call(b, "OnEnable");
			}
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		internal void RemoveComponent(Component c, bool callbacks)
		{
			if (c.destroyed) return;
			Behaviour b = c as Behaviour;
			if (b != null && callbacks && b.awoken)
			{
				if (b.enabledSelf && activeInHierarchy) Script.Call(b, "OnDisable");
				Script.Call(b, "OnDestroy");
			}
			Kill(c);
			components.Remove(c);
		}

		static void Kill(Component c)
		{
			c.destroyed = true;
			if (c is MonoBehaviour) ((MonoBehaviour)c).StopAllCoroutines();
			c.Detached();
		}

		internal void DestroyTree(bool callbacks)
		{
			if (destroyed) return;
			List<GameObject> all = new List<GameObject>();
			Collect(all);
			if (callbacks)
			{
				List<Behaviour> on = new List<Behaviour>(), awake = new List<Behaviour>();
				foreach (GameObject g in all)
				{
					bool act = g.activeInHierarchy;
					foreach (Component c in g.components)
					{
						Behaviour b = c as Behaviour;
						if (b == null || !b.awoken) continue;
						awake.Add(b);
						if (act && b.enabledSelf) on.Add(b);
					}
				}
				foreach (Behaviour b in on) if (!b.destroyed) Script.Call(b, "OnDisable");
				foreach (Behaviour b in awake) if (!b.destroyed) Script.Call(b, "OnDestroy");
			}
			foreach (GameObject g in all)
			{
				foreach (Component c in g.components) Kill(c);
				g.destroyed = true;
			}
			if (trans.parentT != null) trans.parentT.children.Remove(trans);
			trans.parentT = null;
		}

		void Collect(List<GameObject> all)
		{
			all.Add(this);
			foreach (Transform ch in trans.children) ch.gameObject.Collect(all);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(string type)
		{
			foreach (Component c in components) if (c.GetType().Name == type && !c.destroyed) return c;
			return null;
		}
		public Component[] GetComponents(Type type)
		{
			List<Component> r = new List<Component>();
			foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) r.Add(c);
			return r.ToArray();
		}
		public T[] GetComponents<T>() { return Cast<T>(GetComponents(typeof(T))); }

		public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }
		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			Component[] all = GetComponentsInChildren(type, includeInactive);
			return all.Length > 0 ? all[0] : null;
		}
		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T), false); }
		public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
		public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> r = new List<Component>();
			Gather(type, includeInactive, r);
			return r.ToArray();
		}
		public T[] GetComponentsInChildren<T>() { return Cast<T>(GetComponentsInChildren(typeof(T), false)); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Cast<T>(GetComponentsInChildren(typeof(T), includeInactive)); }

		void Gather(Type type, bool includeInactive, List<Component> r)
		{
			if (!includeInactive && !ActiveTree) return;
			r.AddRange(GetComponents(type));
			foreach (Transform ch in trans.children) ch.gameObject.Gather(type, includeInactive, r);
		}

		public Component GetComponentInParent(Type type)
		{
			for (Transform t = trans; t != null; t = t.parentT)
			{
				Component c = t.gameObject.ActiveTree ? t.gameObject.GetComponent(type) : null;
				if (c != null) return c;
			}
			return null;
		}
		public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

		static T[] Cast<T>(Component[] a)
		{
			T[] r = new T[a.Length];
			for (int i = 0; i < a.Length; i++) r[i] = (T)(object)a[i];
			return r;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool found = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed && Script.Send((MonoBehaviour)c, methodName, value)) found = true;
			if (!found && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		/// <summary>
		/// The options argument is ignored: every object up the chain is sent with
		/// DontRequireReceiver, so no error is logged when nothing answers; Unity logs one under
		/// RequireReceiver.
		/// </summary>
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			for (Transform t = trans; t != null; t = t.parentT) t.gameObject.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
		}
		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
		/// <summary>
		/// Each level, this one included, is sent with DontRequireReceiver, and options only passes
		/// down to the children, so RequireReceiver never logs an error here as it would in Unity.
		/// </summary>
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			SendMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
			foreach (Transform ch in trans.children.ToArray())
				if (ch.gameObject.activeInHierarchy) ch.gameObject.BroadcastMessage(methodName, parameter, options);
		}

		public static GameObject Find(string name)
		{
			string[] path = name.Trim('/').Split('/');
			int last = path.Length - 1;
			foreach (GameObject go in EngineHost.objects)
			{
				if (!go.activeInHierarchy || go.name != path[last]) continue;
				Transform t = go.trans;
				int i = last - 1;
				for (; i >= 0; i--)
				{
					t = t.parentT;
					if (t == null || t.name != path[i]) break;
				}
				if (i < 0 && !(name.StartsWith("/") && t.parentT != null)) return go;
			}
			return null;
		}
		/// <summary>
		/// A tag that is not defined just finds nothing in this stub, unlike Unity, which throws an
		/// exception for an undefined tag.
		/// </summary>
		public static GameObject FindWithTag(string tag)
		{
			foreach (GameObject go in EngineHost.objects) if (go.activeInHierarchy && go.tag == tag) return go;
			return null;
		}
		public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> r = new List<GameObject>();
			foreach (GameObject go in EngineHost.objects) if (go.activeInHierarchy && go.tag == tag) r.Add(go);
			return r.ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject go;

		internal virtual void Attached() { }
		internal virtual void Detached() { }

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public bool CompareTag(string tag) { return go.tag == tag; }

		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(string type) { return go.GetComponent(type); }
		public Component[] GetComponents(Type type) { return go.GetComponents(type); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public Component GetComponentInChildren(Type type) { return go.GetComponentInChildren(type); }
		public Component GetComponentInChildren(Type type, bool includeInactive) { return go.GetComponentInChildren(type, includeInactive); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return go.GetComponentInChildren<T>(includeInactive); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return go.GetComponentsInChildren(type, includeInactive); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
		public Component GetComponentInParent(Type type) { return go.GetComponentInParent(type); }
		public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }

		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.SendMessageUpwards(methodName, value, options); }
		public void BroadcastMessage(string methodName) { go.BroadcastMessage(methodName); }
		public void BroadcastMessage(string methodName, object parameter) { go.BroadcastMessage(methodName, parameter); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { go.BroadcastMessage(methodName, parameter, options); }
	}

	public class Behaviour : Component
	{
		internal bool enabledSelf = true, awoken, started;

		public bool enabled
		{
			get { return enabledSelf; }
			set
			{
				if (enabledSelf == value) return;
				enabledSelf = value;
				if (awoken && !destroyed && go.activeInHierarchy) Script.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
		public bool isActiveAndEnabled { get { return enabledSelf && !destroyed && go.activeInHierarchy; } }
	}
}
