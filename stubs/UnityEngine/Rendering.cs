// Stand-in for the Unity engine's rendering: textures and materials keep what is set on them, and
// what a player would see (a particle system, an animator trigger) is written to the log. Nothing
// is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture2D : Object
	{
		private Color[] pixels;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		public int width { get; private set; }
		public int height { get; private set; }

		public Color[] GetPixels()
		{
			return (Color[])pixels.Clone();
		}

		public void SetPixels(Color[] colors)
		{
			pixels = (Color[])colors.Clone();
		}

		public void Apply()
		{
		}
	}

	public class Material : Object
	{
		private Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();
		private Dictionary<string, float> floats = new Dictionary<string, float>();

		public void SetTexture(string name, Texture2D value)
		{
			textures[name] = value;
		}

		public Texture2D GetTexture(string name)
		{
			Texture2D value;
			textures.TryGetValue(name, out value);
			return value;
		}

		public void SetFloat(string name, float value)
		{
			floats[name] = value;
		}

		public float GetFloat(string name)
		{
			float value;
			floats.TryGetValue(name, out value);
			return value;
		}
	}

	public class Sprite : Object
	{
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		private Material ownMaterial;

		/// <summary>
		/// This renderer's own material.
		/// </summary>
		public Material material
		{
			get
			{
				if (ownMaterial == null)
					ownMaterial = new Material();
				return ownMaterial;
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}

	public class ParticleSystem : Component
	{
		public void Play()
		{
			Debug.Log(name + " plays at " + transform.position);
		}
	}

	public class Animator : Behaviour
	{
		public void SetTrigger(string trigger)
		{
			Debug.Log(name + " animates " + trigger);
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		/// <summary>
		/// The point relative to the camera; there is no projection in the stand-in.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			return position - transform.position;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		private string shownText = string.Empty;

		/// <summary>
		/// What the label shows; each change is written to the log.
		/// </summary>
		public string text
		{
			get { return shownText; }
			set
			{
				shownText = value;
				Debug.Log(name + ": " + value);
			}
		}
	}
}
