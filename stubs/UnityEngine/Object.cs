// Stand-in for Unity's engine (Unity 4): UnityEngine.Object (names, "fake null" for destroyed objects, deferred
// Destroy, Instantiate by deep clone, DontDestroyOnLoad), TrackedReference and the script attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		internal readonly int id = ++lastId;
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>
		/// Unity writes the type's full name here, as in "Cube (UnityEngine.GameObject)"; this stub
		/// writes only the short name.
		/// </summary>
		public override string ToString() { return name + " (" + GetType().Name + ")"; }
		public override bool Equals(object o) { return this == (o as Object); }
		public override int GetHashCode() { return id; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		// a destroyed object equals null, as in Unity
		public static bool operator ==(Object a, Object b) { bool an = IsNull(a), bn = IsNull(b); return an || bn ? an && bn : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		// destroyed at the end of the frame
		public static void Destroy(Object o) { if (o) Engine.QueueDestroy(o); }
		public static void DestroyObject(Object o) { Destroy(o); }
		public static void DestroyImmediate(Object o) { if (o) Engine.DestroyNow(o); }

		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o is Component ? ((Component)o).gameObject : o as GameObject;
			if (go != null) go.keepOnLoad = true;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object o = Instantiate(original);
			Transform t = o is GameObject ? ((GameObject)o).transform : o is Component ? ((Component)o).transform : null;
			if (t != null) { t.position = position; t.rotation = rotation; }
			return o;
		}

		public static Object Instantiate(Object original)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original is Component ? ((Component)original).gameObject : original as GameObject;
			if (src == null)
			{
				// An object that is neither a GameObject nor a component gets a shallow member
				// copy in this stub, so its arrays and class-typed fields are shared with the
				// original, whereas Unity copies it through serialization.
				Object copy = (Object)memberwiseClone.Invoke(original, null);
				typeof(Object).GetField("id", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(copy, ++lastId);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			Engine.building++;
			GameObject clone;
			try
			{
				clone = CloneTree(src, null, map);
				clone.name = src.name + "(Clone)";
				clone.transform.localPosition = src.transform.position;
				clone.transform.localRotation = src.transform.rotation;
				foreach (var pair in map)
					if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			}
			finally { Engine.EndBuild(); }
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name);
			go.tag = src.tag; go.layer = src.layer; go.activeSelf = src.activeSelf;
			map[src] = go;
			Transform s = src.transform, t = go.transform;
			t.parentTransform = parent;
			if (parent != null) parent.children.Add(t);
			t.localPosition = s.localPosition; t.localRotation = s.localRotation; t.localScale = s.localScale;
			foreach (Component c in src.components)
				map[c] = c is Transform ? t : go.AddComponent(c.GetType());
			foreach (Transform child in s.children.ToArray())
				CloneTree(child.gameObject, t, map);
			return go;
		}

		static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
		static readonly Dictionary<Type, FieldInfo[]> copiedFields = new Dictionary<Type, FieldInfo[]>();

		// The fields Unity would serialize: those of engine classes, and the public or [SerializeField] ones of scripts.
		static FieldInfo[] CopiedFields(Type type)
		{
			FieldInfo[] result;
			if (copiedFields.TryGetValue(type, out result)) return result;
			var list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
			{
				bool engine = t.Namespace == "UnityEngine";
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					if (engine || Serialized(f)) list.Add(f);
				}
			}
			return copiedFields[type] = list.ToArray();
		}

		static bool Serialized(FieldInfo f) { return (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serialized(f.FieldType); }

		static bool Serialized(Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1 && Serialized(t.GetElementType());
			if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serialized(t.GetGenericArguments()[0]);
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || (t.Namespace ?? "").StartsWith("System")) return false;
			return t.Namespace == "UnityEngine" ? t.IsValueType : t.IsDefined(typeof(SerializableAttribute), false);
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in CopiedFields(from.GetType()))
				f.SetValue(to, Remap(f.GetValue(from), map, 0));
		}

		// references into the cloned hierarchy point to the clones; arrays, lists and [Serializable] classes are copied
		static object Remap(object v, Dictionary<Object, Object> map, int depth)
		{
			// A null array, list or [Serializable] class field stays null in the clone here, while
			// Unity's serializer gives the clone an empty array or list or a new instance.
			if (v == null || v is string || v.GetType().IsValueType) return v;
			Object o = v as Object;
			if (!ReferenceEquals(o, null)) { Object c; return map.TryGetValue(o, out c) ? c : o; }
			if (depth > 7) return null;
			if (v is Array)
			{
				Array a = (Array)((Array)v).Clone();
				for (int i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), map, depth + 1), i);
				return a;
			}
			if (v is IList)
			{
				IList l = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in (IList)v) l.Add(Remap(e, map, depth + 1));
				return l;
			}
			object copy = memberwiseClone.Invoke(v, null);
			foreach (FieldInfo f in v.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && Serialized(f))
					f.SetValue(copy, Remap(f.GetValue(v), map, depth + 1));
			return copy;
		}
	}

	// base of AnimationState; `if (animation["clip"])` is true for any state obtained
	public class TrackedReference
	{
		public static implicit operator bool(TrackedReference r) { return !ReferenceEquals(r, null); }
	}

	[AttributeUsage(AttributeTargets.All)]
	public sealed class NotRenamedAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	// Unity only adds the named components when the script is added in the editor; nothing to do at run time
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}
}
