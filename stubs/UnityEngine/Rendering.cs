// Part of the stand-in for the Unity engine: cameras, renderers, materials, shaders, meshes, particles, layers; nothing is drawn.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }
	public enum RenderingPath { UsePlayerSettings = -1, VertexLit = 0, Forward = 1 }
	public enum RenderTextureFormat { ARGB32 = 0, Default = 7 }

	public class Camera : Behaviour
	{
		float? fixedAspect;

		public float fieldOfView = 60f;
		public float farClipPlane = 1000f;
		public int cullingMask = -1;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public RenderingPath renderingPath = RenderingPath.UsePlayerSettings;
		public RenderTexture targetTexture;

		// The viewport, as a part (0..1) of the screen.
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		// The first enabled camera tagged "MainCamera".
		public static Camera main => PlayerLoop.Live().Where(go => go.tag == "MainCamera" && go.activeInHierarchy)
			.Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

		// As in Unity, the viewport is the part of rect that lies on the screen (0..1).
		public Rect pixelRect
		{
			get
			{
				float x0 = Mathf.Clamp01(rect.xMin), y0 = Mathf.Clamp01(rect.yMin);
				return new Rect(x0 * Screen.width, y0 * Screen.height, (Mathf.Clamp01(rect.xMax) - x0) * Screen.width, (Mathf.Clamp01(rect.yMax) - y0) * Screen.height);
			}
			set => rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height);
		}

		public float aspect
		{
			get => fixedAspect ?? pixelRect.width / pixelRect.height;
			set => fixedAspect = value;
		}

		// Perspective projection: x, y in 0..1 across the viewport, z the distance in front of the camera.
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float tanHalf = (float)System.Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
			return new Vector3(0.5f + v.x / (v.z * tanHalf * aspect) / 2f, 0.5f + v.y / (v.z * tanHalf) / 2f, v.z);
		}

		// In pixels from the screen's bottom left.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			Rect r = pixelRect;
			return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z);
		}
	}

	public class Renderer : Component
	{
		Material[] mats = new Material[0];

		public bool enabled = true;
		public bool receiveShadows = true;

		public Material material
		{
			get => mats.Length > 0 ? mats[0] : null;
			set => mats = new[] { value };
		}

		// A copy of the array, as in Unity: set it back to change it.
		public Material[] materials { get => (Material[])mats.Clone(); set => mats = (Material[])value.Clone(); }
		public Material[] sharedMaterials { get => materials; set => materials = value; }
	}

	public class MeshRenderer : Renderer { }
	public class ParticleSystemRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
		public Transform[] bones = new Transform[0];
		public Mesh sharedMesh;
		public bool updateWhenOffscreen;
	}

	public class ParticleSystem : Component
	{
		public float startSize = 1f;
		public float startSpeed = 5f;
		public float gravityModifier;
	}

	public class Mesh : Object
	{
		public int subMeshCount = 1;

		// Only the shape of the result is kept: one submesh, or one per instance.
		public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices) => subMeshCount = mergeSubMeshes ? 1 : combine.Length;
	}

	public struct CombineInstance
	{
		public Mesh mesh;
		public int subMeshIndex;
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

		// Every shader the game names exists (and draws nothing).
		public static Shader Find(string name) => shaders.TryGetValue(name, out Shader s) ? s : shaders[name] = new Shader { name = name };

		public static void WarmupAllShaders() { }
	}

	// Keeps the properties the game sets and reads back.
	public class Material : Object
	{
		readonly Dictionary<string, object> props;

		public Material(Shader shader)
		{
			this.shader = shader;
			props = new Dictionary<string, object>();
		}

		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			props = new Dictionary<string, object>(source.props);
		}

		internal override Object Clone() => new Material(this);

		public Shader shader { get; set; }
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public Texture mainTexture { get => props.TryGetValue("_MainTex", out object t) ? (Texture)t : null; set => SetTexture("_MainTex", value); }

		public bool HasProperty(string propertyName) => props.ContainsKey(propertyName);
		public Color GetColor(string propertyName) => props.TryGetValue(propertyName, out object c) ? (Color)c : default;
		public void SetColor(string propertyName, Color color) => props[propertyName] = color;
		public void SetFloat(string propertyName, float value) => props[propertyName] = value;
		public void SetTexture(string propertyName, Texture texture) => props[propertyName] = texture;
		public void SetVector(string propertyName, Vector4 vector) => props[propertyName] = vector;
	}

	public static class Graphics
	{
		public static void DrawTexture(Rect screenRect, Texture texture, Material mat) { }
		public static void DrawTexture(Rect screenRect, Texture texture, Rect sourceRect, int leftBorder, int rightBorder, int topBorder, int bottomBorder, Material mat) { }
	}

	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;

		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawRay(Vector3 from, Vector3 direction) { }
	}

	public struct LayerMask
	{
		// Unity's built-in layers; the project defines no others.
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };

		public static int NameToLayer(string layerName) => System.Array.IndexOf(names, layerName);

		public static int GetMask(params string[] layerNames) => layerNames.Select(NameToLayer).Where(l => l >= 0).Aggregate(0, (m, l) => m | 1 << l);
	}
}
