// A stand-in for the Unity engine: GameObject, Component, Behaviour, MonoBehaviour and Transform.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool prefab;
		bool active = true;

		public string tag = "Untagged";
		public Transform transform { get; internal set; }
		public GameObject gameObject => this;
		public bool activeSelf => active;
		// Active in the scene only while it and every parent are active.
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		// In the scene (not a prefab, not destroyed) and active there.
		internal bool Live => !destroyed && !transform.root.gameObject.prefab && activeInHierarchy;

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			transform = AddComponent<Transform>();
			EngineHost.objects.Add(this);
		}

		/// <summary>
		/// Only flips the flag in this stub. Unity also calls OnEnable or OnDisable on the object's
		/// scripts.
		/// </summary>
		public void SetActive(bool value) => active = value;

		public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

		internal Component Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour b)
			{
				b.started = false;
				EngineHost.behaviours.Add(b);
			}
			return c;
		}

		public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

		public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

		// Active scene objects only.
		public static GameObject[] FindGameObjectsWithTag(string tag) =>
			EngineHost.objects.Where(g => g.tag == tag && g.Live).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		internal override bool Alive => gameObject != null && gameObject.Alive;

		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

		internal virtual Component Clone() => (Component)MemberwiseClone();
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
	}

	public sealed class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();

		public Transform parent { get; internal set; }
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 eulerAngles;

		internal Transform root => parent == null ? this : parent.root;

		// A world position adds the parent's.
		public Vector3 position
		{
			// Only adds the parents' local positions, ignoring their scale and rotation, unlike
			// Unity.
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}

		public Vector3 lossyScale
		{
			get
			{
				var s = parent == null ? new Vector3(1, 1, 1) : parent.lossyScale;
				return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
			}
		}

		public void SetParent(Transform p, bool worldPositionStays)
		{
			var world = position;
			parent?.children.Remove(this);
			parent = p;
			p?.children.Add(this);
			if (worldPositionStays)
				position = world;
		}

		public void Rotate(float x, float y, float z)
		{
			eulerAngles = new Vector3((eulerAngles.x + x) % 360, (eulerAngles.y + y) % 360, (eulerAngles.z + z) % 360);
		}
	}
}
