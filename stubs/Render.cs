// Stand-in for the Unity engine's renderer and sound device (UnityEngine, UnityEngine.UI), not
// rebuilt: cameras, renderers, meshes, lights, particles, text, textures and sprites hold what the
// scripts set and draw nothing; a camera renders a blank picture, which EncodeToPNG writes as a
// real PNG (StbImageWriteSharp). Sounds print the clip they play while the volume is up.
using System.IO;
using System.Linq;
using StbImageWriteSharp;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public RenderTexture targetTexture;

		public static Camera main {
			get { return Host.ActiveObjects ().Where (g => g.tag == "MainCamera").Select (g => g.GetComponent<Camera> ()).FirstOrDefault (c => c != null); }
		}

		public void Render () { }

		/// <summary>An orthographic view: half the screen's height is one unit, looking along forward.</summary>
		public Ray ScreenPointToRay (Vector3 p)
		{
			float unit = Screen.height / 2f;
			Vector3 offset = new Vector3 ((p.x - Screen.width / 2f) / unit, (p.y - unit) / unit, 0);
			return new Ray (transform.position + transform.rotation * offset, transform.forward);
		}
	}

	public class Renderer : Behaviour
	{
		Material ownMaterial;
		public Material material { get { return ownMaterial ?? (ownMaterial = new Material ()); } }
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Color color = new Color (1, 1, 1, 1);
	}

	public class Material : Object
	{
		public Shader shader;
	}

	public class Shader : Object
	{
		public static Shader Find (string name) { return new Shader { name = name }; }
	}

	public class Mesh : Object { }

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Light : Behaviour { }

	public class ParticleSystem : Component
	{
		public void Play () { }
	}

	public class Animator : Behaviour
	{
		public void SetTrigger (string name) { }
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class GUIText : Behaviour
	{
		public string text;
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public enum TextureFormat { RGB24 }

	public class Texture2D : Texture
	{
		byte[] pixels;

		public Texture2D (int width, int height, TextureFormat format = TextureFormat.RGB24, bool mipChain = false)
		{
			this.width = width;
			this.height = height;
			pixels = new byte[width * height * 3];
		}

		public void ReadPixels (Rect source, int destX, int destY) { pixels = new byte[width * height * 3]; }

		public void Apply () { }

		public byte[] EncodeToPNG ()
		{
			MemoryStream png = new MemoryStream ();
			new ImageWriter ().WritePng (pixels, width, height, ColorComponents.RedGreenBlue, png);
			return png.ToArray ();
		}
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active;

		public RenderTexture (int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Sprite : Object
	{
		public static Sprite Create (Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite (); }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public void Play () { PlayOneShot (clip); }

		public void PlayOneShot (AudioClip clip)
		{
			if (enabled && AudioListener.volume > 0 && clip != null) {
				Debug.Log ("(sound: " + clip.name + ")");
			}
		}
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
		public float fillAmount = 1;
	}
}
