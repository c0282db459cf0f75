// Stand-in for Unity's engine API: renderers, materials, textures (PNG through BigGustave), meshes, GUI elements, text meshes.
using System;
using System.Collections.Generic;
using System.IO;
using BigGustave;

namespace UnityEngine
{
	public enum TextureFormat { RGBA32 = 4, ARGB32 = 5 }

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		Color[] pixels;

		public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
		/// <summary>
		/// The format and mipmap arguments are ignored here, and every texture stores Color values,
		/// whereas Unity allocates in the given format and builds mip levels when asked.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

		public Color[] GetPixels() { return (Color[])pixels.Clone(); }

		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			Color[] block = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
				Array.Copy(pixels, (y + j) * width + x, block, j * blockWidth, blockWidth);
			return block;
		}

		public void SetPixels(Color[] colors) { Array.Copy(colors, pixels, pixels.Length); }
		/// <summary>
		/// The body is empty in this stub, since pixels live only in the array, whereas Unity
		/// uploads the changed pixels to the GPU.
		/// </summary>
		public void Apply(bool updateMipmaps) { }

		public byte[] EncodeToPNG()
		{
			PngBuilder png = PngBuilder.Create(width, height, true);
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
				{
					Color c = pixels[y * width + x];
					png.SetPixel(new Pixel(ToByte(c.r), ToByte(c.g), ToByte(c.b), ToByte(c.a), false), x, height - 1 - y);
				}
			return png.Save();
		}

		static byte ToByte(float v) { return (byte)Math.Round(Mathf.Clamp01(v) * 255f); }

		internal static Texture2D ReadPng(string file)
		{
			Png png = Png.Open(file, (IChunkVisitor)null);
			Texture2D t = new Texture2D(png.Width, png.Height) { name = Path.GetFileNameWithoutExtension(file) };
			for (int y = 0; y < png.Height; y++)
				for (int x = 0; x < png.Width; x++)
				{
					Pixel p = png.GetPixel(x, png.Height - 1 - y);
					t.pixels[y * t.width + x] = new Color(p.R / 255f, p.G / 255f, p.B / 255f, p.A / 255f);
				}
			return t;
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Vector2 mainTextureScale = Vector2.one;
		public Vector2 mainTextureOffset;
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		internal Renderer owner;

		public Material() { }
		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			mainTextureScale = source.mainTextureScale;
			mainTextureOffset = source.mainTextureOffset;
			textures = new Dictionary<string, Texture>(source.textures);
		}

		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
		public Texture GetTexture(string propertyName) { Texture t; textures.TryGetValue(propertyName, out t); return t; }
	}

	public class Mesh : Object { }

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;

		// as Unity: the first use of material gives this renderer its own copy
		public Material material
		{
			get
			{
				if (sharedMaterial != null && sharedMaterial.owner != this)
					sharedMaterial = new Material(sharedMaterial) { owner = this };
				return sharedMaterial;
			}
			set { sharedMaterial = value; }
		}

		public Bounds bounds
		{
			get
			{
				// A renderer without a TextMesh is taken as a unit cube under its transform here,
				// whereas Unity uses the bounds of the actual mesh.
				Bounds local = new Bounds(Vector3.zero, Vector3.one);
				TextMesh text = GetComponent<TextMesh>();
				if (text != null) local = text.LocalBounds();
				Transform t = transform;
				Vector3 s = t.lossyScale, c = Vector3.Scale(local.center, s), e = Vector3.Scale(local.extents, s);
				Quaternion r = t.rotation;
				Vector3 ax = r * new Vector3(e.x, 0, 0), ay = r * new Vector3(0, e.y, 0), az = r * new Vector3(0, 0, e.z);
				Vector3 ext = new Vector3(
					Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x),
					Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y),
					Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
				return new Bounds(t.position + r * c, ext * 2f);
			}
		}

		public bool isVisible
		{
			get
			{
				if (!enabled || !gameObject.activeInHierarchy) return false;
				Bounds b = bounds;
				foreach (Camera cam in Camera.allEnabled())
					if (cam.Sees(b)) return true;
				return false;
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class TrailRenderer : Renderer
	{
		public float time = 5f;
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
	}

	public class GUIElement : Behaviour
	{
		public bool HitTest(Vector3 screenPosition)
		{
			Rect r = ScreenRect();
			return r.Contains(new Vector2(screenPosition.x, screenPosition.y));
		}

		// the transform's position is the viewport point of the centre, localScale the viewport size
		Rect ScreenRect()
		{
			Vector3 p = transform.position, s = transform.localScale;
			float w = Screen.width, h = Screen.height;
			return new Rect(p.x * w - s.x * w / 2f, p.y * h - s.y * h / 2f, s.x * w, s.y * h);
		}
	}

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	}

	public class GUIText : GUIElement
	{
		public string text = "";
		public int fontSize;
		public Color color = Color.white;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public int fontSize;
		public float characterSize = 1f;

		// upper-left anchored box of the text: a line is fontSize/10 units high, a character half that wide
		internal Bounds LocalBounds()
		{
			string[] lines = (text ?? "").Split('\n');
			int longest = 0;
			foreach (string l in lines) longest = Math.Max(longest, l.Length);
			float lineHeight = characterSize * (fontSize > 0 ? fontSize : 16) * 0.1f;
			float w = longest * lineHeight * 0.5f, h = lines.Length * lineHeight;
			return new Bounds(new Vector3(w / 2f, -h / 2f, 0f), new Vector3(w, h, 0f));
		}
	}
}
