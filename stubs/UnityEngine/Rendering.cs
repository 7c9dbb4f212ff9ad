// A plain stand-in of the Unity engine for running the game's scripts here: materials, renderers,
// particles and sound. There is no drawing; these keep the values the scripts set and read.
using System.Collections.Generic;

namespace UnityEngine {
	public class Texture : Object {}

	public class Sprite : Object {}

	public class AudioClip : Object {}

	/// <summary>Shader values by name (a float is kept as the red of a colour).</summary>
	public class Material : Object {
		public Texture mainTexture;
		List<string> _keys = new List<string>();
		List<Color> _values = new List<Color>();

		public Material() {}

		public Material(Material source) {
			name = source.name;
			mainTexture = source.mainTexture;
			_keys.AddRange(source._keys);
			_values.AddRange(source._values);
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

		public Color GetColor(string key) {
			var i = _keys.IndexOf(key);
			return i < 0 ? Color.white : _values[i];
		}

		public void SetColor(string key, Color value) {
			var i = _keys.IndexOf(key);
			if(i < 0) {
				_keys.Add(key);
				_values.Add(value);
			} else
				_values[i] = value;
		}

		public void SetFloat(string key, float value) { SetColor(key, new Color(value, 0, 0, 0)); }

		public float GetFloat(string key) {
			var i = _keys.IndexOf(key);
			return i < 0 ? 0 : _values[i].r;
		}
	}

	public class Renderer : Component {
		public bool enabled = true;
		Material _material;

		public Material material { get { return _material ?? (_material = new Material()); } set { _material = value; } }
	}

	public class MeshRenderer : Renderer {}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
	}

	/// <summary>Keeps the positions it passed through in the last `time` seconds while enabled.</summary>
	public class TrailRenderer : Renderer {
		public float time = 0.5f;
		List<Vector3> _points = new List<Vector3>();
		List<float> _times = new List<float>();

		public void Clear() {
			_points.Clear();
			_times.Clear();
		}

		void Update() {
			while(_times.Count > 0 && _times[0] < Time.time - time) {
				_points.RemoveAt(0);
				_times.RemoveAt(0);
			}
			if(enabled) {
				_points.Add(transform.position);
				_times.Add(Time.time);
			}
		}
	}

	/// <summary>
	/// Particles in local space fly off in random directions at `speed` and die after `lifetime` seconds;
	/// `emitOnStart` particles are emitted on the first update; at most `maxParticles` live at once.
	/// </summary>
	public class ParticleSystem : Component {
		public struct MainModule {
			ParticleSystem _system;

			internal MainModule(ParticleSystem system) { _system = system; }

			public int maxParticles { get { return _system.maxParticles; } }
		}

		public struct Particle {
			public Vector3 position, velocity;
			public float remainingLifetime;
			public uint randomSeed;
		}

		static System.Random _random = new System.Random(1);
		public int maxParticles = 1000, emitOnStart;
		public float lifetime = 1, speed = 1;
		List<Particle> _particles = new List<Particle>();
		bool _emitted;

		public MainModule main { get { return new MainModule(this); } }

		public void Emit(int count) {
			for(int i = 0; i < count && _particles.Count < maxParticles; i++) {
				var direction = new Vector3(Random(), Random(), Random());
				_particles.Add(new Particle { velocity = direction * speed, remainingLifetime = lifetime, randomSeed = (uint)_random.Next() });
			}
		}

		/// <summary>Copies the live particles into the buffer and returns how many were copied.</summary>
		public int GetParticles(Particle[] particles) {
			var count = System.Math.Min(particles.Length, _particles.Count);
			_particles.CopyTo(0, particles, 0, count);
			return count;
		}

		static float Random() { return (float)_random.NextDouble() * 2 - 1; }

		void Update() {
			if(!_emitted) {
				_emitted = true;
				Emit(emitOnStart);
			}
			for(int i = _particles.Count - 1; i >= 0; i--) {
				var particle = _particles[i];
				particle.remainingLifetime -= Time.deltaTime;
				particle.position = particle.position + particle.velocity * Time.deltaTime;
				if(particle.remainingLifetime <= 0)
					_particles.RemoveAt(i);
				else
					_particles[i] = particle;
			}
		}
	}

	public class AudioSource : Behaviour {
		/// <summary>Records the clip's name among the sounds played.</summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Host.Sounds.Add(clip.name); }
	}
}
