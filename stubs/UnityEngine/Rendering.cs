// Stand-in of the Unity engine's rendering types (TextMesh, Renderer, Material, Texture, Mesh, Camera, Shader, Screen...). Outside code; nothing is drawn: they only hold their values.
using System.Collections.Generic;

namespace UnityEngine
{
	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public float characterSize = 1;
		public int fontSize;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		bool ownMaterial;
		// As in Unity: the first read replaces the shared material with this renderer's own copy.
		public Material material
		{
			get
			{
				if (!ownMaterial) { sharedMaterial = sharedMaterial != null ? new Material(sharedMaterial) : new Material(); ownMaterial = true; }
				return sharedMaterial;
			}
			set { sharedMaterial = value; ownMaterial = true; }
		}
		protected internal override void OnCloned(Component original) { ownMaterial = false; }
		// No mesh data: a 1x1x1 box, scaled.
		public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
	}

	public class Material : Object
	{
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		Dictionary<string, float> floats = new Dictionary<string, float>();
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public Vector2 mainTextureOffset;

		public Material() { }
		public Material(Material source)
		{
			name = source.name;
			colors = new Dictionary<string, Color>(source.colors);
			floats = new Dictionary<string, float>(source.floats);
			textures = new Dictionary<string, Texture>(source.textures);
			mainTextureOffset = source.mainTextureOffset;
		}
		public Color GetColor(string n) => colors.TryGetValue(n, out Color c) ? c : new Color(0, 0, 0, 0);
		public void SetColor(string n, Color c) { colors[n] = c; }
		public float GetFloat(string n) => floats.TryGetValue(n, out float f) ? f : 0;
		public void SetFloat(string n, float f) { floats[n] = f; }
		public Texture GetTexture(string n) => textures.TryGetValue(n, out Texture t) ? t : null;
		public void SetTexture(string n, Texture t) { textures[n] = t; }
		// Nothing sets a texture's tiling: it stays (1, 1).
		public Vector2 GetTextureScale(string n) => Vector2.one;
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
	}

	public enum FilterMode { Point, Bilinear, Trilinear }

	public class Texture : Object
	{
		public int width, height;
		public FilterMode filterMode = FilterMode.Bilinear;
	}

	public class RenderTexture : Texture
	{
		public int depth;
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
		public void Release() { } // no GPU memory to free
	}

	public class TextAsset : Object
	{
		public string text;
		public TextAsset(string text) { this.text = text; }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0], normals = new Vector3[0];
		public int[] triangles = new int[0];
		public Vector2[] uv = new Vector2[0];
		public Color[] colors = new Color[0];
		public Bounds bounds;

		public void Clear()
		{
			vertices = new Vector3[0]; normals = new Vector3[0]; triangles = new int[0]; uv = new Vector2[0]; colors = new Color[0];
		}
		public void RecalculateBounds()
		{
			if (vertices.Length == 0) { bounds = new Bounds(); return; }
			Vector3 min = vertices[0], max = vertices[0];
			foreach (Vector3 v in vertices)
			{
				min = new Vector3(Mathf.Min(min.x, v.x), Mathf.Min(min.y, v.y), Mathf.Min(min.z, v.z));
				max = new Vector3(Mathf.Max(max.x, v.x), Mathf.Max(max.y, v.y), Mathf.Max(max.z, v.z));
			}
			bounds = new Bounds((min + max) * 0.5f, max - min);
		}
		// Each vertex gets the sum of its triangles' (area-weighted) face normals, normalized.
		public void RecalculateNormals()
		{
			normals = new Vector3[vertices.Length];
			for (int i = 0; i + 2 < triangles.Length; i += 3)
			{
				int a = triangles[i], b = triangles[i + 1], c = triangles[i + 2];
				Vector3 n = Vector3.Cross(vertices[b] - vertices[a], vertices[c] - vertices[a]);
				normals[a] += n; normals[b] += n; normals[c] += n;
			}
			for (int i = 0; i < normals.Length; i++) normals[i] = normals[i].normalized;
		}
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		/// <summary>
		/// Reading mesh here returns the shared mesh itself, whereas Unity gives the filter its own
		/// copy on first read, so in this stub an edit through mesh reaches every filter that
		/// shares that mesh.
		/// </summary>
		public Mesh mesh { get => sharedMesh; set => sharedMesh = value; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class MeshCollider : Collider { }

	public enum CameraClearFlags { Skybox, SolidColor, Depth, Nothing }

	public class Camera : Behaviour
	{
		public RenderTexture targetTexture;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
	}

	public static class Shader
	{
		static Dictionary<string, Color> globalColors = new Dictionary<string, Color>();
		public static void SetGlobalColor(string name, Color c) { globalColors[name] = c; }
	}

	public static class Screen
	{
		/// <summary>
		/// Screen reports a fixed 1280x720 with dpi 0 until Set changes them, unlike Unity, which
		/// reports the actual display.
		/// </summary>
		public static int width { get; private set; } = 1280;
		public static int height { get; private set; } = 720;
		public static float dpi { get; private set; }
		internal static void Set(int w, int h, float d) { width = w; height = h; dpi = d; }
	}
}
