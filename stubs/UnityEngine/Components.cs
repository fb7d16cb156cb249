// Stand-in for Unity's engine (Unity 4): the non-physics built-in components and assets, kept as plain data
// (renderers, Material, Shader, Texture, TextAsset, Camera, GUITexture, ParticleSystem, Animation and its states),
// LayerMask names, GeometryUtility's frustum test, and NavMesh with an agent that walks straight to its destination.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material shared;
		[NonSerialized] bool own;

		public bool enabled = true;

		public Material sharedMaterial { get { return shared; } set { shared = value; own = false; } }

		// as in Unity, the first use gives this renderer its own copy of the shared material
		public Material material
		{
			get
			{
				if (!own) { shared = shared == null ? new Material((Shader)null) : new Material(shared); own = true; }
				return shared;
			}
			set { shared = value; own = true; }
		}

		// no meshes here: a renderer covers a unit cube around its object, scaled with it
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class TrailRenderer : Renderer { public float time = 5; }

	public class Material : Object
	{
		[NonSerialized] Dictionary<string, Color> colors = new Dictionary<string, Color>();
		[NonSerialized] Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public Texture mainTexture;
		public Shader shader { get; private set; }

		public Material(Shader shader) { this.shader = shader; name = shader == null ? "Default-Diffuse" : shader.name; colors["_Color"] = Color.white; }

		public Material(Material source)
		{
			shader = source.shader; name = source.name; mainTexture = source.mainTexture;
			colors = new Dictionary<string, Color>(source.colors);
			offsets = new Dictionary<string, Vector2>(source.offsets);
		}

		public Color color { get { return colors["_Color"]; } set { colors["_Color"] = value; } }
		public Vector2 mainTextureOffset { get { Vector2 o; offsets.TryGetValue("_MainTex", out o); return o; } set { offsets["_MainTex"] = value; } }

		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

		/// <summary>
		/// Any name gives a shader here. It is made on first request and cached by name, so Find
		/// never returns null, unlike Unity, which returns null for a shader that is not in the
		/// build.
		/// </summary>
		public static Shader Find(string name)
		{
			Shader s;
			if (!shaders.TryGetValue(name, out s)) shaders[name] = s = new Shader { name = name };
			return s;
		}
	}

	public class Texture : Object { }

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public Rect rect = new Rect(0, 0, 1, 1);
		public float nearClipPlane = 0.3f, farClipPlane = 1000;

		// the first enabled camera tagged MainCamera, else the first enabled camera
		public static Camera mainCamera
		{
			get
			{
				Camera first = null;
				foreach (Component c in Engine.components)
				{
					Camera cam = c as Camera;
					if (cam == null || cam.destroyed || !cam.enabled || !cam.go.activeInHierarchy) continue;
					if (cam.go.tag == "MainCamera") return cam;
					if (first == null) first = cam;
				}
				return first;
			}
		}
	}

	public class GUIElement : Behaviour { }
	public class GUITexture : GUIElement { public Rect pixelInset; }

	public class ParticleSystem : Component
	{
		public float startSize = 1;
		public bool isPlaying { get; private set; }
		public bool isStopped { get { return !isPlaying; } }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public enum WrapMode { Once = 1, Loop = 2, Default = 0, PingPong = 4, ClampForever = 8 }
	public enum AnimationBlendMode { Blend = 0, Additive = 1 }

	// clips are not read here: a state exists for any clip name asked for; playing only records which clips run
	public class AnimationState : TrackedReference
	{
		internal readonly List<Transform> mixingTransforms = new List<Transform>();
		public string name { get; internal set; }
		public bool enabled;
		public int layer;
		public WrapMode wrapMode;
		public AnimationBlendMode blendMode;
		public float speed = 1, time;
		// no clip data: a clip lasts one second unless the host says otherwise
		public float length = 1;

		public void AddMixingTransform(Transform mix) { mixingTransforms.Add(mix); }
	}

	public class Animation : Behaviour
	{
		[NonSerialized] Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		[NonSerialized] List<AnimationState> queue = new List<AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState { name = name };
				return s;
			}
		}

		public bool Play(string name)
		{
			AnimationState s = this[name];
			foreach (AnimationState o in states.Values) if (o.layer == s.layer) o.enabled = false;
			queue.RemoveAll(q => q.layer == s.layer);
			s.enabled = true; s.time = 0;
			return true;
		}

		/// <summary>
		/// Both overloads only call Play, so the new clip takes over at once and the fade length is
		/// ignored. Unity blends the clips' weights over the fade instead.
		/// </summary>
		public void CrossFade(string name) { Play(name); }
		public void CrossFade(string name, float fadeLength) { Play(name); }
		/// <summary>
		/// The clip is queued with no fade, the same as PlayQueued, and the fade length is ignored.
		/// </summary>
		public AnimationState CrossFadeQueued(string name, float fadeLength) { return PlayQueued(name); }

		public AnimationState PlayQueued(string name)
		{
			AnimationState s = this[name];
			if (!Playing(s.layer)) Play(name); else queue.Add(s);
			return s;
		}

		public void Stop() { foreach (AnimationState s in states.Values) s.enabled = false; queue.Clear(); }
		public void Stop(string name) { this[name].enabled = false; }

		bool Playing(int layer) { foreach (AnimationState s in states.Values) if (s.enabled && s.layer == layer) return true; return false; }

		// advances the playing states; a clip played Once stops at its end and the next queued one starts
		void Update()
		{
			foreach (AnimationState s in new List<AnimationState>(states.Values))
			{
				if (!s.enabled) continue;
				s.time += Time.deltaTime * s.speed;
				if (s.time < s.length || s.wrapMode == WrapMode.Loop || s.wrapMode == WrapMode.ClampForever || s.wrapMode == WrapMode.PingPong) continue;
				s.enabled = false;
				AnimationState next = queue.Find(q => q.layer == s.layer);
				if (next != null) { queue.Remove(next); Play(next.name); }
			}
		}
	}

	public struct LayerMask
	{
		/// <summary>
		/// The layer names are fixed here instead of read from the project's layer settings as in
		/// Unity. An unknown name gives -1 in both.
		/// </summary>
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", null, null, null, "Environment", "Enemy", "Player" };
		public int value;

		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
		public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
	}

	public static class GeometryUtility
	{
		// the six planes (left, right, bottom, top, near, far) of an orthographic camera's view box, normals inward
		public static Plane[] CalculateFrustumPlanes(Camera camera)
		{
			Transform t = camera.transform;
			Vector3 p = t.position, f = t.forward, r = t.right, u = t.up;
			float h = camera.orthographicSize, w = h * (Screen.width * camera.rect.width) / (Screen.height * camera.rect.height);
			return new Plane[] { new Plane(r, p - r * w), new Plane(-r, p + r * w), new Plane(u, p - u * h), new Plane(-u, p + u * h),
				new Plane(f, p + f * camera.nearClipPlane), new Plane(-f, p + f * camera.farClipPlane) };
		}

		public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
		{
			Vector3 c = bounds.center, e = bounds.extents;
			foreach (Plane pl in planes)
			{
				Vector3 n = pl.normal;
				Vector3 far = c + new Vector3(n.x >= 0 ? e.x : -e.x, n.y >= 0 ? e.y : -e.y, n.z >= 0 ? e.z : -e.z);
				if (pl.GetDistanceToPoint(far) < 0) return false;
			}
			return true;
		}
	}

	public struct NavMeshHit
	{
		public Vector3 position { get; internal set; }
	}

	public class NavMeshPath
	{
		public Vector3[] corners { get; internal set; }
		public NavMeshPath() { corners = new Vector3[0]; }
	}

	// no navigation mesh here: every point is walkable
	public static class NavMesh
	{
		static readonly string[] layers = { "Default", "Not Walkable", "Jump" };

		public static int GetNavMeshLayerFromName(string layerName) { return Array.IndexOf(layers, layerName); }

		/// <summary>
		/// maxDistance and allowedMask are ignored, the hit is the source point itself, and the
		/// result is always true. Unity returns false when no navigation mesh lies within
		/// maxDistance.
		/// </summary>
		public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int allowedMask)
		{
			hit = new NavMeshHit { position = sourcePosition };
			return true;
		}
	}

	// walks in a straight line to its destination
	public class NavMeshAgent : Behaviour
	{
		[NonSerialized] NavMeshPath currentPath = new NavMeshPath();
		Vector3 target;
		bool hasTarget;
		public float speed = 3.5f;
		public bool updateRotation = true;

		public NavMeshPath path { get { return currentPath; } }
		public Vector3 destination { get { return hasTarget ? target : transform.position; } set { SetDestination(value); } }

		public bool SetDestination(Vector3 target)
		{
			this.target = target; hasTarget = true;
			path.corners = new Vector3[] { transform.position, target };
			return true;
		}

		/// <summary>
		/// The agent moves at constant speed from the first frame and ends exactly on the target.
		/// Unlike Unity's agent, it has no acceleration, stopping distance or avoidance.
		/// </summary>
		void Update()
		{
			if (!hasTarget) return;
			Vector3 p = transform.position, d = target - p;
			if (updateRotation && (d.x != 0 || d.z != 0)) transform.rotation = Quaternion.LookRotation(new Vector3(d.x, 0, d.z));
			transform.position = Vector3.MoveTowards(p, target, speed * Time.deltaTime);
		}
	}
}
