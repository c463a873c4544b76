// Stand-in for the Unity engine (not Unity itself): no rendering, just the values that renderers, meshes,
// particles, text and the immediate-mode GUI hold.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Material : Object
	{
		private Dictionary<string, float> _floats = new Dictionary<string, float>();
		public Color color = Color.white;
		public Material() { }
		public Material(Material source) { name = source.name; color = source.color; _floats = new Dictionary<string, float>(source._floats); }
		public float GetFloat(string name) => _floats.TryGetValue(name, out float value) ? value : 0;
		public void SetFloat(string name, float value) { _floats[name] = value; }
	}

	public class Renderer : Component
	{
		private Material _material;
		private bool _instanced;
		// As in Unity, reading material gives this renderer its own copy of the material it was given.
		public Material material {
			get {
				if (!_instanced && _material != null) _material = new Material(_material);
				_instanced = true;
				return _material;
			}
			set { _material = value; _instanced = false; }
		}
		internal override void OnCloned() { _instanced = false; }
	}

	public class Mesh : Object { }

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class ParticleSystem : Component
	{
		public struct Particle
		{
			public float remainingLifetime;
		}

		private List<Particle> _particles = new List<Particle>();
		public float duration = 5;
		public bool enableEmission = true;
		public int particleCount => _particles.Count;

		internal override void OnCloned() { _particles = new List<Particle>(_particles); }
		public void Emit(int count) { for (int i = 0; i < count; i++) _particles.Add(new Particle { remainingLifetime = duration }); }

		public int GetParticles(Particle[] particles)
		{
			int count = Math.Min(particles.Length, _particles.Count);
			_particles.CopyTo(0, particles, 0, count);
			return count;
		}

		// Particles whose lifetime is over are gone.
		public void SetParticles(Particle[] particles, int size) { _particles = particles.Take(size).Where(p => p.remainingLifetime > 0).ToList(); }
	}

	public class TextMesh : Component
	{
		public string text = "";
		public float characterSize = 1;
	}

	public enum FontStyle { Normal, Bold }

	public class GUIStyle
	{
		public int fontSize;
		public FontStyle fontStyle;
	}

	public class GUISkin
	{
		public GUIStyle label = new GUIStyle(), box = new GUIStyle();
	}

	// Records the texts of each OnGUI pass, for the host to show.
	public static class GUI
	{
		internal static readonly List<string> _texts = new List<string>();
		public static GUISkin skin { get; } = new GUISkin();
		public static void Box(Rect position, string text) { _texts.Add(text); }
		public static void Label(Rect position, string text) { _texts.Add(text); }
	}
}
