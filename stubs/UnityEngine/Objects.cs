// Stand-in for Unity's objects (UnityEngine: Object, GameObject, Component, MonoBehaviour, Transform and
// the components the scripts switch): a plain model that lets the game's scripts run. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public string name { get; set; }

		/// <summary>
		/// Removal here is immediate: once this returns, the object already compares equal to null,
		/// and a GameObject is no longer seen by Find. Unity instead delays destruction until the
		/// end of the current frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject go)
				go.Remove();
			else if (obj is Component c && !c.destroyed)
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
		}

		public static void DontDestroyOnLoad(Object target) => (target as GameObject ?? ((Component)target).gameObject).kept = true;

		public static bool operator ==(Object a, Object b)
		{
			bool aGone = a is null || a.destroyed, bGone = b is null || b.destroyed;
			return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);

		public override bool Equals(object other) => ReferenceEquals(this, other);

		public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = Attach(new Transform());
			Player.objects.Add(this);
		}

		public Transform transform { get; }

		public bool activeSelf => active;

		public bool activeInHierarchy => !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			active = value;
			if (activeInHierarchy)
				Wake();
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new() => (T)AddComponent(typeof(T));

		Component AddComponent(Type type)
		{
			foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (!components.Any(need.type.IsInstanceOfType))
					AddComponent(need.type);
			Component c = Attach((Component)Activator.CreateInstance(type));
			if (activeInHierarchy)
				Wake();
			return c;
		}

		T Attach<T>(T c) where T : Component
		{
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		void Wake()
		{
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
				if (!b.awoken && !b.destroyed)
				{
					b.awoken = true;
					Player.Call(b, "Awake");
				}
			foreach (Transform child in transform.children.ToList())
				if (child.gameObject.activeSelf)
					child.gameObject.Wake();
		}

		internal void Remove()
		{
			if (destroyed)
				return;
			foreach (Transform child in transform.children.ToList())
				child.gameObject.Remove();
			destroyed = true;
			foreach (Component c in components)
				c.destroyed = true;
			transform.parent?.children.Remove(transform);
			Player.objects.Remove(this);
		}

		public static GameObject Find(string name) => Player.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

		public void SendMessage(string methodName) => Send(methodName, new object[0]);

		public void SendMessage(string methodName, object value) => Send(methodName, new[] { value });

		internal void Send(string methodName, object[] args)
		{
			if (!activeInHierarchy)
				return;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
				if (!b.destroyed)
					Player.Call(b, methodName, args);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void Invoke(string methodName, float time) => Player.Schedule(this, time, () => Player.Call(this, methodName), false);

		public void StartCoroutine(string methodName, object value) =>
			Player.Step(this, (IEnumerator)Player.Call(this, methodName, new[] { value }));

		public static void print(object message) => Debug.Log(message);
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type type;

		public RequireComponent(Type type) { this.type = type; }
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		Vector3 local, scale = new Vector3(1, 1, 1);
		Quaternion localTurn = Quaternion.identity;
		Vector3? exact; // the world position last set, read back as it was set

		public Transform parent => parentTransform;

		public int childCount => children.Count;

		public Transform GetChild(int index) => children[index];

		public void SetParent(Transform newParent)
		{
			Vector3 at = position;
			Quaternion turn = rotation;
			if (newParent != parentTransform)
			{
				parentTransform?.children.Remove(this);
				parentTransform = newParent;
				newParent?.children.Add(this);
			}
			position = at;
			rotation = turn;
		}

		public Vector3 position
		{
			get => exact ?? (parent == null ? local : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, local));
			set
			{
				local = parent == null ? value : Vector3.Divide(parent.rotation.inverse * (value - parent.position), parent.lossyScale);
				exact = value;
				Moved();
			}
		}

		public Vector3 localPosition
		{
			get => local;
			set { local = value; exact = null; Moved(); }
		}

		public Quaternion rotation
		{
			get => parent == null ? localTurn : parent.rotation * localTurn;
			set { localTurn = parent == null ? value : parent.rotation.inverse * value; Moved(); }
		}

		public Quaternion localRotation
		{
			get => localTurn;
			set { localTurn = value; Moved(); }
		}

		public Vector3 localScale
		{
			get => scale;
			set { scale = value; Moved(); }
		}

		internal Vector3 lossyScale => parent == null ? scale : Vector3.Scale(parent.lossyScale, scale);

		// All below this transform are computed anew from their local values.
		void Moved()
		{
			foreach (Transform child in children)
			{
				child.exact = null;
				child.Moved();
			}
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = new Vector3(1, 1, 1);

		// As Unity's: an empty box while the collider is off or its object inactive.
		public Bounds bounds => !enabled || !gameObject.activeInHierarchy ? new Bounds() : new Bounds(transform.position + Vector3.Scale(transform.lossyScale, center), Vector3.Scale(transform.lossyScale, size));
	}

	public class MeshRenderer : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class AudioSource : Behaviour
	{
		public bool mute { get; set; }
		public bool isPlaying { get; private set; }

		/// <summary>
		/// Play only sets isPlaying, even on a disabled source, and nothing ever clears it. In
		/// Unity, a disabled source does not play, and isPlaying turns false when the clip ends or
		/// is stopped.
		/// </summary>
		public void Play() => isPlaying = true;
	}

	public class Animator : Behaviour
	{
		public string state { get; private set; }

		/// <summary>
		/// Only the state name is recorded; no clip runs. state is this stub's own property and is
		/// not part of Unity's Animator.
		/// </summary>
		public void Play(string stateName) => state = stateName;
	}

	// An orthographic camera: 100 screen pixels a world unit, its position at the centre of a 1280x720 screen.
	public class Camera : Behaviour
	{
		const float PixelsPerUnit = 100, Width = 1280, Height = 720;

		/// <summary>
		/// Takes the first enabled camera on any active object. Unity's Camera.main instead looks
		/// for an enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main => Player.objects.Where(o => o.activeInHierarchy)
			.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

		public Vector3 WorldToScreenPoint(Vector3 p) => new Vector3((p.x - transform.position.x) * PixelsPerUnit + Width / 2,
			(p.y - transform.position.y) * PixelsPerUnit + Height / 2, p.z - transform.position.z);

		public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3(transform.position.x + (p.x - Width / 2) / PixelsPerUnit,
			transform.position.y + (p.y - Height / 2) / PixelsPerUnit, transform.position.z + p.z);
	}
}
