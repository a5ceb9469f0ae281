// Stand-in for Unity's rendering: cameras, renderers, materials, textures, meshes, lights and
// particles are plain holders of their values; nothing is drawn. Missing art is a blank placeholder.
namespace UnityEngine
{
	/// <summary>
	/// Materials, meshes, renderers, cameras and lights hold plain field values that scripts set
	/// and read, and a camera turns a screen point into a ray from its field of view and Screen's
	/// size.
	/// </summary>
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public class Texture : Object { public int width = 1, height = 1; }
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}
	public class RenderTexture : Texture { }
	public class Shader : Object
	{
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public int renderQueue = 2000;
		private readonly System.Collections.Generic.Dictionary<string, object> values = new System.Collections.Generic.Dictionary<string, object>();
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; color = source.color; mainTexture = source.mainTexture; renderQueue = source.renderQueue; }
		public void SetTexture(string property, Texture texture) { values[property] = texture; }
		public void SetTextureOffset(string property, Vector2 offset) { values[property + "_ST"] = offset; if (property == "_MainTex") mainTextureOffset = offset; }
		public void SetColor(string property, Color c) { values[property] = c; if (property == "_Color") color = c; }
		public Color GetColor(string property) { return values.TryGetValue(property, out object v) ? (Color)v : color; }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];
		public Vector2[] uv = new Vector2[0];
		public Vector3[] normals = new Vector3[0];
		public int subMeshCount = 1;
		public Bounds bounds;
		public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; uv = new Vector2[0]; }
		/// <summary>
		/// Ignores the submesh index and returns every triangle, while Unity returns only the given
		/// submesh's.
		/// </summary>
		public int[] GetTriangles(int submesh) { return triangles; }
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		public Mesh mesh { get { return sharedMesh ?? (sharedMesh = new Mesh()); } set { sharedMesh = value; } }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] sharedMaterials = new Material[0];
		public Material sharedMaterial { get { return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; } set { sharedMaterials = new[] { value }; } }
		/// <summary>
		/// Returns the shared material itself, so changes reach every user of it, unlike Unity,
		/// which first gives the renderer its own copy.
		/// </summary>
		public Material material { get { if (sharedMaterial == null) sharedMaterial = new Material((Shader)null); return sharedMaterial; } set { sharedMaterial = value; } }
		public Material[] materials { get { return sharedMaterials; } set { sharedMaterials = value; } }
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh; }
	public class LineRenderer : Renderer { }
	public class TrailRenderer : Renderer { public float time = 5f; }
	public class ParticleRenderer : Renderer { }

	public class ParticleEmitter : Component { public bool emit = true; public float minSize, maxSize, minEnergy, maxEnergy; public void Emit() { } public void ClearParticles() { } }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float depth;
		public float[] layerCullDistances = new float[32];
		public static Camera main { get { GameObject g = GameObject.FindGameObjectWithTag("MainCamera"); return g == null ? null : g.GetComponent<Camera>(); } }
		/// <summary>The ray from the camera through the screen point (pixels from the lower left), by the vertical field of view and the screen's aspect.</summary>
		public Ray ScreenPointToRay(Vector3 p)
		{
			float tan = (float)System.Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
			Vector3 local = new Vector3((2f * p.x / Screen.width - 1f) * tan * Screen.width / Screen.height, (2f * p.y / Screen.height - 1f) * tan, 1f);
			return new Ray(transform.position, transform.rotation * local);
		}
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
	}


}
