// Plain Unity engine stand-in for this project: textures, materials, renderers, meshes, particles and audio as state holders (nothing is drawn or played).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Holds texture, material, renderer, mesh, particle and audio state in memory so game code can
	/// set and read it. Renderer and MeshFilter hand out a per-object copy on first access, while
	/// ParticleSystem and AudioSource derive their counts and playing state from Time.
	/// </summary>
	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12, RGBA4444 = 13, BGRA32 = 14 }
	public enum TextureWrapMode { Repeat = 0, Clamp = 1 }
	public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }

	public class Texture : Object
	{
		internal int w = 1, h = 1;
		protected Texture() { }
		public virtual int width { get { return w; } set { w = value; } }
		public virtual int height { get { return h; } set { h = value; } }
		public TextureWrapMode wrapMode { get; set; }
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
		public int anisoLevel { get; set; } = 1;
	}

	// Keeps a real pixel buffer; LoadImage reads only the size of a PNG/JPEG (pixels stay blank).
	public class Texture2D : Texture
	{
		Color[] pixels;
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { w = width; h = height; this.format = format; }
		public TextureFormat format { get; private set; }
		/// <summary>
		/// mipmapCount is fixed at 1 in this stub, while Unity counts every mip level of a
		/// mipmapped texture.
		/// </summary>
		public int mipmapCount { get { return 1; } }

		Color[] Buffer { get { return pixels ?? (pixels = new Color[w * h]); } }
		int Wrap(int v, int size) { return wrapMode == TextureWrapMode.Clamp ? Mathf.Clamp(v, 0, size - 1) : (v % size + size) % size; }

		public Color GetPixel(int x, int y) { return Buffer[Wrap(y, h) * w + Wrap(x, w)]; }
		public void SetPixel(int x, int y, Color color) { Buffer[Wrap(y, h) * w + Wrap(x, w)] = color; }
		public Color[] GetPixels() { return (Color[])Buffer.Clone(); }
		/// <summary>
		/// The mip level is ignored here, whereas Unity returns the pixels of that level.
		/// </summary>
		public Color[] GetPixels(int miplevel) { return GetPixels(); }
		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight) { return GetPixels(x, y, blockWidth, blockHeight, 0); }
		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight, int miplevel)
		{
			if (x < 0 || y < 0 || x + blockWidth > w || y + blockHeight > h) throw new ArgumentException("Texture rectangle is out of bounds");
			Color[] r = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++) Array.Copy(Buffer, (y + j) * w + x, r, j * blockWidth, blockWidth);
			return r;
		}
		public void SetPixels(Color[] colors) { SetPixels(0, 0, w, h, colors); }
		public void SetPixels(Color[] colors, int miplevel) { SetPixels(0, 0, w, h, colors); }
		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors) { SetPixels(x, y, blockWidth, blockHeight, colors, 0); }
		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors, int miplevel)
		{
			if (colors.Length < blockWidth * blockHeight || x < 0 || y < 0 || x + blockWidth > w || y + blockHeight > h)
				throw new ArgumentException("Array size must be at least width*height");
			for (int j = 0; j < blockHeight; j++) Array.Copy(colors, j * blockWidth, Buffer, (y + j) * w + x, blockWidth);
		}
		/// <summary>
		/// Does nothing in this stub, whereas in Unity Apply uploads the changed pixels to the GPU.
		/// </summary>
		public void Apply() { }
		public void Apply(bool updateMipmaps) { }
		public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
		public bool Resize(int width, int height) { w = width; h = height; pixels = null; return true; }
		public bool Resize(int width, int height, TextureFormat format, bool hasMipMap) { this.format = format; return Resize(width, height); }

		public bool LoadImage(byte[] data) { return LoadImage(data, false); }
		public bool LoadImage(byte[] data, bool markNonReadable)
		{
			int iw, ih;
			bool ok = ImageSize(data, out iw, out ih);
			Resize(ok ? iw : 8, ok ? ih : 8);
			return ok;
		}

		static bool ImageSize(byte[] d, out int w, out int h)
		{
			w = h = 0;
			if (d == null) return false;
			if (d.Length >= 24 && d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G')
			{
				w = d[16] << 24 | d[17] << 16 | d[18] << 8 | d[19];
				h = d[20] << 24 | d[21] << 16 | d[22] << 8 | d[23];
				return w > 0 && h > 0;
			}
			if (d.Length < 4 || d[0] != 0xFF || d[1] != 0xD8) return false;
			for (int i = 2; i + 8 < d.Length;)
			{
				if (d[i] != 0xFF) return false;
				int m = d[i + 1];
				if (m == 0xFF) { i++; continue; }
				if (m >= 0xC0 && m <= 0xCF && m != 0xC4 && m != 0xC8 && m != 0xCC)
				{
					h = d[i + 5] << 8 | d[i + 6];
					w = d[i + 7] << 8 | d[i + 8];
					return w > 0 && h > 0;
				}
				i += 2 + (d[i + 2] << 8 | d[i + 3]);
			}
			return false;
		}

		internal override Object CloneAsset()
		{
			Texture2D t = (Texture2D)base.CloneAsset();
			if (pixels != null) t.pixels = (Color[])pixels.Clone();
			return t;
		}
	}

	public sealed class Shader : Object
	{
		Shader() { }
		/// <summary>
		/// Any name gives a new Shader here, unlike Unity, which returns null for a shader it
		/// cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	// Properties by name: _Color (default white), _MainTex and its offset/scale, floats.
	public class Material : Object
	{
		Dictionary<string, object> props = new Dictionary<string, object>();
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			props = new Dictionary<string, object>(source.props);
			renderQueue = source.renderQueue;
		}
		public Shader shader { get; set; }
		public int renderQueue { get; set; } = 2000;

		T Get<T>(string key, T fallback) { object v; return props.TryGetValue(key, out v) && v is T ? (T)v : fallback; }
		/// <summary>
		/// Always true in this stub, while Unity answers true only when the material's shader
		/// declares that property.
		/// </summary>
		public bool HasProperty(string propertyName) { return true; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Color GetColor(string propertyName) { return Get(propertyName, Color.white); }
		public void SetColor(string propertyName, Color color) { props[propertyName] = color; }
		public float GetFloat(string propertyName) { return Get(propertyName, 0f); }
		public void SetFloat(string propertyName, float value) { props[propertyName] = value; }
		public int GetInt(string propertyName) { return (int)GetFloat(propertyName); }
		public void SetInt(string propertyName, int value) { SetFloat(propertyName, value); }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Texture GetTexture(string propertyName) { return Get<Texture>(propertyName, null); }
		public void SetTexture(string propertyName, Texture texture) { props[propertyName] = texture; }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }
		public Vector2 GetTextureOffset(string propertyName) { return Get(propertyName + "_Offset", Vector2.zero); }
		public void SetTextureOffset(string propertyName, Vector2 offset) { props[propertyName + "_Offset"] = offset; }
		public Vector2 GetTextureScale(string propertyName) { return Get(propertyName + "_Scale", Vector2.one); }
		public void SetTextureScale(string propertyName, Vector2 scale) { props[propertyName + "_Scale"] = scale; }

		internal override Object CloneAsset() { return new Material(this); }
	}

	public class Renderer : Component
	{
		Material shared;
		[NonSerialized] Material owned;
		public bool enabled { get; set; } = true;
		/// <summary>
		/// Unity counts a renderer visible only while some camera sees it, whereas here being
		/// enabled and active is enough.
		/// </summary>
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public Material sharedMaterial { get { return shared; } set { shared = value; owned = null; } }
		// First use makes this renderer's own copy of the shared material (a blank one if none).
		public Material material
		{
			get
			{
				if (owned == null || owned != shared)
				{
					owned = shared = shared != null ? new Material(shared) : new Material(Shader.Find("Standard"));
					owned.name += " (Instance)";
				}
				return owned;
			}
			set { shared = owned = value; }
		}
		public Material[] sharedMaterials { get { return shared != null ? new[] { shared } : new Material[0]; } set { sharedMaterial = value.Length > 0 ? value[0] : null; } }
		public Material[] materials { get { return new[] { material }; } set { material = value.Length > 0 ? value[0] : null; } }
	}

	public class MeshRenderer : Renderer { }
	public class ParticleSystemRenderer : Renderer { }

	public sealed class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector3[] normals { get; set; } = new Vector3[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public int[] triangles { get; set; } = new int[0];
		public Color[] colors { get; set; } = new Color[0];
		public int vertexCount { get { return vertices.Length; } }
		public void Clear() { vertices = normals = new Vector3[0]; uv = new Vector2[0]; triangles = new int[0]; colors = new Color[0]; }
		/// <summary>
		/// Empty here, while Unity computes normals from the triangles.
		/// </summary>
		public void RecalculateNormals() { }
		public void RecalculateBounds() { }
	}

	public sealed class MeshFilter : Component
	{
		Mesh shared;
		[NonSerialized] Mesh owned;
		public Mesh sharedMesh { get { return shared; } set { shared = value; owned = null; } }
		public Mesh mesh
		{
			get
			{
				if (shared != null && owned != shared) owned = shared = (Mesh)Instantiate(shared);
				return shared;
			}
			set { shared = owned = value; }
		}
	}

	// Particles are counted, not simulated: while it plays and its emission is on, a system emits
	// emissionRate a second (for duration when it does not loop); each particle lives startLifetime.
	public sealed class ParticleSystem : Component
	{
		[NonSerialized] bool playing = true, paused;
		[NonSerialized] float emitFrom = Time.time, emitTo = float.MaxValue;
		bool emitting = true;
		public bool enableEmission
		{
			get { return emitting; }
			set { if (value != emitting) { emitting = value; if (value) Emitting(); else emitTo = Time.time; } }
		}
		public EmissionModule emission { get { return new EmissionModule(this); } }
		public Color startColor { get; set; } = Color.white;
		public float startSize { get; set; } = 1f;
		public float startSpeed { get; set; } = 5f;
		public float startLifetime { get; set; } = 5f;
		public float emissionRate { get; set; } = 10f;
		public float playbackSpeed { get; set; } = 1f;
		public bool loop { get; set; } = true;
		public bool playOnAwake { get; set; } = true;
		public float duration { get; set; } = 5f;
		public float time { get; set; }
		public int particleCount
		{
			get
			{
				float from = Mathf.Max(emitFrom, Time.time - startLifetime), to = Mathf.Min(Time.time, loop ? emitTo : Mathf.Min(emitTo, emitFrom + duration));
				return to > from ? Mathf.CeilToInt((to - from) * emissionRate) : 0;
			}
		}
		public bool isPlaying { get { return playing && !paused; } }
		public bool isPaused { get { return paused; } }
		public bool isStopped { get { return !playing; } }

		public void Play() { Play(true); }
		public void Play(bool withChildren) { foreach (ParticleSystem p in Family(withChildren)) { if (!p.playing) p.Emitting(); p.playing = true; p.paused = false; } }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { foreach (ParticleSystem p in Family(withChildren)) { if (p.playing) p.emitTo = Mathf.Min(p.emitTo, Time.time); p.playing = false; p.paused = false; } }
		public void Pause() { Pause(true); }
		public void Pause(bool withChildren) { foreach (ParticleSystem p in Family(withChildren)) p.paused = true; }
		public void Clear() { }
		public void Clear(bool withChildren) { }
		/// <summary>
		/// Adds no particles in this stub, unlike Unity, whose Emit spawns count particles at once,
		/// so particleCount still follows elapsed time only.
		/// </summary>
		public void Emit(int count) { }
		public void Simulate(float t) { }
		void Emitting() { emitFrom = Time.time; emitTo = emitting ? float.MaxValue : emitFrom; }
		ParticleSystem[] Family(bool withChildren) { return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }; }

		public struct EmissionModule
		{
			ParticleSystem system;
			internal EmissionModule(ParticleSystem system) { this.system = system; }
			public bool enabled { get { return system.enableEmission; } set { system.enableEmission = value; } }
		}
	}

	public sealed class AudioClip : Object
	{
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
		}
		public int samples { get; private set; }
		public int channels { get; private set; } = 1;
		public int frequency { get; private set; } = 44100;
		public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }
	}

	// Nothing is played: a clip "plays" for its length (or until stopped when looping).
	public sealed class AudioSource : Behaviour
	{
		[NonSerialized] bool playing;
		[NonSerialized] float startedAt;
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float time { get { return isPlaying ? Time.unscaledTime - startedAt : 0f; } }
		public bool isPlaying { get { return playing && clip != null && (loop || Time.unscaledTime - startedAt < clip.length); } }

		public void Play() { if (clip != null) { playing = true; startedAt = Time.unscaledTime; } }
		public void Play(ulong delay) { Play(); }
		/// <summary>
		/// The delay is ignored, so the clip starts at once, while Unity waits that many seconds.
		/// </summary>
		public void PlayDelayed(float delay) { Play(); }
		public void Stop() { playing = false; }
		public void Pause() { playing = false; }
		public void UnPause() { playing = clip != null; }
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
		/// <summary>
		/// Creates nothing and plays nothing, while Unity makes a temporary audio source at the
		/// position.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
	}

	public sealed class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}
}
