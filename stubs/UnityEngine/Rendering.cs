// Stand-in for the Unity engine (4.x API): camera, renderers, meshes, materials, textures,
// colliders, text and sound. Nothing is drawn or heard: they hold the state the scripts set and read.
using System.Linq;

namespace UnityEngine
{
	public enum TransparencySortMode
	{
		Default,
		Orthographic
	}

	public class Camera : Behaviour
	{
		public float orthographicSize { get; } = 5;

		public TransparencySortMode transparencySortMode { get; set; }

		/// <summary>
		/// The first enabled camera on an active object.
		/// </summary>
		public static Camera main
		{
			get { return Player.Components(typeof(Camera), false).Cast<Camera>().FirstOrDefault(c => c.enabled); }
		}

		/// <summary>
		/// Orthographic: the screen's height spans twice orthographicSize around the camera, and the
		/// ray looks along +z.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			float unit = orthographicSize * 2 / Screen.height;
			Vector3 eye = transform.position;
			return new Ray(new Vector3(eye.x + (position.x - Screen.width / 2f) * unit, eye.y + (position.y - Screen.height / 2f) * unit, eye.z), new Vector3(0, 0, 1));
		}
	}

	public abstract class Renderer : Component
	{
		public bool enabled { get; set; } = true;

		public Material sharedMaterial { get; set; }

		public Material material
		{
			get { return sharedMaterial; }
			set { sharedMaterial = value; }
		}

		/// <summary>
		/// Copies, as in the engine: writing into them changes nothing.
		/// </summary>
		public Material[] sharedMaterials { get { return new[] { sharedMaterial }; } }
		public Material[] materials { get { return new[] { material }; } }

		/// <summary>
		/// The sibling MeshFilter's mesh bounds moved to the object's position.
		/// </summary>
		public Bounds bounds
		{
			get
			{
				MeshFilter filter = GetComponent<MeshFilter>();
				Bounds local = filter != null && filter.sharedMesh != null ? filter.sharedMesh.bounds : new Bounds();
				return new Bounds(local.center + transform.position, local.size);
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh { get; set; }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public int[] triangles { get; set; } = new int[0];
		public Bounds bounds { get; private set; }

		public void Clear()
		{
			vertices = new Vector3[0];
			uv = new Vector2[0];
			triangles = new int[0];
		}

		public void RecalculateBounds()
		{
			if (vertices.Length == 0)
			{
				bounds = new Bounds();
				return;
			}
			var low = new Vector3(vertices.Min(v => v.x), vertices.Min(v => v.y), vertices.Min(v => v.z));
			var high = new Vector3(vertices.Max(v => v.x), vertices.Max(v => v.y), vertices.Max(v => v.z));
			bounds = new Bounds((low + high) / 2, high - low);
		}

		/// <summary>
		/// Nothing is lit here, so there are no normals to compute.
		/// </summary>
		public void RecalculateNormals()
		{
		}
	}

	public class Material : Object
	{
		public Texture mainTexture { get; set; }
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	/// <summary>
	/// Pixels start transparent.
	/// </summary>
	public class Texture2D : Texture
	{
		private readonly Color[] _pixels;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			_pixels = new Color[width * height];
		}

		public Color GetPixel(int x, int y)
		{
			return _pixels[y * width + x];
		}

		public void SetPixel(int x, int y, Color color)
		{
			_pixels[y * width + x] = color;
		}
	}

	public abstract class Collider : Component
	{
		public abstract Bounds bounds { get; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; } = new Vector3(1, 1, 1);

		public override Bounds bounds
		{
			get { return new Bounds(transform.position + center, size); }
		}
	}

	public class TextMesh : Component
	{
		public string text { get; set; } = "";
	}

	/// <summary>
	/// Plays nothing: Play only marks it as playing.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}
	}
}
