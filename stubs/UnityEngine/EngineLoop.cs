// Stand-in for the Unity engine: the player's loop that the host drives frame by frame, with
// messages, coroutines, trigger contacts, Instantiate and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool finished;
		internal Coroutine waiter;
		internal Coroutine waitingOn;
		internal int yieldFrame;
		internal double resumeTime;
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class EngineLoop
	{
		internal static List<GameObject> objects = new List<GameObject>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<Object> doomed = new List<Object>();
		static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
		static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static int frameCount;

		public static GameObject NewPrefab(string name)
		{
			GameObject prefab = new GameObject(name);
			prefab.isPrefab = true;
			return prefab;
		}

		public static void Clear()
		{
			objects.Clear();
			coroutines.Clear();
			doomed.Clear();
			contacts.Clear();
			frameCount = 0;
			Time.Reset();
			Input.Reset();
			Screen.SetResolution(480, 800, true);
			PlayerPrefs.DeleteAll();
			Random.Reset();
		}

		// One frame in Unity's order.
		public static void Frame(float seconds)
		{
			frameCount++;
			Time.Advance(seconds);
			Input.NextFrame();
			bool starting = true;
			while (starting)
			{
				starting = false;
				foreach (MonoBehaviour script in Scripts())
				{
					if (!script.started)
					{
						script.started = true;
						starting = true;
						Send(script, "Start");
					}
				}
			}
			Contacts();
			Broadcast("Update");
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (!c.finished && c.waitingOn == null && frameCount > c.yieldFrame && Time.clock >= c.resumeTime - 1e-6)
				{
					Step(c);
				}
			}
			Broadcast("LateUpdate");
			Broadcast("OnGUI");
			foreach (Object obj in doomed.ToArray())
			{
				Remove(obj);
			}
			doomed.Clear();
		}

		static List<MonoBehaviour> Scripts()
		{
			return Live<MonoBehaviour>(script => script.enabled);
		}

		internal static List<Collider> Colliders()
		{
			return Live<Collider>(collider => collider.enabled);
		}

		// The enabled components of one kind on active scene objects.
		static List<T> Live<T>(Predicate<T> enabled) where T : Component
		{
			List<T> found = new List<T>();
			foreach (GameObject go in objects.ToArray())
			{
				if (go.Live)
				{
					foreach (Component c in go.components)
					{
						if (c is T && enabled((T)c))
						{
							found.Add((T)c);
						}
					}
				}
			}
			return found;
		}

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour script in Scripts())
			{
				if (script.started && script.enabled && script.gameObject.Live)
				{
					Send(script, message);
				}
			}
		}

		internal static void Awake(Component c)
		{
			MonoBehaviour script = c as MonoBehaviour;
			if (script != null && !script.awoken)
			{
				script.awoken = true;
				Send(script, "Awake");
			}
		}

		// Calls the named method, looked up through base classes, private ones included.
		internal static object Send(MonoBehaviour script, string name, params object[] args)
		{
			MethodInfo method = Find(script.GetType(), name, args.Length);
			if (method == null)
			{
				return null;
			}
			try
			{
				return method.Invoke(script, args);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		static MethodInfo Find(Type type, string name, int argc)
		{
			MethodInfo found;
			if (methods.TryGetValue((type, name, argc), out found))
			{
				return found;
			}
			for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length == argc)
					{
						found = m;
					}
				}
			}
			methods[(type, name, argc)] = found;
			return found;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine();
			c.owner = owner;
			c.routine = routine;
			coroutines.Add(c);
			Step(c);
			return c;
		}

		// Runs a coroutine to its next yield and notes what it waits for.
		static void Step(Coroutine c)
		{
			object current;
			do
			{
				if (!c.routine.MoveNext())
				{
					c.finished = true;
					coroutines.Remove(c);
					Coroutine waiter = c.waiter;
					if (waiter != null && !waiter.finished)
					{
						waiter.waitingOn = null;
						Step(waiter);
					}
					return;
				}
				current = c.routine.Current;
			}
			while (current is Coroutine && ((Coroutine)current).finished);
			c.yieldFrame = frameCount;
			c.resumeTime = current is WaitForSeconds ? Time.clock + ((WaitForSeconds)current).seconds : 0;
			if (current is Coroutine)
			{
				c.waitingOn = (Coroutine)current;
				c.waitingOn.waiter = c;
			}
		}

		internal static void StopCoroutines(MonoBehaviour owner, string methodName = null)
		{
			foreach (Coroutine c in coroutines.FindAll(c => c.owner == owner && (methodName == null || c.methodName == methodName)))
			{
				c.finished = true;
				coroutines.Remove(c);
			}
		}

		internal static void StopCoroutines(GameObject go)
		{
			foreach (Component c in go.components)
			{
				if (c is MonoBehaviour)
				{
					StopCoroutines((MonoBehaviour)c);
				}
			}
		}

		// Sends OnTriggerEnter to both sides of each pair of boxes that has begun to overlap.
		static void Contacts()
		{
			// Only OnTriggerEnter is sent here, never OnTriggerStay or OnTriggerExit as in Unity.
			// Every enabled collider acts as a trigger with no rigidbody needed, while Unity needs
			// a rigidbody on one side.
			List<Collider> live = Colliders();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			List<(Collider, Collider)> begun = new List<(Collider, Collider)>();
			for (int i = 0; i < live.Count; i++)
			{
				for (int j = i + 1; j < live.Count; j++)
				{
					if (Overlap(live[i], live[j]))
					{
						now.Add((live[i], live[j]));
						if (!contacts.Contains((live[i], live[j])))
						{
							begun.Add((live[i], live[j]));
						}
					}
				}
			}
			contacts = now;
			foreach ((Collider a, Collider b) in begun)
			{
				Touch(a, b);
				Touch(b, a);
			}
		}

		static void Touch(Collider self, Collider other)
		{
			foreach (Component c in self.gameObject.components.ToArray())
			{
				if (c is MonoBehaviour && ((MonoBehaviour)c).enabled && self.gameObject.Live)
				{
					Send((MonoBehaviour)c, "OnTriggerEnter", other);
				}
			}
		}

		static bool Overlap(Collider a, Collider b)
		{
			// Both boxes are centred on their positions and sized by lossy scale, with rotation
			// ignored, unlike Unity, which tests each collider's real shape and orientation.
			// Example: scales 1 and 3 on x overlap while the x gap is under 2.
			Vector3 d = a.transform.position - b.transform.position;
			Vector3 size = a.transform.lossyScale + b.transform.lossyScale;
			return Mathf.Abs(d.x) * 2 < Mathf.Abs(size.x) && Mathf.Abs(d.y) * 2 < Mathf.Abs(size.y) && Mathf.Abs(d.z) * 2 < Mathf.Abs(size.z);
		}

		internal static Camera MainCamera()
		{
			GameObject go = objects.Find(o => o.tag == "MainCamera" && o.Live && o.GetComponent<Camera>() != null);
			return go != null ? go.GetComponent<Camera>() : null;
		}

		// Copies the object with its children, components and their fields; references into the
		// original's hierarchy point at the copy's.
		internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Copy(original, null, map);
			copy.name = original.name + "(Clone)";
			foreach (Object made in map.Values)
			{
				if (made is Component)
				{
					Remap(made, map);
				}
			}
			copy.transform.localPosition = position;
			copy.transform.localRotation = rotation;
			foreach (Transform t in copy.GetComponentsInChildren<Transform>())
			{
				if (t.gameObject.active)
				{
					foreach (Component c in t.gameObject.components.ToArray())
					{
						Awake(c);
					}
				}
			}
			return copy;
		}

		static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(original.name, false);
			copy.tag = original.tag;
			copy.activeSelf = original.activeSelf;
			map[original] = copy;
			foreach (Component c in original.components)
			{
				Component made = c.CloneFor(copy);
				if (made is MonoBehaviour)
				{
					((MonoBehaviour)made).awoken = false;
					((MonoBehaviour)made).started = false;
				}
				if (made is Renderer)
				{
					((Renderer)made).ownsMaterial = false;
				}
				copy.components.Add(made);
				map[c] = made;
			}
			copy.transform.AttachTo(parent);
			foreach (Transform child in original.transform.children)
			{
				Copy(child.gameObject, copy.transform, map);
			}
			return copy;
		}

		static void Remap(Object made, Dictionary<Object, Object> map)
		{
			for (Type t = made.GetType(); t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(made);
					if (value is Array)
					{
						Array array = (Array)((Array)value).Clone();
						for (int i = 0; i < array.Length; i++)
						{
							array.SetValue(Mapped(array.GetValue(i), map), i);
						}
						f.SetValue(made, array);
					}
					else
					{
						f.SetValue(made, Mapped(value, map));
					}
				}
			}
		}

		static object Mapped(object value, Dictionary<Object, Object> map)
		{
			Object found;
			return value is Object && map.TryGetValue((Object)value, out found) ? found : value;
		}

		internal static void Destroy(Object obj)
		{
			doomed.Add(obj);
		}

		static void Remove(Object obj)
		{
			Component component = obj as Component;
			if (component != null)
			{
				component.gameObject.components.Remove(component);
				component.destroyed = true;
				if (component is MonoBehaviour)
				{
					StopCoroutines((MonoBehaviour)component);
				}
				return;
			}
			GameObject go = (GameObject)obj;
			if (go.destroyed)
			{
				return;
			}
			foreach (Transform t in go.GetComponentsInChildren<Transform>())
			{
				t.gameObject.destroyed = true;
				StopCoroutines(t.gameObject);
				objects.Remove(t.gameObject);
			}
			go.transform.parent = null;
		}
	}
}
