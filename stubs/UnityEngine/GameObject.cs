// Stand-in for Unity's engine (Unity 4): GameObject, Component, Behaviour and MonoBehaviour (components, activation,
// lookups in children, Find by name, Invoke and StartCoroutine by method name).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keepOnLoad, isPrefab;
		readonly Transform trans;

		/// <summary>
		/// Any string can be stored as a tag here, while Unity throws when the tag is not defined
		/// in the project.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			trans = new Transform();
			trans.go = this;
			components.Add(trans);
			Engine.objects.Add(this);
		}

		public Transform transform { get { return trans; } }
		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get; internal set; }
		// prefabs made with Engine.Prefab are outside the scene: never active
		public bool activeInHierarchy { get { return activeSelf && !isPrefab && !destroyed && (trans.parentTransform == null || trans.parentTransform.gameObject.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			bool was = activeInHierarchy;
			activeSelf = value;
			Engine.ActivationChanged(this, was);
		}

		public void SetActiveRecursively(bool value)
		{
			foreach (Transform child in trans.children.ToArray()) child.gameObject.SetActiveRecursively(value);
			SetActive(value);
		}

		/// <summary>
		/// Only an exact name matches here, while Unity also accepts a path with '/' between parent
		/// and child names.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.objects)
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			Serialize(c);
			c.go = this;
			components.Add(c);
			Engine.components.Add(c);
			Engine.Wake(c);
			return c;
		}

		// Unity's serializer gives a script's null public (or [SerializeField]) arrays and lists an empty value
		static void Serialize(Component c)
		{
			if (!(c is MonoBehaviour)) return;
			foreach (var f in c.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
				if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && f.GetValue(c) == null)
				{
					if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
					else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
				}
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public T[] GetComponents<T>() where T : Component
		{
			var list = new List<T>();
			foreach (Component c in components) if (c is T) list.Add((T)c);
			return list.ToArray();
		}

		// this object and its children, skipping the inactive ones (as in Unity 4)
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			var list = new List<T>();
			Collect(list, true);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			var list = new List<T>();
			Collect(list, false);
			return list.Count > 0 ? list[0] : null;
		}

		void Collect<T>(List<T> list, bool all) where T : Component
		{
			if (!activeSelf) return;
			foreach (Component c in components) if (c is T) { list.Add((T)c); if (!all) return; }
			foreach (Transform child in trans.children) { child.gameObject.Collect(list, all); if (!all && list.Count > 0) return; }
		}

		// calls the method of that name on every script of this object
		internal void SendMessage(string methodName, object value = null)
		{
			// A name that no component has a method for is passed over silently. Unity's
			// SendMessage, with its default RequireReceiver option, logs an error instead.
			foreach (Component c in components.ToArray()) Engine.Send(c, methodName, value);
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
	}

	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken, started;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public T[] GetComponents<T>() where T : Component { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return go.GetComponentsInChildren<T>(); }

		public Animation animation { get { return go.animation; } }
		public Camera camera { get { return go.camera; } }
		public Collider collider { get { return go.collider; } }
		public Renderer renderer { get { return go.renderer; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (awoken && go.activeInHierarchy) Engine.Send(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		// calls the parameterless method of that name after `time` seconds of game time
		public void Invoke(string methodName, float time)
		{
			var m = Engine.FindMethod(GetType(), methodName, 0);
			if (m == null) Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
			else Engine.invokes.Add(new Engine.Invocation { owner = this, method = m, due = Time.time + time, frame = Engine.frame });
		}

		public Coroutine StartCoroutine(string methodName)
		{
			var m = Engine.FindMethod(GetType(), methodName, 0);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return StartCoroutine((IEnumerator)m.Invoke(this, null));
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = this, routine = routine };
			Engine.coroutines.Add(co);
			Engine.Resume(co);
			return co;
		}
	}
}
