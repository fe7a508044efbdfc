// Stand-in for the Unity engine's renderers, materials, textures, text, animation, particles and
// audio. No renderer, sound device or animation clip exists here, so these only record the state
// the scripts set; a sound that starts writes one line through Debug.Log so a run can be read.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Shader
	{
		static readonly List<string> names = new List<string>();

		public static int PropertyToID(string name)
		{
			if (!names.Contains(name)) names.Add(name);
			return names.IndexOf(name);
		}

		internal static string Name(int id) { return names[id]; }
	}

	public class Texture : Object { }

	public enum TextureFormat { RGB24 = 3 }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height, TextureFormat format, bool mipChain) { }
		/// <summary>
		/// These do nothing: no pixels are allocated, read or uploaded, unlike Unity's Texture2D,
		/// whose ReadPixels copies from the active render target and whose Apply uploads the
		/// result.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }
		public void Apply() { }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		public Material() { }

		public Material(Material source)
		{
			name = source.name;
			textures = new Dictionary<string, Texture>(source.textures);
			offsets = new Dictionary<string, Vector2>(source.offsets);
			colors = new Dictionary<string, Color>(source.colors);
			floats = new Dictionary<string, float>(source.floats);
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture GetTexture(int id) { return GetTexture(Shader.Name(id)); }
		public Texture GetTexture(string name) { return textures.TryGetValue(name, out Texture t) ? t : null; }
		public void SetTexture(int id, Texture value) { SetTexture(Shader.Name(id), value); }
		public void SetTexture(string name, Texture value) { textures[name] = value; }
		public void SetTextureOffset(int id, Vector2 value) { SetTextureOffset(Shader.Name(id), value); }
		public void SetTextureOffset(string name, Vector2 value) { offsets[name] = value; }
		public Color GetColor(int id) { return GetColor(Shader.Name(id)); }
		public Color GetColor(string name) { return colors.TryGetValue(name, out Color c) ? c : Color.white; }
		public void SetColor(int id, Color value) { SetColor(Shader.Name(id), value); }
		public void SetColor(string name, Color value) { colors[name] = value; }
		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) { return floats.TryGetValue(name, out float f) ? f : 0; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
		Material m_Shared = new Material();
		bool m_Instanced;

		public Material sharedMaterial { get { return m_Shared; } set { m_Shared = value; m_Instanced = false; } }

		// Each renderer gets its own instance of the material on first use, as in the engine.
		public Material material
		{
			get
			{
				if (!m_Instanced) { m_Shared = new Material(m_Shared); m_Instanced = true; }
				return m_Shared;
			}
			set { sharedMaterial = value; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class ParticleRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	public class LineRenderer : Renderer
	{
		/// <summary>
		/// Fixed at two points, so SetPosition with an index above 1 throws, while a Unity
		/// LineRenderer holds as many points as its positionCount.
		/// </summary>
		readonly Vector3[] positions = new Vector3[2];

		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class Animator : Behaviour
	{
		public float speed = 1;
		// The state last played, as the host reads it.
		public string playedState { get; private set; }

		public void Play(string stateName, int layer = -1, float normalizedTime = 0) { playedState = stateName; }
		public void StopPlayback() { }
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
		public float time;

		public void Clear() { }
		public void Simulate(float t, bool withChildren = true, bool restart = true) { time = restart ? t : time + t; }
	}

	// The legacy particle emitter.
	public class ParticleEmitter : Component
	{
		public bool emit = true;
		// The time simulated so far, as the host reads it.
		public float time;

		public void ClearParticles() { }
		public void Simulate(float deltaTime) { time += deltaTime; }
	}

	public class AudioClip : Object { }

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		bool m_Playing, m_Paused;

		public bool isPlaying { get { return m_Playing; } }

		public void Play()
		{
			m_Playing = true;
			m_Paused = false;
			Debug.Log("[sound] " + (clip == null ? "(no clip)" : clip.name) + " plays on " + gameObject.name);
		}

		public void Stop() { m_Playing = m_Paused = false; }
		public void Pause() { if (m_Playing) { m_Playing = false; m_Paused = true; } }
		public void UnPause() { if (m_Paused) { m_Playing = true; m_Paused = false; } }
	}
}
