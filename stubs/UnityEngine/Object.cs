// Stand-in for the Unity engine: objects, game objects, components and transforms.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		internal virtual bool IsAlive
		{
			get { return !destroyed; }
		}

		// A destroyed object reads as null, as in Unity.
		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null) && o.IsAlive;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !a, bNull = !b;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// In this stub only a game object can be copied, so passing a component throws on the
		/// cast, unlike Unity, which copies the component's whole game object and returns the
		/// copied component.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return EngineLoop.Instantiate((GameObject)original, position, rotation);
		}

		public static void Destroy(Object obj)
		{
			EngineLoop.Destroy(obj);
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool isPrefab;
		internal bool activeSelf = true;

		/// <summary>
		/// In this stub the tag is a plain field that takes any string, unlike Unity, where setting
		/// a tag that is not defined throws.
		/// </summary>
		public string tag = "Untagged";

		public GameObject(string name) : this(name, true)
		{
		}

		internal GameObject(string name, bool withTransform)
		{
			this.name = name;
			EngineLoop.objects.Add(this);
			if (withTransform)
			{
				AddComponent<Transform>();
			}
		}

		public Transform transform
		{
			get { return (Transform)components[0]; }
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		// Whether the object sits in the scene: prefabs and all below them do not.
		internal bool InScene
		{
			get
			{
				Transform root = transform;
				while (root.parent != null)
				{
					root = root.parent;
				}
				return !root.gameObject.isPrefab;
			}
		}

		internal bool Live
		{
			get { return IsAlive && activeSelf && InScene; }
		}

		public bool active
		{
			get { return activeSelf; }
			set
			{
				activeSelf = value;
				Activated(this);
			}
		}

		public void SetActiveRecursively(bool state)
		{
			List<GameObject> all = new List<GameObject>();
			foreach (Transform t in transform.GetComponentsInChildren<Transform>())
			{
				t.gameObject.activeSelf = state;
				all.Add(t.gameObject);
			}
			foreach (GameObject go in all)
			{
				Activated(go);
			}
		}

		static void Activated(GameObject go)
		{
			if (!go.activeSelf)
			{
				EngineLoop.StopCoroutines(go);
			}
			else if (go.InScene)
			{
				foreach (Component c in go.components.ToArray())
				{
					EngineLoop.Awake(c);
				}
			}
		}

		public T AddComponent<T>() where T : Component
		{
			T c = (T)Activator.CreateInstance(typeof(T), true);
			c.owner = this;
			components.Add(c);
			if (activeSelf && InScene)
			{
				EngineLoop.Awake(c);
			}
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
			{
				if (c is T)
				{
					return (T)c;
				}
			}
			return null;
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			T[] found = GetComponentsInChildren<T>();
			return found.Length > 0 ? found[0] : null;
		}

		/// <summary>
		/// This stub also collects components on inactive game objects, unlike Unity, whose form
		/// without arguments skips them.
		/// </summary>
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			Collect(transform, found);
			return found.ToArray();
		}

		static void Collect<T>(Transform t, List<T> found) where T : Component
		{
			foreach (Component c in t.gameObject.components)
			{
				if (c is T)
				{
					found.Add((T)c);
				}
			}
			foreach (Transform child in t.children)
			{
				Collect(child, found);
			}
		}

		public void SendMessage(string methodName)
		{
			foreach (Component c in components.ToArray())
			{
				if (c is MonoBehaviour)
				{
					EngineLoop.Send((MonoBehaviour)c, methodName);
				}
			}
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] found = FindGameObjectsWithTag(tag);
			return found.Length > 0 ? found[0] : null;
		}

		/// <summary>
		/// In this stub a tag that is not defined gives an empty array, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return EngineLoop.objects.FindAll(go => go.tag == tag && go.Live).ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }

		public override string name
		{
			get { return owner.name; }
			set { owner.name = value; }
		}

		public string tag
		{
			get { return owner.tag; }
			set { owner.tag = value; }
		}

		internal override bool IsAlive
		{
			get { return !destroyed && owner.IsAlive; }
		}

		public Renderer renderer { get { return owner.GetComponent<Renderer>(); } }
		public Collider collider { get { return owner.GetComponent<Collider>(); } }
		public AudioSource audio { get { return owner.GetComponent<AudioSource>(); } }
		public Camera camera { get { return owner.GetComponent<Camera>(); } }
		public GUITexture guiTexture { get { return owner.GetComponent<GUITexture>(); } }

		public T GetComponent<T>() where T : Component
		{
			return owner.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return owner.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return owner.GetComponentsInChildren<T>();
		}

		internal Component CloneFor(GameObject copy)
		{
			Component c = (Component)MemberwiseClone();
			c.owner = copy;
			return c;
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// In this stub this is a plain field, so setting it runs no OnEnable or OnDisable, unlike
		/// Unity.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return EngineLoop.StartCoroutine(this, routine);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			Coroutine c = StartCoroutine((IEnumerator)EngineLoop.Send(this, methodName));
			c.methodName = methodName;
			return c;
		}

		public void StopCoroutine(string methodName)
		{
			EngineLoop.StopCoroutines(this, methodName);
		}

		public void StopAllCoroutines()
		{
			EngineLoop.StopCoroutines(this);
		}
	}

	public sealed class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		// Setting the parent keeps the world position, rotation and scale, as in Unity.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				Vector3 s = lossyScale;
				if (parentTransform != null)
				{
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null)
				{
					value.children.Add(this);
				}
				position = p;
				rotation = r;
				localScale = Divide(s, ParentScale);
			}
		}

		internal void AttachTo(Transform parent)
		{
			parentTransform = parent;
			children = new List<Transform>();
			if (parent != null)
			{
				parent.children.Add(this);
			}
		}

		Vector3 ParentScale
		{
			get { return parentTransform != null ? parentTransform.lossyScale : Vector3.one; }
		}

		internal Vector3 lossyScale
		{
			get { return Vector3.Scale(ParentScale, localScale); }
		}

		public Vector3 position
		{
			get
			{
				if (parentTransform == null)
				{
					return localPosition;
				}
				return parentTransform.position + parentTransform.rotation * Vector3.Scale(ParentScale, localPosition);
			}
			set
			{
				if (parentTransform == null)
				{
					localPosition = value;
				}
				else
				{
					localPosition = Divide(parentTransform.rotation.Inverse() * (value - parentTransform.position), ParentScale);
				}
			}
		}

		public Quaternion rotation
		{
			get { return parentTransform != null ? parentTransform.rotation * localRotation : localRotation; }
			set { localRotation = parentTransform != null ? parentTransform.rotation.Inverse() * value : value; }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}

		public void Translate(Vector3 translation, Space relativeTo = Space.Self)
		{
			position += relativeTo == Space.World ? translation : rotation * translation;
		}

		public void Rotate(Vector3 eulerAngles, Space relativeTo = Space.Self)
		{
			Turn(Quaternion.Euler(eulerAngles), relativeTo);
		}

		public void Rotate(Vector3 axis, float angle, Space relativeTo = Space.Self)
		{
			Turn(Quaternion.AngleAxis(angle, axis), relativeTo);
		}

		void Turn(Quaternion turn, Space relativeTo)
		{
			if (relativeTo == Space.Self)
			{
				localRotation = localRotation * turn;
			}
			else
			{
				rotation = turn * rotation;
			}
		}

		static Vector3 Divide(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);
		}
	}
}
