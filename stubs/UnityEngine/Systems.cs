// Stand-in for the Unity engine: time, input, screen, preferences, logging, immediate GUI and
// ray casts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		internal static double clock;

		public static float deltaTime { get; private set; }
		public static float timeScale { get; set; }
		public static float fixedDeltaTime { get; set; }

		public static float timeSinceLevelLoad
		{
			get { return (float)clock; }
		}

		internal static void Advance(float seconds)
		{
			deltaTime = seconds * timeScale;
			clock += deltaTime;
		}

		internal static void Reset()
		{
			clock = 0;
			deltaTime = 0;
			timeScale = 1;
			fixedDeltaTime = 0.02f;
		}

		static Time()
		{
			Reset();
		}
	}

	public static class Input
	{
		static Vector3 nextMousePosition;
		static bool nextHeld;
		static bool held;
		static bool down;
		static bool up;
		static Touch[] nextTouches;
		static Touch[] current;

		public static bool multiTouchEnabled { get; set; }
		public static Vector3 mousePosition { get; private set; }

		public static Touch[] touches
		{
			get { return (Touch[])current.Clone(); }
		}

		public static int touchCount
		{
			get { return current.Length; }
		}

		public static Touch GetTouch(int index)
		{
			return current[index];
		}

		/// <summary>
		/// Only button 0 is read in this stub, and any other button always gives false, unlike
		/// Unity.
		/// </summary>
		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && down;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && up;
		}

		// The input that the next frames see.
		public static void SetMouse(Vector3 position, bool held)
		{
			nextMousePosition = position;
			nextHeld = held;
		}

		// A touch that began or moved stays where it is in the frames after; one that ended goes.
		public static void SetTouches(params Touch[] touches)
		{
			nextTouches = touches;
		}

		internal static void NextFrame()
		{
			down = nextHeld && !held;
			up = !nextHeld && held;
			held = nextHeld;
			mousePosition = nextMousePosition;
			current = nextTouches;
			List<Touch> after = new List<Touch>();
			foreach (Touch t in current)
			{
				if (t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
				{
					after.Add(new Touch(t.position, TouchPhase.Stationary));
				}
			}
			nextTouches = after.ToArray();
		}

		internal static void Reset()
		{
			nextMousePosition = Vector3.zero;
			mousePosition = Vector3.zero;
			nextHeld = held = down = up = false;
			nextTouches = new Touch[0];
			current = new Touch[0];
			multiTouchEnabled = true;
		}

		static Input()
		{
			Reset();
		}
	}

	public static class Screen
	{
		public static int width { get; private set; }
		public static int height { get; private set; }

		/// <summary>
		/// In this stub the width and height change at once and fullscreen is ignored, unlike
		/// Unity, which applies the switch when the current frame ends.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}

		static Screen()
		{
			SetResolution(480, 800, true);
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// This stub keeps the values in memory only, unlike Unity, which saves preferences to
		/// disk.
		/// </summary>
		static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0)
		{
			int value;
			return ints.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			ints[key] = value;
		}

		public static void DeleteAll()
		{
			ints.Clear();
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.Error.WriteLine(message);
		}
	}

	public static class GUI
	{
		// True on the frame that the mouse button is let go inside the rect; GUI y counts from the top.
		public static bool Button(Rect position, string text)
		{
			Vector3 mouse = Input.mousePosition;
			return Input.GetMouseButtonUp(0) && position.Contains(new Vector2(mouse.x, Screen.height - mouse.y));
		}
	}

	public static class Physics
	{
		// The nearest enabled collider box that the ray meets.
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (Collider c in EngineLoop.Colliders())
			{
				float distance;
				if (Meets(ray, c.transform.position, c.transform.lossyScale, out distance) && distance < nearest)
				{
					nearest = distance;
					hit.collider = c;
					hit.distance = distance;
					hit.point = ray.origin + ray.direction * distance;
				}
			}
			return hit.collider != null;
		}

		/// <summary>
		/// In this stub each collider is an axis-aligned box the size of its lossy scale, with
		/// rotation and shape ignored, and a ray that starts inside one hits it at distance 0,
		/// unlike Unity, which skips colliders that contain the origin.
		/// </summary>
		static bool Meets(Ray ray, Vector3 centre, Vector3 size, out float distance)
		{
			float near = 0, far = float.MaxValue;
			float[] o = { ray.origin.x - centre.x, ray.origin.y - centre.y, ray.origin.z - centre.z };
			float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] half = { Mathf.Abs(size.x) / 2, Mathf.Abs(size.y) / 2, Mathf.Abs(size.z) / 2 };
			distance = 0;
			for (int i = 0; i < 3; i++)
			{
				if (Mathf.Abs(d[i]) < 1e-6f)
				{
					if (Mathf.Abs(o[i]) > half[i])
					{
						return false;
					}
					continue;
				}
				float t1 = (-half[i] - o[i]) / d[i], t2 = (half[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			distance = near;
			return near <= far;
		}
	}
}
