// Stand-in for the Unity engine's rendering classes. There is no renderer: these keep the values
// set on them; a renderer is seen while its object lies in the main camera's view; a Texture2D read
// from the screen is a blank image that encodes to a real PNG.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}

namespace UnityEngine
{
	public enum LightShadows { None, Hard, Soft }
	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public class Material : Object
	{
		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material material { get; set; } = new Material ();
		/// <summary>
		/// sharedMaterial and material are one object in this stub. In Unity, reading material
		/// gives the renderer its own copy, and after that, changes to it leave the shared material
		/// unchanged.
		/// </summary>
		public Material sharedMaterial { get { return material; } set { material = value; } }
		public Rendering.ShadowCastingMode shadowCastingMode { get; set; } = Rendering.ShadowCastingMode.On;
		public bool receiveShadows { get; set; } = true;
		/// <summary>Seen while it is on, on an active object, and its object lies in Camera.main's view: on the picture, in front of the camera, within its far clip plane.</summary>
		public bool isVisible {
			get {
				var cam = Camera.main;
				if (!enabled || !gameObject.activeInHierarchy || cam == null) return false;
				Vector3 v = cam.WorldToViewportPoint (transform.position);
				return v.x >= 0 && v.x <= 1 && v.y >= 0 && v.y <= 1 && v.z > 0 && v.z <= cam.farClipPlane;
			}
		}
		public Bounds bounds {
			get {
				var filter = GetComponent<MeshFilter> ();
				Bounds local = filter != null && filter.sharedMesh != null ? filter.sharedMesh.bounds : new Bounds (Vector3.zero, Vector3.one);
				return local.Mapped (transform.TransformPoint);
			}
		}
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public int[] triangles { get; set; } = new int[0];
		public Bounds bounds {
			get {
				if (vertices.Length == 0) return new Bounds (Vector3.zero, Vector3.zero);
				var b = new Bounds (vertices [0], Vector3.zero);
				foreach (var v in vertices) b.Encapsulate (v);
				return b;
			}
		}
		/// <summary>
		/// Does nothing in this stub, where Unity computes the mesh's normals from its vertices and
		/// triangles.
		/// </summary>
		public void RecalculateNormals () { }
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh { get; set; }
		public Mesh mesh {
			get { if (sharedMesh == null) sharedMesh = new Mesh (); return sharedMesh; }
			set { sharedMesh = value; }
		}
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		Color[] pixels;
		/// <summary>
		/// The format and mipmap arguments are ignored here, and EncodeToPNG always writes RGB with
		/// no alpha. Unity keeps the format and writes alpha for formats that carry it.
		/// </summary>
		public Texture2D (int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}
		public bool Resize (int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; return true; }
		/// <summary>Reads the screen; with no renderer the screen is black.</summary>
		public void ReadPixels (Rect source, int destX, int destY)
		{
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++)
					if (destX + x < width && destY + y < height) pixels [(destY + y) * width + destX + x] = Color.black;
		}
		/// <summary>
		/// Empty in this stub, where Unity uploads the changed pixels to the graphics card.
		/// </summary>
		public void Apply () { }
		public byte[] EncodeToPNG ()
		{
			var raw = new MemoryStream ();
			for (int y = height - 1; y >= 0; y--) {
				raw.WriteByte (0);
				for (int x = 0; x < width; x++) {
					Color c = pixels [y * width + x];
					raw.WriteByte (Byte (c.r)); raw.WriteByte (Byte (c.g)); raw.WriteByte (Byte (c.b));
				}
			}
			var png = new MemoryStream ();
			png.Write (new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			var header = new MemoryStream ();
			BigEndian (header, (uint)width); BigEndian (header, (uint)height);
			header.Write (new byte[] { 8, 2, 0, 0, 0 }, 0, 5);
			Chunk (png, "IHDR", header.ToArray ());
			var data = new MemoryStream ();
			using (var z = new ZLibStream (data, CompressionLevel.Optimal, true)) raw.WriteTo (z);
			Chunk (png, "IDAT", data.ToArray ());
			Chunk (png, "IEND", new byte[0]);
			return png.ToArray ();
		}
		static byte Byte (float f) { return (byte)Mathf.Clamp (Mathf.RoundToInt (f * 255), 0, 255); }
		static void BigEndian (Stream s, uint v) { s.WriteByte ((byte)(v >> 24)); s.WriteByte ((byte)(v >> 16)); s.WriteByte ((byte)(v >> 8)); s.WriteByte ((byte)v); }
		static void Chunk (Stream s, string type, byte[] data)
		{
			BigEndian (s, (uint)data.Length);
			var body = new byte[4 + data.Length];
			for (int i = 0; i < 4; i++) body [i] = (byte)type [i];
			Array.Copy (data, 0, body, 4, data.Length);
			s.Write (body, 0, body.Length);
			uint crc = 0xFFFFFFFF;
			foreach (byte b in body) {
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			BigEndian (s, ~crc);
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public static Sprite Create (Texture2D texture, Rect rect, Vector2 pivot)
		{
			if (rect.x < 0 || rect.y < 0 || rect.x + rect.width > texture.width || rect.y + rect.height > texture.height)
				throw new ArgumentException ("Could not create sprite: the rectangle lies outside the texture.");
			return new Sprite { texture = texture, rect = rect };
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main { get { var go = GameObject.FindWithTag ("MainCamera"); return go != null ? go.GetComponent<Camera> () : null; } }
		public float fieldOfView { get; set; } = 60;
		public float farClipPlane { get; set; } = 1000;
		/// <summary>A pinhole camera over a Screen-sized picture.</summary>
		public Vector3 WorldToScreenPoint (Vector3 p)
		{
			Vector3 v = WorldToViewportPoint (p);
			return new Vector3 (v.x * Screen.width, v.y * Screen.height, v.z);
		}
		public Vector3 WorldToViewportPoint (Vector3 p)
		{
			Vector3 local = transform.InverseTransformPoint (p);
			float f = 0.5f / Mathf.Tan (fieldOfView * 0.5f * Mathf.Deg2Rad) / Mathf.Max (Mathf.Abs (local.z), 1e-4f);
			float aspect = (float)Screen.width / Screen.height;
			return new Vector3 (0.5f + local.x * f / aspect, 0.5f + local.y * f, local.z);
		}
	}

	public class Light : Behaviour
	{
		public LightShadows shadows { get; set; }
	}

	public class ReflectionProbe : Behaviour
	{
		public int RenderProbe () { return 0; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public float startRotation { get; set; }
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public static class QualitySettings
	{
		public static int currentLevel { get; private set; } = 2;
		public static int GetQualityLevel () { return currentLevel; }
		/// <summary>
		/// applyExpensiveChanges is ignored in this stub. Unity uses it to decide whether costly
		/// changes, such as anti-aliasing, take effect at once.
		/// </summary>
		public static void SetQualityLevel (int index, bool applyExpensiveChanges) { currentLevel = index; }
	}
}
