// A plain stand-in of the Unity engine for running the game's scripts here: an Animator whose controller
// is given by the prefab's attributes:
//   transitions="Close:End,Show:Shown"  trigger:state pairs; a set trigger that has one moves the state there
//                                       on the next update and is consumed; any other trigger stays set
//                                       (until ResetTrigger) and does nothing
//   endAfter="0.5" next="End"           the entry state "Entry" moves to `next` once it has lasted that many seconds
using System.Collections.Generic;

namespace UnityEngine {
	public struct AnimatorStateInfo {
		string _name;

		public AnimatorStateInfo(string name) { _name = name; }

		public bool IsName(string name) { return _name == name; }
	}

	public class Animator : Behaviour {
		public string transitions = "", next = "";
		public float endAfter;
		List<string> _triggers = new List<string>();
		string _current = "Entry";
		float _time;

		public void SetTrigger(string name) {
			if(!_triggers.Contains(name))
				_triggers.Add(name);
		}

		public void ResetTrigger(string name) { _triggers.Remove(name); }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo(_current); }

		void Update() {
			_time += Time.deltaTime;
			if(endAfter > 0 && _current == "Entry" && _time >= endAfter) {
				Go(next);
				return;
			}
			foreach(var pair in transitions.Split(',')) {
				var parts = pair.Split(':');
				if(parts.Length == 2 && _triggers.Remove(parts[0].Trim())) {
					Go(parts[1].Trim());
					return;
				}
			}
		}

		void Go(string name) {
			_current = name;
			_time = 0;
		}
	}
}
