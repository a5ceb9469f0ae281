// Stand-in for Unity's rendering: cameras, renderers, materials, textures, meshes, lights and
// particles are plain holders of their values; nothing is drawn. Missing art is a blank placeholder.
namespace UnityEngine
{
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Texture : Object { public int width = 1, height = 1; }
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}
	public class RenderTexture : Texture { }
	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Vector2 mainTextureScale = Vector2.one;
		public int renderQueue = 2000;
		private readonly System.Collections.Generic.Dictionary<string, object> values = new System.Collections.Generic.Dictionary<string, object>();
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; color = source.color; mainTexture = source.mainTexture; renderQueue = source.renderQueue; }
		public void SetTexture(string property, Texture texture) { values[property] = texture; }
		public Texture GetTexture(string property) { return values.TryGetValue(property, out object v) ? v as Texture : null; }
		public void SetTextureOffset(string property, Vector2 offset) { values[property + "_ST"] = offset; if (property == "_MainTex") mainTextureOffset = offset; }
		public Vector2 GetTextureOffset(string property) { return values.TryGetValue(property + "_ST", out object v) ? (Vector2)v : Vector2.zero; }
		public void SetColor(string property, Color c) { values[property] = c; if (property == "_Color") color = c; }
		public Color GetColor(string property) { return values.TryGetValue(property, out object v) ? (Color)v : color; }
		public void SetFloat(string property, float f) { values[property] = f; }
		public float GetFloat(string property) { return values.TryGetValue(property, out object v) ? (float)v : 0f; }
		public bool HasProperty(string property) { return true; }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];
		public Vector2[] uv = new Vector2[0];
		public Vector3[] normals = new Vector3[0];
		public Vector4[] tangents = new Vector4[0];
		public Color[] colors = new Color[0];
		public int subMeshCount = 1;
		public Bounds bounds;
		public int vertexCount { get { return vertices.Length; } }
		public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; uv = new Vector2[0]; }
		public void RecalculateBounds() { }
		public void RecalculateNormals() { }
		public int[] GetTriangles(int submesh) { return triangles; }
		public void SetTriangles(int[] t, int submesh) { triangles = t; }
		public void Optimize() { }
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		public Mesh mesh { get { return sharedMesh ?? (sharedMesh = new Mesh()); } set { sharedMesh = value; } }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public bool castShadows = true;
		public bool receiveShadows = true;
		public Material[] sharedMaterials = new Material[0];
		public Material sharedMaterial { get { return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; } set { sharedMaterials = new[] { value }; } }
		public Material material { get { if (sharedMaterial == null) sharedMaterial = new Material((Shader)null); return sharedMaterial; } set { sharedMaterial = value; } }
		public Material[] materials { get { return sharedMaterials; } set { sharedMaterials = value; } }
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		public bool isVisible { get { return enabled; } }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh; }
	public class LineRenderer : Renderer { }
	public class TrailRenderer : Renderer { public float time = 5f; }
	public class ParticleRenderer : Renderer { }

	public class ParticleEmitter : Component { public bool emit = true; public float minSize, maxSize, minEnergy, maxEnergy; public void Emit() { } public void ClearParticles() { } }
	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public bool enableEmission = true;
		public bool loop = true;
		public float startSize = 1f, startSpeed = 5f, duration = 5f;
		public float emissionRate = 10f;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Clear() { }
		public void Emit(int count) { }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float depth;
		public int cullingMask = -1;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float[] layerCullDistances = new float[32];
		public bool layerCullSpherical;
		public Rect rect = new Rect(0, 0, 1, 1);
		public RenderTexture targetTexture;
		public Color backgroundColor = Color.black;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		public static Camera main { get { GameObject g = GameObject.FindGameObjectWithTag("MainCamera"); return g == null ? null : g.GetComponent<Camera>(); } }
		public static Camera current { get { return main; } }
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(transform.position, transform.forward); }
		public Vector3 WorldToScreenPoint(Vector3 p) { Vector3 v = WorldToViewportPoint(p); return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z); }
		public Vector3 WorldToViewportPoint(Vector3 p) { Vector3 l = transform.InverseTransformPoint(p); return new Vector3(0.5f + l.x / 2f, 0.5f + l.y / 2f, l.z); }
		public Vector3 ScreenToWorldPoint(Vector3 p) { return transform.TransformPoint(new Vector3(p.x / Screen.width - 0.5f, p.y / Screen.height - 0.5f, p.z)); }
		public Vector3 ViewportToWorldPoint(Vector3 p) { return transform.TransformPoint(new Vector3(p.x - 0.5f, p.y - 0.5f, p.z)); }
		public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z); }
	}

	public enum LightType { Spot, Directional, Point }
	public class Light : Behaviour { public Color color = Color.white; public float intensity = 1f; public float range = 10f; public LightType type = LightType.Point; }
	public class LensFlare : Behaviour { public float brightness = 1f; public Color color = Color.white; }
	public class Skybox : Behaviour { public Material material; }
	public class GUILayer : Behaviour { }
	public class Projector : Behaviour { public Material material; }

	public static class RenderSettings
	{
		public static Color ambientLight = Color.gray;
		public static bool fog;
		public static Color fogColor = Color.gray;
		public static float fogDensity;
		public static Material skybox;
	}

	public static class QualitySettings
	{
		public static int vSyncCount;
		public static int antiAliasing;
		public static void SetQualityLevel(int index) { }
	}

	public static class Resources
	{
		public static Object Load(string path) { return null; }
		public static T Load<T>(string path) where T : Object { return null; }
		public static void UnloadUnusedAssets() { }
	}
}
