/*
 * Keeps one trail object per live particle, keyed by the particle's random seed, and moves it to
 * the particle's world position each frame; trails whose particle has gone are destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace FX {
	
	public class ParticleTrailEffect : MonoBehaviour {

		public GameObject _trailPrefab;
		public Transform _trailsFolder;

		private ParticleSystem _system;
		private Hashtable _trails = new Hashtable();
		private List<uint> _cache = new List<uint>();
		private List<uint> _toRemove = new List<uint>();

		public void Start() {
		
			_system = GetComponent<ParticleSystem>();
		}

		private void Update () {

			var particles = new ParticleSystem.Particle[_system.main.maxParticles];
			var count = _system.GetParticles(particles);

			_cache.Clear();

			for(int i = 0; i < count; i++) {

				var id = particles[i].randomSeed;
				var position = particles[i].position;

				if(!_trails.ContainsKey(id)) {

					// The spawn position is replaced at once by the TransformPoint position below.
					var trail = UnityHelper.CreatePrefab(_trailPrefab, transform, transform.position + position, "trail");

					_trails.Add(id, trail);
				}

				var trailObj = _trails[id] as GameObject;
				trailObj.transform.position = transform.TransformPoint(position);

				_cache.Add(id);
			}
		
			// Keys are gathered first and removed after the loop, because a Hashtable cannot be
			// changed while it is being enumerated.
			_toRemove.Clear();

			foreach(DictionaryEntry pair in _trails) {

				var id = (uint)pair.Key;

				if(!_cache.Contains(id)) { 

					_toRemove.Add(id);

					var gameObject = pair.Value as GameObject;
					Destroy(gameObject);
				}
			}

			foreach(var key in _toRemove) {

				_trails.Remove(key);
			}
		}
	}
}
