// Stand-in for the Unity engine (GL, Graphics, Material, Shader, Mesh, MeshFilter, renderers, textures, sprites, UnityEngine.Rendering enums): nothing is drawn, but each frame's strips, vertices and meshes are counted. Not the real engine.
using System;
using System.Collections.Generic;

namespace UnityEngine.Rendering
{
	public enum BlendMode
	{
		Zero = 0,
		SrcAlpha = 5,
		OneMinusSrcAlpha = 10
	}

	public enum CullMode
	{
		Off = 0
	}
}

namespace UnityEngine
{
	public enum TextureFormat
	{
		RGBA32 = 4
	}

	public static class GL
	{
		public const int TRIANGLE_STRIP = 5;

		// counts of the last completed frame, and the running counts of the frame in progress
		public static int StripsLastFrame { get; private set; }
		public static int VerticesLastFrame { get; private set; }
		public static int StripsThisFrame { get; private set; }
		public static int VerticesThisFrame { get; private set; }

		static Matrix4x4 s_Modelview = Matrix4x4.identity;
		static Matrix4x4 s_Projection = Matrix4x4.identity;
		static readonly Stack<Matrix4x4[]> s_Stack = new Stack<Matrix4x4[]>();
		static int s_Mode = -1;

		internal static void RollCounters()
		{
			StripsLastFrame = StripsThisFrame;
			VerticesLastFrame = VerticesThisFrame;
			StripsThisFrame = 0;
			VerticesThisFrame = 0;
		}

		internal static void ResetCounters()
		{
			StripsLastFrame = VerticesLastFrame = StripsThisFrame = VerticesThisFrame = 0;
			s_Modelview = Matrix4x4.identity;
			s_Projection = Matrix4x4.identity;
			s_Stack.Clear();
			s_Mode = -1;
		}

		/// <summary>
		/// Any mode, not only TRIANGLE_STRIP, just adds one to the strip count here, whereas Unity
		/// starts a primitive for drawing.
		/// </summary>
		public static void Begin(int mode)
		{
			s_Mode = mode;
			StripsThisFrame++;
		}

		public static void End() { s_Mode = -1; }

		/// <summary>
		/// Vertices are only counted, and texture coordinates and colours are discarded, whereas
		/// Unity's GL sends them to the GPU.
		/// </summary>
		public static void Vertex3(float x, float y, float z) { VerticesThisFrame++; }
		public static void TexCoord2(float x, float y) { }
		public static void Color(Color c) { }

		// Unity's MultMatrix sets the model matrix (it does not multiply)
		public static void MultMatrix(Matrix4x4 m) { s_Modelview = m; }

		public static void PushMatrix() { s_Stack.Push(new[] { s_Modelview, s_Projection }); }

		public static void PopMatrix()
		{
			if (s_Stack.Count == 0) return;
			Matrix4x4[] top = s_Stack.Pop();
			s_Modelview = top[0];
			s_Projection = top[1];
		}
	}

	public static class Graphics
	{
		public static int MeshesLastFrame { get; private set; }
		public static int MeshesThisFrame { get; private set; }

		internal static void RollCounters()
		{
			MeshesLastFrame = MeshesThisFrame;
			MeshesThisFrame = 0;
		}

		internal static void ResetCounters() { MeshesLastFrame = MeshesThisFrame = 0; }

		/// <summary>
		/// Both calls only add one to the frame's mesh count and draw nothing, whereas Unity
		/// renders the mesh.
		/// </summary>
		public static void DrawMesh(Mesh mesh, Vector3 position, Quaternion rotation, Material material, int layer) { MeshesThisFrame++; }
		public static void DrawMeshNow(Mesh mesh, Vector3 position, Quaternion rotation) { MeshesThisFrame++; }
	}

	public sealed class Shader : Object
	{
		static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

		Shader() { }

