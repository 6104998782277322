// Stand-in for the engine's (Unity's) scene components: camera, colliders and raycasts, audio,
// particles, renderers, materials and textures. Nothing is drawn or heard here: these keep the
// state that the game's scripts set and read.
using System.Collections.Generic;

namespace UnityEngine
{
	// An orthographic camera looking down +z; the host sets its size and pixel size.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public float nearClipPlane = 0.3f;
		public int pixelWidth = 480;
		public int pixelHeight = 800;

		public static Camera main
		{
			get
			{
				foreach (GameObject gameObject in Host.m_Objects)
					if (gameObject.active && gameObject.GetComponent(typeof(Camera)) is Camera camera)
						return camera;
				return null;
			}
		}

		float UnitsPerPixel
		{
			get { return 2 * orthographicSize / pixelHeight; }
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 vCamera = transform.position;
			return new Vector3(vCamera.x + (position.x - pixelWidth / 2f) * UnitsPerPixel, vCamera.y + (position.y - pixelHeight / 2f) * UnitsPerPixel, vCamera.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 vCamera = transform.position;
			return new Vector3((position.x - vCamera.x) / UnitsPerPixel + pixelWidth / 2f, (position.y - vCamera.y) / UnitsPerPixel + pixelHeight / 2f, position.z - vCamera.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane)), new Vector3(0, 0, 1));
		}
	}

	public class Collider : Component
	{
		public virtual Bounds bounds
		{
			get { return new Bounds(transform.position, Vector3.zero); }
		}
	}

	// Its box follows the object's position; rotation is not applied to it.
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);

		public override Bounds bounds
		{
			get { return new Bounds(transform.position + transform.rotation * center, size); }
		}
	}

	public static class Physics
	{
		// Hits the box colliders of active objects.
		public static RaycastHit[] RaycastAll(Ray ray, float distance)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (GameObject gameObject in Host.m_Objects)
			{
				if (!gameObject.active)
					continue;
				foreach (Component component in gameObject.m_Components)
					if (component is Collider collider && collider.bounds.IntersectRay(ray, out float fDistance) && fDistance <= distance)
						hits.Add(new RaycastHit { collider = collider, distance = fDistance });
			}
			return hits.ToArray();
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip oneShot)
		{
		}
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
	}

	public class Material : Object
	{
		public Material(Material source)
		{
			m_szName = source ? source.name : string.Empty;
		}
	}

	public class Renderer : Component
	{
		public Material sharedMaterial = new Material(null);
		Material m_Material;

		// The first read gives this renderer its own copy, named as the engine names it, which is
		// then its shared material too.
		public Material material
		{
			get
			{
				if (!m_Material)
				{
					m_Material = sharedMaterial = new Material(sharedMaterial);
					m_Material.name += " (Instance)";
				}
				return m_Material;
			}
		}
	}

	public class MeshFilter : Component
	{
	}

	public class Texture : Object
	{
		public int width;
		public int height;
	}

	// Blank pixels: nothing renders here, so reading the screen leaves them blank.
	public class Texture2D : Texture
	{
		Color[] m_Pixels;

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			m_Pixels = new Color[width * height];
		}

		// As in the engine, the screen can be read only at the end of a frame, once it is drawn.
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
		{
			if (!Host.m_bDrawing)
				Debug.Log("Error: the screen was read outside the end of a frame.");
		}

		public Color[] GetPixels()
		{
			return (Color[])m_Pixels.Clone();
		}
	}

	public enum TextureFormat
	{
		RGB24,
	}
}
