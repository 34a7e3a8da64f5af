// Plain Unity engine stand-in for this project: Object (null semantics, Destroy, Instantiate) and attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		internal bool destroyed;
		int id = ++nextId;
		string objName = "";

		public virtual string name { get { return objName; } set { objName = value; } }
		public HideFlags hideFlags { get; set; }
		public int GetInstanceID() { return id; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !(o == null); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && destroyed; }
		public override int GetHashCode() { return id; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (obj == null) return;
			EngineHost.pendingDestroys.Add(new KeyValuePair<Object, float>(obj, t > 0f ? Time.time + t : -1f));
		}
		public static void DestroyObject(Object obj) { Destroy(obj, 0f); }
		public static void DestroyObject(Object obj, float t) { Destroy(obj, t); }
		public static void DestroyImmediate(Object obj) { DestroyNow(obj, true); }
		/// <summary>
		/// The allowDestroyingAssets flag is ignored here, so the object is destroyed either way,
		/// whereas Unity refuses to destroy an asset unless the flag is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { DestroyNow(obj, true); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object FindObjectOfType(Type type) { Object[] all = FindObjectsOfType(type); return all.Length > 0 ? all[0] : null; }
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			Object[] all = FindObjectsOfType(typeof(T));
			T[] r = new T[all.Length];
			Array.Copy(all, r, all.Length);
			return r;
		}
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> r = new List<Object>();
			foreach (GameObject go in EngineHost.objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) r.Add(go);
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c)) r.Add(c);
			}
			return r.ToArray();
		}

		internal virtual Object CloneAsset() { Object o = (Object)MemberwiseClone(); o.id = ++nextId; return o; }

		public static Object Instantiate(Object original) { return Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone(original, position, rotation); }

		public static Object Instantiate(Object original, Transform parent) { return Clone(original, null, null, parent); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) { return Clone(original, position, rotation, parent); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Clone(original, null, null, parent); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Clone(original, position, rotation, parent); }

		static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent = null)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if (src == null)
			{
				Object o = original.CloneAsset();
				o.destroyed = false;
				o.name = original.name + "(Clone)";
				return o;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(src, null, map);
			copy.name = src.name + "(Clone)";
			if (parent != null) copy.transform.SetParent(parent, position.HasValue);
			if (parent == null || position.HasValue)
			{
				copy.transform.position = position ?? src.transform.position;
				copy.transform.rotation = rotation ?? src.transform.rotation;
			}
			foreach (KeyValuePair<Object, Object> p in map)
				if (p.Key is Component && !(p.Key is Transform)) CopyFields(p.Key, p.Value, map);
			copy.Activate();
			return original is Component ? map[original] : copy;
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name, true);
			go.tag = src.tag;
			go.layer = src.layer;
			go.activeSelf = src.activeSelf;
			Transform t = go.transform, st = src.transform;
			if (parent != null) { t.parentT = parent; parent.children.Add(t); }
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			map[src] = go;
			map[st] = t;
			foreach (Component c in src.components)
				if (!(c is Transform)) map[c] = go.Attach((Component)Activator.CreateInstance(c.GetType()));
			foreach (Transform ch in st.children) CopyTree(ch.gameObject, t, map);
			return go;
		}

		static Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();

		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			List<FieldInfo> fields;
			Type type = from.GetType();
			if (!fieldCache.TryGetValue(type, out fields))
			{
				fields = new List<FieldInfo>();
				// Every instance field not marked NonSerialized is copied here, private ones
				// included, while Unity's Instantiate copies only serialized fields, meaning
				// public ones or those marked SerializeField.
				for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsDefined(typeof(NonSerializedAttribute), false)) fields.Add(f);
				fieldCache[type] = fields;
			}
			if (from is Behaviour) ((Behaviour)to).enabledSelf = ((Behaviour)from).enabledSelf;
			foreach (FieldInfo f in fields) f.SetValue(to, Remap(f.GetValue(from), map));
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object, m;
			if (o != null) return map.TryGetValue(o, out m) ? m : o;
			Array a = v as Array;
			if (a != null)
			{
				a = (Array)a.Clone();
				if (a.Rank == 1 && !a.GetType().GetElementType().IsValueType)
					for (int i = 0; i < a.Length; i++)
					{
						object e = a.GetValue(i);
						if (e is Object) a.SetValue(Remap(e, map), i);
					}
				return a;
			}
			IList l = v as IList;
			if (l != null && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in l) n.Add(Remap(e, map));
				return n;
			}
			return v;
		}

		internal static void DestroyNow(Object obj, bool callbacks)
		{
			if (obj == null) return;
			GameObject go = obj as GameObject;
			Component c = obj as Component;
			if (go != null) go.DestroyTree(callbacks);
			else if (c is Transform) Debug.LogError("Can't destroy Transform component of '" + c.name + "'.");
			else if (c != null) c.gameObject.RemoveComponent(c, callbacks);
			else obj.destroyed = true;
		}
	}

	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	/// <summary>
	/// The constructors of these field attributes drop their arguments and expose no fields, unlike
	/// Unity, where for example RangeAttribute keeps min and max and HeaderAttribute keeps header.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class MultilineAttribute : Attribute { public MultilineAttribute() { } public MultilineAttribute(int lines) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class TextAreaAttribute : Attribute { public TextAreaAttribute() { } public TextAreaAttribute(int minLines, int maxLines) { } }
}

namespace AOT
{
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class MonoPInvokeCallbackAttribute : Attribute { public MonoPInvokeCallbackAttribute(Type type) { } }
}