		/// <summary>
		/// Any name gives a shader here, created on first request and cached, whereas Unity returns
		/// null for a shader name it cannot find.
		/// </summary>
		public static Shader Find(string name)
		{
			Shader s;
			if (!s_Shaders.TryGetValue(name, out s) || !IsAlive(s))
			{
				s = new Shader();
				s.name = name;
				s_Shaders[name] = s;
			}
			return s;
		}

		internal static void ResetState() { s_Shaders.Clear(); }
	}

	public class Material : Object
	{
		Shader m_Shader;
		Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
		Dictionary<string, float> m_Floats = new Dictionary<string, float>();
		Dictionary<string, Vector4> m_Vectors = new Dictionary<string, Vector4>();
		Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
		Dictionary<string, Vector2> m_Offsets = new Dictionary<string, Vector2>();
		Dictionary<string, Vector2> m_Scales = new Dictionary<string, Vector2>();
		HashSet<string> m_Keywords = new HashSet<string>();

		public Material(Shader shader)
		{
			m_Shader = shader;
			name = "";
		}

		public Material(Material source)
		{
			CopyFrom(source);
			name = source.name;
		}

		void CopyFrom(Material source)
		{
			m_Shader = source.m_Shader;
			m_Colors = new Dictionary<string, Color>(source.m_Colors);
			m_Floats = new Dictionary<string, float>(source.m_Floats);
			m_Vectors = new Dictionary<string, Vector4>(source.m_Vectors);
			m_Textures = new Dictionary<string, Texture>(source.m_Textures);
			m_Offsets = new Dictionary<string, Vector2>(source.m_Offsets);
			m_Scales = new Dictionary<string, Vector2>(source.m_Scales);
			m_Keywords = new HashSet<string>(source.m_Keywords);
			renderQueue = source.renderQueue;
			hideFlags = source.hideFlags;
		}

		internal override Object CloneObject()
		{
			Material m = new Material(this);
			m.name = name + "(Clone)";
			return m;
		}

		public int renderQueue { get; set; } = -1;

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }

		public void SetColor(string name, Color value) { m_Colors[name] = value; }

		public Color GetColor(string name)
		{
			Color c;
			return m_Colors.TryGetValue(name, out c) ? c : UnityEngine.Color.white;
		}

		public void SetInt(string name, int value) { m_Floats[name] = value; }

		public void SetTexture(string name, Texture value) { m_Textures[name] = value; }

		public void SetTextureOffset(string name, Vector2 value) { m_Offsets[name] = value; }

		public Vector2 GetTextureOffset(string name)
		{
			Vector2 v;
			return m_Offsets.TryGetValue(name, out v) ? v : Vector2.zero;
		}

