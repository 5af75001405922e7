// Stand-in for the Unity engine (GL, Graphics, Material, Shader, Mesh, MeshFilter, renderers, textures, sprites, UnityEngine.Rendering enums): nothing is drawn, but each frame's strips, vertices and meshes are counted. Not the real engine.
using System;
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine.Rendering
{
	public enum BlendMode
	{
		Zero = 0,
		One = 1,
		DstColor = 2,
		SrcColor = 3,
		OneMinusDstColor = 4,
		SrcAlpha = 5,
		OneMinusSrcColor = 6,
		DstAlpha = 7,
		OneMinusDstAlpha = 8,
		SrcAlphaSaturate = 9,
		OneMinusSrcAlpha = 10
	}

	public enum CullMode
	{
		Off = 0,
		Front = 1,
		Back = 2
	}

	public enum CompareFunction
	{
		Disabled = 0,
		Never = 1,
		Less = 2,
		Equal = 3,
		LessEqual = 4,
		Greater = 5,
		NotEqual = 6,
		GreaterEqual = 7,
		Always = 8
	}

	public enum ShadowCastingMode
	{
		Off = 0,
		On = 1,
		TwoSided = 2,
		ShadowsOnly = 3
	}

	public enum BlendOp
	{
		Add = 0,
		Subtract = 1,
		ReverseSubtract = 2,
		Min = 3,
		Max = 4
	}
}

namespace UnityEngine
{
	public enum FilterMode
	{
		Point = 0,
		Bilinear = 1,
		Trilinear = 2
	}

	public enum TextureWrapMode
	{
		Repeat = 0,
		Clamp = 1,
		Mirror = 2,
		MirrorOnce = 3
	}

	public enum TextureFormat
	{
		Alpha8 = 1,
		ARGB4444 = 2,
		RGB24 = 3,
		RGBA32 = 4,
		ARGB32 = 5,
		RGB565 = 7,
		DXT1 = 10,
		DXT5 = 12,
		RGBA4444 = 13,
		BGRA32 = 14,
		ETC_RGB4 = 34,
		ETC2_RGBA8 = 47
	}

	public enum MeshTopology
	{
		Triangles = 0,
		Quads = 2,
		Lines = 3,
		LineStrip = 4,
		Points = 5
	}

	public static class GL
	{
		public const int TRIANGLES = 4;
		public const int TRIANGLE_STRIP = 5;
		public const int QUADS = 7;
		public const int LINES = 1;
		public const int LINE_STRIP = 2;

		// counts of the last completed frame, and the running counts of the frame in progress
		public static int StripsLastFrame { get; private set; }
		public static int VerticesLastFrame { get; private set; }
		public static int StripsThisFrame { get; private set; }
		public static int VerticesThisFrame { get; private set; }

		static Matrix4x4 s_Modelview = Matrix4x4.identity;
		static Matrix4x4 s_Projection = Matrix4x4.identity;
		static readonly Stack<Matrix4x4[]> s_Stack = new Stack<Matrix4x4[]>();
		static int s_Mode = -1;

		public static bool wireframe { get; set; }
		public static bool invertCulling { get; set; }
		public static bool sRGBWrite { get; set; }

		public static Matrix4x4 modelview
		{
			get { return s_Modelview; }
			set { s_Modelview = value; }
		}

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

		public static void Begin(int mode)
		{
			s_Mode = mode;
			StripsThisFrame++;
		}

		public static void End() { s_Mode = -1; }

		public static void Vertex3(float x, float y, float z) { VerticesThisFrame++; }
		public static void Vertex(Vector3 v) { VerticesThisFrame++; }
		public static void TexCoord2(float x, float y) { }
		public static void TexCoord3(float x, float y, float z) { }
		public static void TexCoord(Vector3 v) { }
		public static void MultiTexCoord2(int unit, float x, float y) { }
		public static void MultiTexCoord3(int unit, float x, float y, float z) { }
		public static void MultiTexCoord(int unit, Vector3 v) { }
		public static void Color(Color c) { }
		public static void Color(Color32 c) { }

