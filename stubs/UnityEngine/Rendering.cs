// Part of the engine stand-in (stubs/UnityEngine): renderers, materials, placeholder art, camera, canvas, particles, text mesh.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Blank placeholder art: only a name.</summary>
	public class Texture : Object
	{
		public Texture() { }

		public Texture(string name) { this.name = name; }
	}

	public class Texture2D : Texture
	{
		public Texture2D() { }

		public Texture2D(string name) : base(name) { }
	}

	public class Sprite : Object
	{
		public Sprite() { }

		public Sprite(string name) { this.name = name; }
	}

	/// <summary>Keeps the textures and texture scale set on it; nothing is drawn.</summary>
	public class Material : Object
	{
		private Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public Vector2 mainTextureScale = new Vector2(1f, 1f);

		public Material() { }

		public Material(string name) { this.name = name; }

		public Material(Material source)
		{
			name = source.name;
			mainTextureScale = source.mainTextureScale;
			textures = new Dictionary<string, Texture>(source.textures);
		}

		/// <summary>The texture kept under "_MainTex".</summary>
		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		public void SetTexture(string name, Texture value) { textures[name] = value; }

		public Texture GetTexture(string name)
		{
			Texture t;
			return textures.TryGetValue(name, out t) ? t : null;
		}
	}

	/// <summary>One material per renderer (material and sharedMaterial are the same one); bounds follow the transform.</summary>
	public class Renderer : Component
	{
		private Material materialValue;

		public bool enabled = true;

		public Renderer() { }

		public Material material
		{
			get
			{
				if (materialValue == null) materialValue = new Material(name);
				return materialValue;
			}
			set { materialValue = value; }
		}

		public Material sharedMaterial
		{
			get { return material; }
			set { material = value; }
		}

		/// <summary>Centred on the position, as large as the world scale (a unit-sized sprite or mesh), turned with the rotation.</summary>
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				Quaternion r = transform.rotation;
				Vector3 x = r * new Vector3(s.x, 0f, 0f), y = r * new Vector3(0f, s.y, 0f), z = r * new Vector3(0f, 0f, s.z);
				return new Bounds(transform.position, new Vector3(Math.Abs(x.x) + Math.Abs(y.x) + Math.Abs(z.x), Math.Abs(x.y) + Math.Abs(y.y) + Math.Abs(z.y), Math.Abs(x.z) + Math.Abs(y.z) + Math.Abs(z.z)));
			}
		}

		protected internal override void OnCloned()
		{
			base.OnCloned();
			if (materialValue != null) materialValue = new Material(materialValue);
		}
	}

	public class MeshRenderer : Renderer
	{
		public MeshRenderer() { }
	}

	public class SkinnedMeshRenderer : Renderer
	{
		private Dictionary<int, float> blendShapeWeights = new Dictionary<int, float>();

		public SkinnedMeshRenderer() { }

		public void SetBlendShapeWeight(int index, float value) { blendShapeWeights[index] = value; }

		public float GetBlendShapeWeight(int index)
		{
			float w;
			return blendShapeWeights.TryGetValue(index, out w) ? w : 0f;
		}

		protected internal override void OnCloned()
		{
			base.OnCloned();
			blendShapeWeights = new Dictionary<int, float>(blendShapeWeights);
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;

		public Color color = Color.white;

		public SpriteRenderer() { }
	}

	/// <summary>An orthographic camera over a screen of Screen.width x Screen.height pixels.</summary>
	public class Camera : Behaviour
	{
		private static Camera mainCamera;

		public float aspect = 0.5625f;

		public float orthographicSize = 5f;

		public bool orthographic = true;

		public Camera() { }

		/// <summary>The camera of the active object tagged "MainCamera"; without one, the object "Main Camera" gets that tag.</summary>
		public static Camera main
		{
			get
			{
				if (mainCamera != null && mainCamera.gameObject.tag == "MainCamera" && mainCamera.gameObject.activeInHierarchy
					&& EngineLoop.roots.Contains(mainCamera.transform.root.gameObject))
					return mainCamera;
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				if (go == null)
				{
					go = GameObject.Find("Main Camera");
					if (go == null) return null;
					go.tag = "MainCamera";
				}
				mainCamera = go.GetComponent<Camera>();
				return mainCamera;
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 cam = transform.position;
			float x = (position.x / Screen.width * 2f - 1f) * orthographicSize * aspect;
			float y = (position.y / Screen.height * 2f - 1f) * orthographicSize;
			return new Vector3(cam.x + x, cam.y + y, cam.z + position.z);
		}

		public Ray ScreenPointToRay(Vector3 pos)
		{
			Vector3 p = ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0f));
			return new Ray(p, new Vector3(0f, 0f, 1f));
		}
	}

	public class Canvas : Behaviour
	{
		public bool overrideSorting;

		public Canvas() { }
	}

	/// <summary>Remembers whether Play was called; no particles.</summary>
	public class ParticleSystem : Component
	{
		public bool isPlaying;

		public ParticleSystem() { }

		public void Play() { isPlaying = true; }

		public void Stop() { isPlaying = false; }
	}

	public class TextMesh : Component
	{
		public string text = "";

		public TextMesh() { }
	}
}