		/// <summary>
		/// This stub activates nothing and always returns true, whereas Unity sets up the pass for
		/// immediate drawing and returns false when it cannot.
		/// </summary>
		public bool SetPass(int pass) { return true; }
	}

	public sealed class Mesh : Object
	{
		Vector3[] m_Vertices = new Vector3[0];
		Vector3[] m_Normals = new Vector3[0];
		Vector4[] m_Tangents = new Vector4[0];
		Vector2[] m_Uv = new Vector2[0];
		Vector2[] m_Uv2 = new Vector2[0];
		Color[] m_Colors = new Color[0];
		int[] m_Triangles = new int[0];

		public Mesh() { name = ""; }

		public Vector3[] vertices
		{
			get { return (Vector3[])m_Vertices.Clone(); }
			set { m_Vertices = value == null ? new Vector3[0] : (Vector3[])value.Clone(); }
		}

		public Vector2[] uv
		{
			get { return (Vector2[])m_Uv.Clone(); }
			set { m_Uv = value == null ? new Vector2[0] : (Vector2[])value.Clone(); }
		}

		public Color[] colors
		{
			get { return (Color[])m_Colors.Clone(); }
			set { m_Colors = value == null ? new Color[0] : (Color[])value.Clone(); }
		}

		public int[] triangles
		{
			get { return (int[])m_Triangles.Clone(); }
			// Indices are stored without checking them against the vertex count, whereas Unity
			// logs an error for indices that point past the vertices and rejects them.
			set { m_Triangles = value == null ? new int[0] : (int[])value.Clone(); }
		}

		public void Clear() { Clear(true); }

		public void Clear(bool keepVertexLayout)
		{
			m_Vertices = new Vector3[0];
			m_Normals = new Vector3[0];
			m_Tangents = new Vector4[0];
			m_Uv = new Vector2[0];
			m_Uv2 = new Vector2[0];
			m_Colors = new Color[0];
			m_Triangles = new int[0];
		}

		public void RecalculateNormals()
		{
			Vector3[] n = new Vector3[m_Vertices.Length];
			for (int i = 0; i + 2 < m_Triangles.Length; i += 3)
			{
				int a = m_Triangles[i], b = m_Triangles[i + 1], c = m_Triangles[i + 2];
				if (a >= n.Length || b >= n.Length || c >= n.Length) continue;
				Vector3 face = Vector3.Cross(m_Vertices[b] - m_Vertices[a], m_Vertices[c] - m_Vertices[a]);
				n[a] += face; n[b] += face; n[c] += face;
			}
			for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
			m_Normals = n;
		}
	}

	public sealed class MeshFilter : Component
	{
		Mesh m_Mesh;
		[NonSerialized] bool m_Instanced;

		// Like Unity: the first get gives this filter its own copy of the shared mesh (or a new empty mesh).
		public Mesh mesh
		{
			get
			{
				if (!m_Instanced || m_Mesh == null)
				{
					m_Mesh = m_Mesh == null ? new Mesh() : (Mesh)m_Mesh.CloneObject();
					if (m_Mesh.name.EndsWith("(Clone)")) m_Mesh.name = m_Mesh.name.Substring(0, m_Mesh.name.Length - 7) + " Instance";
					m_Instanced = true;
				}
				return m_Mesh;
			}
			set { m_Mesh = value; m_Instanced = true; }
		}
	}

	public class Renderer : Component
	{
		Material[] m_Materials = new Material[0];
		[NonSerialized] Material m_Instance;

		public int sortingOrder { get; set; }

		public Material sharedMaterial
		{
			get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
			set
			{
				if (m_Materials.Length == 0) m_Materials = new Material[1];
				m_Materials[0] = value;
				m_Instance = null;
			}
		}

		// Like Unity: the first get replaces the shared material with this renderer's own copy.
		public Material material
		{
			get
			{
				Material shared = sharedMaterial;
				if (shared == null) return null;
				if (!ReferenceEquals(m_Instance, shared))
				{
					m_Instance = new Material(shared);
					m_Instance.name = shared.name + " (Instance)";
					m_Materials[0] = m_Instance;
				}
				return m_Instance;
			}
			set
			{
				sharedMaterial = value;
				m_Instance = value;
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
	}

	public class Texture : Object
	{
		internal int m_Width;
		internal int m_Height;
	}

	public sealed class Texture2D : Texture
	{
		Color[] m_Pixels;
		public TextureFormat format { get; private set; }

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			m_Width = width;
			m_Height = height;
			format = textureFormat;
			m_Pixels = new Color[Math.Max(0, width * height)];
			name = "";
		}
	}

	public sealed class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }
		public float pixelsPerUnit { get; private set; } = 100f;

		// stand-in ctor: a blank sprite where art is missing
		public Sprite(string name = "Sprite")
		{
			this.name = name;
		}

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return Create(texture, rect, pivot, 100f);
		}

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			Sprite s = new Sprite(texture != null ? texture.name : "Sprite");
			s.texture = texture;
			s.rect = rect;
			s.pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height);
			s.pixelsPerUnit = pixelsPerUnit;
			return s;
		}
	}
}