		// Unity's MultMatrix sets the model matrix (it does not multiply)
		public static void MultMatrix(Matrix4x4 m) { s_Modelview = m; }
		public static void LoadIdentity() { s_Modelview = Matrix4x4.identity; }
		public static void LoadOrtho() { s_Projection = Matrix4x4.Ortho(0f, 1f, 0f, 1f, -1f, 100f); s_Modelview = Matrix4x4.identity; }
		public static void LoadPixelMatrix() { s_Projection = Matrix4x4.Ortho(0f, Screen.width, 0f, Screen.height, -1f, 100f); s_Modelview = Matrix4x4.identity; }
		public static void LoadPixelMatrix(float left, float right, float bottom, float top) { s_Projection = Matrix4x4.Ortho(left, right, bottom, top, -1f, 100f); s_Modelview = Matrix4x4.identity; }
		public static void LoadProjectionMatrix(Matrix4x4 mat) { s_Projection = mat; }
		public static Matrix4x4 GetGPUProjectionMatrix(Matrix4x4 proj, bool renderIntoTexture) { return proj; }

		public static void PushMatrix() { s_Stack.Push(new[] { s_Modelview, s_Projection }); }

		public static void PopMatrix()
		{
			if (s_Stack.Count == 0) return;
			Matrix4x4[] top = s_Stack.Pop();
			s_Modelview = top[0];
			s_Projection = top[1];
		}

