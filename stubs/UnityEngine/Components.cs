// Stand-in for the Unity engine: renderers, sprites, textures, animator, physics body and audio.
// Nothing is drawn or heard; each keeps the state the scripts set, and a texture encodes a real PNG.
using System;
using System.Collections.Generic;
using System.IO;
using StbImageWriteSharp;

namespace UnityEngine {
	public class Renderer : Behaviour {
		public int sortingLayerID;
		public int sortingOrder;
		public Material material;
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Material : Object {
	}

	public class ParticleSystem : Component {
	}

	public class Rigidbody2D : Component {
		public float gravityScale = 1;
	}

	public class Animator : Behaviour {
		readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public void SetInteger(string name, int value) { ints[name] = value; }
		public int GetInteger(string name) {
			int value;
			return ints.TryGetValue(name, out value) ? value : 0;
		}
	}

	public class AudioClip : Object {
		public float length;
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		float played;
		public bool isPlaying { get; private set; }

		public void Play() {
			isPlaying = true;
			played = 0;
		}

		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }

		// A clip that is not looped ends after its length.
		internal void Advance(float delta) {
			if (!isPlaying || loop || clip == null) return;
			played += delta;
			if (played >= clip.length) isPlaying = false;
		}
	}

	public class Sprite : Object {
		public Texture2D texture { get; private set; }
		/// <summary>
		/// Rect and pivot are ignored here; Unity keeps them to cut and place the sprite.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture }; }
	}

	public class RenderTexture : Object {
		public static RenderTexture active;
		public int width, height;
		internal readonly Color[] pixels;

		public RenderTexture(int width, int height, int depth) {
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}
	}

	public class Texture2D : Object {
		public int width { get; private set; }
		public int height { get; private set; }
		readonly Color[] pixels;

		public Texture2D(int width, int height, TextureFormat format, bool mipmap) {
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		public void ReadPixels(Rect source, int destX, int destY) {
			// A null active target throws here, where Unity reads from the screen instead.
			RenderTexture rt = RenderTexture.active;
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++)
					pixels[(destY + y) * width + destX + x] = rt.pixels[((int)source.y + y) * rt.width + (int)source.x + x];
		}

		/// <summary>
		/// Empty here, since EncodeToPNG reads the pixel array directly; in Unity, Apply uploads
		/// the pixel changes to the GPU.
		/// </summary>
		public void Apply() {
		}

		// Rows run bottom-up in the texture and top-down in the PNG.
		public byte[] EncodeToPNG() {
			var rgba = new byte[width * height * 4];
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++) {
					Color c = pixels[(height - 1 - y) * width + x];
					int i = (y * width + x) * 4;
					rgba[i] = (byte)(c.r * 255);
					rgba[i + 1] = (byte)(c.g * 255);
					rgba[i + 2] = (byte)(c.b * 255);
					rgba[i + 3] = (byte)(c.a * 255);
				}
			var png = new MemoryStream();
			new ImageWriter().WritePng(rgba, width, height, ColorComponents.RedGreenBlueAlpha, png);
			return png.ToArray();
		}
	}
}
