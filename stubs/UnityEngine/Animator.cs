// Stand-in for the game engine's Animator: named states of a given length that loop or hold at their
// end, with events that call a method by name on the object's scripts. The host gives each Animator
// its states; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Animator : Behaviour {
		class State {
			public string name;
			public float length;
			public bool loop;
			public string parameter;
			public (float time, string method)[] events;
		}

		List<State> states = new List<State>();
		State current;
		float stateTime;
		int changes;
		public float speed = 1;

		/// <summary>For the host: the first state added is the default one; a bool parameter, if any, starts it.</summary>
		public void AddState(string name, float length, bool loop = false, string parameter = null, params (float time, string method)[] events) {
			states.Add(new State { name = name, length = length, loop = loop, parameter = parameter, events = events });
		}

		/// <summary>Starts the state from its beginning; an unknown state changes nothing.</summary>
		public void Play(string stateName) {
			State s = states.Find(x => x.name == stateName);
			if (s == null) {
				Console.WriteLine("Warning: Animator.Play: state could not be found: " + stateName + " (on " + name + ")");
				return;
			}
			current = s;
			stateTime = 0;
			changes++;
		}

		public void SetTime(double time) {
			stateTime = (float)time;
			changes++;
		}

		/// <summary>True plays the state bound to the parameter; false, while that state plays, goes back to the default one.</summary>
		public void SetBool(string parameter, bool value) {
			foreach (State s in states) {
				if (s.parameter == parameter) {
					if (value) {
						Play(s.name);
					} else if (current == s) {
						Play(states[0].name);
					}
					return;
				}
			}
		}

		/// <summary>For the host: the name of the state that plays, or null.</summary>
		public string state {
			get { return current == null ? null : current.name; }
		}

		void OnEnable() {
			current = states.Count > 0 ? states[0] : null;
			stateTime = 0;
			changes++;
		}

		/// <summary>Moves the state on and fires the events it passes; a state that doesn't loop holds at its end.</summary>
		internal void Advance(float dt) {
			State s = current;
			if (s == null) {
				return;
			}
			float from = stateTime;
			stateTime += dt * speed;
			while (true) {
				float to = Math.Min(stateTime, s.length);
				int before = changes;
				foreach ((float time, string method) e in s.events) {
					if (e.time > from && e.time <= to) {
						Engine.SendMessage(gameObject, e.method);
						if (changes != before || !gameObject.liveActive || !enabled) {
							return;
						}
					}
				}
				if (stateTime < s.length) {
					return;
				}
				if (!s.loop || s.length <= 0) {
					stateTime = s.length;
					return;
				}
				stateTime -= s.length;
				from = 0;
			}
		}
	}
}
