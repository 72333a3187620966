// Stand-in for the Unity engine: the built-in components and assets, with no renderer or sound.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new shader in this stub; Unity's Shader.Find gives null for a shader it
		/// cannot find.
		/// </summary>
		public static Shader Find(string name)
		{
			Shader shader = new Shader();
			shader.name = name;
			return shader;
		}
	}

	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Shader shader;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Vector2 mainTextureScale = new Vector2(1, 1);
		Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Material(Shader shader)
		{
			this.shader = shader;
		}

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			shader = source.shader;
			mainTexture = source.mainTexture;
			mainTextureOffset = source.mainTextureOffset;
			mainTextureScale = source.mainTextureScale;
			colors = new Dictionary<string, Color>(source.colors);
		}

		public void SetColor(string propertyName, Color value)
		{
			if (propertyName == "_Color")
			{
				color = value;
			}
			else
			{
				colors[propertyName] = value;
			}
		}

		public Color GetColor(string propertyName)
		{
			Color value;
			return propertyName == "_Color" ? color : colors.TryGetValue(propertyName, out value) ? value : new Color();
		}
	}

	public class Renderer : Component
	{
		Material sharedMaterial;
		internal bool ownsMaterial;

		public bool enabled = true;

		// Reading gives the renderer its own copy, as Unity does.
		public Material material
		{
			get
			{
				if (!ownsMaterial)
				{
					sharedMaterial = sharedMaterial != null ? new Material(sharedMaterial) : new Material((Shader)null);
					ownsMaterial = true;
				}
				return sharedMaterial;
			}
			set
			{
				sharedMaterial = value;
				ownsMaterial = false;
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class TrailRenderer : Renderer
	{
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class AudioClip : Object
	{
		public AudioClip(string name)
		{
			this.name = name;
		}
	}

	public class AudioSource : Behaviour
	{
		AudioClip playing;

		public AudioClip clip;
		public float pitch = 1;

		public bool isPlaying
		{
			get { return playing != null && playing == clip; }
		}

		public void Play()
		{
			playing = clip;
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			// The one-shot object here makes no sound and is never destroyed; Unity removes it
			// once the clip has played.
			GameObject go = new GameObject("One shot audio");
			go.transform.position = position;
			AudioSource source = go.AddComponent<AudioSource>();
			source.clip = clip;
			source.Play();
		}
	}

	public class ParticleSystem : Component
	{
		public int particleCount { get; private set; }

		public void Emit(int count)
		{
			particleCount += count;
		}
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
	}

	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 5;

		public static Camera main
		{
			get { return EngineLoop.MainCamera(); }
		}

		public static Camera mainCamera
		{
			get { return main; }
		}

		// An orthographic view through the camera's transform over the whole screen.
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 local = new Vector3((position.x / Screen.width - 0.5f) * ViewWidth, (position.y / Screen.height - 0.5f) * orthographicSize * 2, 0);
			return new Ray(transform.position + transform.rotation * local, transform.forward);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = transform.rotation.Inverse() * (position - transform.position);
			return new Vector3((local.x / ViewWidth + 0.5f) * Screen.width, (local.y / (orthographicSize * 2) + 0.5f) * Screen.height, local.z);
		}

		float ViewWidth
		{
			get { return orthographicSize * 2 * Screen.width / Screen.height; }
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is ignored here, so nothing adds the required component, unlike Unity, where
		/// AddComponent adds it.
		/// </summary>
		public RequireComponent(Type type)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}
}