		public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor) { }
		public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor, float depth) { }
		public static void ClearWithSkybox(bool clearDepth, Camera camera) { }
		public static void Viewport(Rect pixelRect) { }
		public static void Flush() { }
		public static void InvalidateState() { }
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

		public static void DrawMesh(Mesh mesh, Vector3 position, Quaternion rotation, Material material, int layer) { MeshesThisFrame++; }
		public static void DrawMesh(Mesh mesh, Vector3 position, Quaternion rotation, Material material, int layer, Camera camera) { MeshesThisFrame++; }
		public static void DrawMesh(Mesh mesh, Vector3 position, Quaternion rotation, Material material, int layer, Camera camera, int submeshIndex) { MeshesThisFrame++; }
		public static void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int layer) { MeshesThisFrame++; }
		public static void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int layer, Camera camera) { MeshesThisFrame++; }
		public static void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int layer, Camera camera, int submeshIndex) { MeshesThisFrame++; }
		public static void DrawMeshNow(Mesh mesh, Vector3 position, Quaternion rotation) { MeshesThisFrame++; }
		public static void DrawMeshNow(Mesh mesh, Vector3 position, Quaternion rotation, int materialIndex) { MeshesThisFrame++; }
		public static void DrawMeshNow(Mesh mesh, Matrix4x4 matrix) { MeshesThisFrame++; }
		public static void DrawMeshNow(Mesh mesh, Matrix4x4 matrix, int materialIndex) { MeshesThisFrame++; }
		public static void DrawTexture(Rect screenRect, Texture texture) { }
		public static void DrawTexture(Rect screenRect, Texture texture, Material mat) { }
		public static void Blit(Texture source, RenderTexture dest) { }
		public static void Blit(Texture source, RenderTexture dest, Material mat) { }
	}

	public sealed class Shader : Object
	{
		static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();
		static readonly Dictionary<string, int> s_Ids = new Dictionary<string, int>();

		Shader() { }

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

		public static int PropertyToID(string name)
		{
			int id;
			if (!s_Ids.TryGetValue(name, out id)) { id = s_Ids.Count + 1; s_Ids[name] = id; }
			return id;
		}

		internal static string NameOfID(int id)
		{
			foreach (KeyValuePair<string, int> kv in s_Ids) if (kv.Value == id) return kv.Key;
			return "#" + id;
		}

		internal static void ResetState() { s_Shaders.Clear(); }

		public bool isSupported { get { return true; } }
		public int renderQueue { get { return 2000; } }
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

		public Material(string contents) { name = ""; }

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

		public void CopyPropertiesFromMaterial(Material mat) { Shader s = m_Shader; CopyFrom(mat); m_Shader = s; }

		internal override Object CloneObject()
		{
			Material m = new Material(this);
			m.name = name + "(Clone)";
			return m;
		}

		public Shader shader { get { return m_Shader; } set { m_Shader = value; } }
		public int renderQueue { get; set; } = -1;
		public int passCount { get { return 1; } }
		public string[] shaderKeywords { get { return new List<string>(m_Keywords).ToArray(); } set { m_Keywords = new HashSet<string>(value); } }

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }

		public bool HasProperty(string name)
		{
			return m_Colors.ContainsKey(name) || m_Floats.ContainsKey(name) || m_Vectors.ContainsKey(name) || m_Textures.ContainsKey(name);
		}

		public bool HasProperty(int nameID) { return HasProperty(Shader.NameOfID(nameID)); }

		public void SetColor(string name, Color value) { m_Colors[name] = value; }
		public void SetColor(int nameID, Color value) { SetColor(Shader.NameOfID(nameID), value); }

		public Color GetColor(string name)
		{
			Color c;
			return m_Colors.TryGetValue(name, out c) ? c : UnityEngine.Color.white;
		}

		public Color GetColor(int nameID) { return GetColor(Shader.NameOfID(nameID)); }

		public void SetFloat(string name, float value) { m_Floats[name] = value; }
		public void SetFloat(int nameID, float value) { SetFloat(Shader.NameOfID(nameID), value); }

		public float GetFloat(string name)
		{
			float f;
			return m_Floats.TryGetValue(name, out f) ? f : 0f;
		}

		public float GetFloat(int nameID) { return GetFloat(Shader.NameOfID(nameID)); }

		public void SetInt(string name, int value) { m_Floats[name] = value; }
		public void SetInt(int nameID, int value) { SetInt(Shader.NameOfID(nameID), value); }
		public int GetInt(string name) { return (int)GetFloat(name); }
		public int GetInt(int nameID) { return GetInt(Shader.NameOfID(nameID)); }

		public void SetVector(string name, Vector4 value) { m_Vectors[name] = value; }
		public void SetVector(int nameID, Vector4 value) { SetVector(Shader.NameOfID(nameID), value); }

		public Vector4 GetVector(string name)
		{
			Vector4 v;
			return m_Vectors.TryGetValue(name, out v) ? v : Vector4.zero;
		}

		public Vector4 GetVector(int nameID) { return GetVector(Shader.NameOfID(nameID)); }

		public void SetTexture(string name, Texture value) { m_Textures[name] = value; }
		public void SetTexture(int nameID, Texture value) { SetTexture(Shader.NameOfID(nameID), value); }

		public Texture GetTexture(string name)
		{
			Texture t;
			return m_Textures.TryGetValue(name, out t) ? t : null;
		}

		public Texture GetTexture(int nameID) { return GetTexture(Shader.NameOfID(nameID)); }

		public void SetTextureOffset(string name, Vector2 value) { m_Offsets[name] = value; }
		public void SetTextureOffset(int nameID, Vector2 value) { SetTextureOffset(Shader.NameOfID(nameID), value); }

		public Vector2 GetTextureOffset(string name)
		{
			Vector2 v;
			return m_Offsets.TryGetValue(name, out v) ? v : Vector2.zero;
		}

		public Vector2 GetTextureOffset(int nameID) { return GetTextureOffset(Shader.NameOfID(nameID)); }

		public void SetTextureScale(string name, Vector2 value) { m_Scales[name] = value; }
		public void SetTextureScale(int nameID, Vector2 value) { SetTextureScale(Shader.NameOfID(nameID), value); }

		public Vector2 GetTextureScale(string name)
		{
			Vector2 v;
			return m_Scales.TryGetValue(name, out v) ? v : Vector2.one;
		}

		public Vector2 GetTextureScale(int nameID) { return GetTextureScale(Shader.NameOfID(nameID)); }

		public void EnableKeyword(string keyword) { m_Keywords.Add(keyword); }
		public void DisableKeyword(string keyword) { m_Keywords.Remove(keyword); }
		public bool IsKeywordEnabled(string keyword) { return m_Keywords.Contains(keyword); }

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

		public string indexFormat { get; set; }

		public int vertexCount { get { return m_Vertices.Length; } }
		public int subMeshCount { get; set; } = 1;

		public Vector3[] vertices
		{
			get { return (Vector3[])m_Vertices.Clone(); }
			set { m_Vertices = value == null ? new Vector3[0] : (Vector3[])value.Clone(); }
		}

		public Vector3[] normals
		{
			get { return (Vector3[])m_Normals.Clone(); }
			set { m_Normals = value == null ? new Vector3[0] : (Vector3[])value.Clone(); }
		}

		public Vector4[] tangents
		{
			get { return (Vector4[])m_Tangents.Clone(); }
			set { m_Tangents = value == null ? new Vector4[0] : (Vector4[])value.Clone(); }
		}

		public Vector2[] uv
		{
			get { return (Vector2[])m_Uv.Clone(); }
			set { m_Uv = value == null ? new Vector2[0] : (Vector2[])value.Clone(); }
		}

		public Vector2[] uv2
		{
			get { return (Vector2[])m_Uv2.Clone(); }
			set { m_Uv2 = value == null ? new Vector2[0] : (Vector2[])value.Clone(); }
		}

		public Color[] colors
		{
			get { return (Color[])m_Colors.Clone(); }
			set { m_Colors = value == null ? new Color[0] : (Color[])value.Clone(); }
		}

		public Color32[] colors32
		{
			get
			{
				Color32[] r = new Color32[m_Colors.Length];
				for (int i = 0; i < r.Length; i++) r[i] = m_Colors[i];
				return r;
			}
			set
			{
				m_Colors = new Color[value == null ? 0 : value.Length];
				for (int i = 0; i < m_Colors.Length; i++) m_Colors[i] = value[i];
			}
		}

		public int[] triangles
		{
			get { return (int[])m_Triangles.Clone(); }
			set { m_Triangles = value == null ? new int[0] : (int[])value.Clone(); }
		}

		public void SetVertices(List<Vector3> inVertices) { vertices = inVertices.ToArray(); }
		public void SetNormals(List<Vector3> inNormals) { normals = inNormals.ToArray(); }
		public void SetUVs(int channel, List<Vector2> uvs) { if (channel == 0) uv = uvs.ToArray(); else if (channel == 1) uv2 = uvs.ToArray(); }
		public void SetColors(List<Color> inColors) { colors = inColors.ToArray(); }
		public void SetTriangles(int[] triangles, int submesh) { this.triangles = triangles; }
		public void SetTriangles(List<int> triangles, int submesh) { this.triangles = triangles.ToArray(); }
		public int[] GetTriangles(int submesh) { return triangles; }
		public void SetIndices(int[] indices, MeshTopology topology, int submesh) { triangles = indices; }
		public int[] GetIndices(int submesh) { return triangles; }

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

		public void RecalculateBounds() { }
		public void RecalculateTangents() { }
		public void MarkDynamic() { }
		public void UploadMeshData(bool markNoLongerReadable) { }
	}

	public sealed class MeshFilter : Component
	{
		Mesh m_Mesh;
		[NonSerialized] bool m_Instanced;

		public Mesh sharedMesh
		{
			get { return m_Mesh; }
			set { m_Mesh = value; m_Instanced = false; }
		}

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
		bool m_Enabled = true;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public int sortingLayerID { get; set; }
		public bool receiveShadows { get; set; } = true;
		public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;
		public bool isVisible { get { return m_Enabled && gameObject.activeInHierarchy; } }
		public int rendererPriority { get; set; }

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

		public Material[] sharedMaterials
		{
			get { return (Material[])m_Materials.Clone(); }
			set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); m_Instance = null; }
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

		public Material[] materials
		{
			get
			{
				for (int i = 0; i < m_Materials.Length; i++)
				{
					if (i == 0) { Material unused = material; continue; }
					if (m_Materials[i] != null && !m_Materials[i].name.EndsWith(" (Instance)"))
					{
						Material copy = new Material(m_Materials[i]);
						copy.name = m_Materials[i].name + " (Instance)";
						m_Materials[i] = copy;
					}
				}
				return (Material[])m_Materials.Clone();
			}
			set { sharedMaterials = value; if (m_Materials.Length > 0) m_Instance = m_Materials[0]; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		public bool flipX { get; set; }
		public bool flipY { get; set; }
		public Vector2 size { get; set; } = Vector2.one;
		public SpriteDrawMode drawMode { get; set; }
	}

	public enum SpriteDrawMode
	{
		Simple = 0,
		Sliced = 1,
		Tiled = 2
	}

	public class Texture : Object
	{
		internal int m_Width;
		internal int m_Height;

		public virtual int width { get { return m_Width; } set { m_Width = value; } }
		public virtual int height { get { return m_Height; } set { m_Height = value; } }
		public TextureWrapMode wrapMode { get; set; }
		public TextureWrapMode wrapModeU { get { return wrapMode; } set { wrapMode = value; } }
		public TextureWrapMode wrapModeV { get { return wrapMode; } set { wrapMode = value; } }
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
		public int anisoLevel { get; set; } = 1;
		public float mipMapBias { get; set; }
		public Vector2 texelSize { get { return new Vector2(m_Width > 0 ? 1f / m_Width : 0f, m_Height > 0 ? 1f / m_Height : 0f); } }
	}

	public sealed class Texture2D : Texture
	{
		Color[] m_Pixels;
		public TextureFormat format { get; private set; }
		public int mipmapCount { get { return 1; } }

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			m_Width = width;
			m_Height = height;
			format = textureFormat;
			m_Pixels = new Color[Math.Max(0, width * height)];
			name = "";
		}

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear) : this(width, height, textureFormat, mipChain) { }

		public static Texture2D whiteTexture { get { Texture2D t = new Texture2D(4, 4); t.SetPixels(Fill(16, Color.white)); return t; } }
		public static Texture2D blackTexture { get { Texture2D t = new Texture2D(4, 4); t.SetPixels(Fill(16, Color.black)); return t; } }

		static Color[] Fill(int n, Color c)
		{
			Color[] a = new Color[n];
			for (int i = 0; i < n; i++) a[i] = c;
			return a;
		}

		public Color GetPixel(int x, int y)
		{
			if (m_Width == 0 || m_Height == 0) return Color.clear;
			x = Mathf.Clamp(x, 0, m_Width - 1);
			y = Mathf.Clamp(y, 0, m_Height - 1);
			return m_Pixels[y * m_Width + x];
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (x < 0 || y < 0 || x >= m_Width || y >= m_Height) return;
			m_Pixels[y * m_Width + x] = color;
		}

		public Color[] GetPixels() { return (Color[])m_Pixels.Clone(); }
		public void SetPixels(Color[] colors) { if (colors != null && colors.Length == m_Pixels.Length) m_Pixels = (Color[])colors.Clone(); }

		public Color32[] GetPixels32()
		{
			Color32[] r = new Color32[m_Pixels.Length];
			for (int i = 0; i < r.Length; i++) r[i] = m_Pixels[i];
			return r;
		}

		public void SetPixels32(Color32[] colors)
		{
			if (colors == null || colors.Length != m_Pixels.Length) return;
			for (int i = 0; i < colors.Length; i++) m_Pixels[i] = colors[i];
		}

		public Color GetPixelBilinear(float u, float v) { return GetPixel((int)(u * m_Width), (int)(v * m_Height)); }

		public void Apply() { }
		public void Apply(bool updateMipmaps) { }
		public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }

		public bool Resize(int width, int height)
		{
			m_Width = width;
			m_Height = height;
			m_Pixels = new Color[Math.Max(0, width * height)];
			return true;
		}

		// Reads the size from a PNG header; pixels are not decoded.
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 24 || data[0] != 0x89 || data[1] != (byte)'P' || data[2] != (byte)'N' || data[3] != (byte)'G')
				return false;
			int w = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
			int h = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			Resize(w, h);
			return true;
		}

		public bool LoadImage(byte[] data, bool markNonReadable) { return LoadImage(data); }

		public byte[] EncodeToPNG() { return new byte[0]; }
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) { m_Width = width; m_Height = height; name = ""; }
		public static RenderTexture active { get; set; }
		public bool Create() { return true; }
		public void Release() { }
	}

	public sealed class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Rect textureRect { get { return rect; } }
		public Vector2 pivot { get; private set; }
		public float pixelsPerUnit { get; private set; } = 100f;
		public Vector4 border { get; private set; }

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

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType, Vector4 border)
		{
			Sprite s = Create(texture, rect, pivot, pixelsPerUnit);
			s.border = border;
			return s;
		}
	}

	public enum SpriteMeshType
	{
		FullRect = 0,
		Tight = 1
	}
}
