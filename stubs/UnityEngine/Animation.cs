// Stand-in for the Unity engine's Animator: named states with a length, events, child windows and behaviours; no transitions and no blending.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	/// <summary>Plain data that the host fills per state.</summary>
	public class RuntimeAnimatorController : Object {
		public class State {
			internal float length;
			internal readonly List<(float time, string method, string argument)> events = new List<(float, string, string)>();
			internal readonly List<(string path, float from, float to)> windows = new List<(string, float, float)>();
			internal readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();

			/// <summary>At this time into the state, the method is sent to the animator's object with SendMessage.</summary>
			public State addEvent(float time, string method, string argument = null) { events.Add((time, method, argument)); return this; }
			/// <summary>The child at path is active from one time to the other into the state, inactive otherwise.</summary>
			public State addWindow(string path, float from, float to) { windows.Add((path, from, to)); return this; }
			public State addBehaviour(StateMachineBehaviour behaviour) { behaviours.Add(behaviour); return this; }
		}

		internal readonly Dictionary<string, State> states = new Dictionary<string, State>();

		public State addState(string stateName, float length) {
			State s = new State { length = length };
			states[stateName] = s;
			return s;
		}
	}

	public class AnimatorOverrideController : RuntimeAnimatorController {
	}

	public struct AnimatorStateInfo {
		public float length { get; internal set; }
	}

	public class StateMachineBehaviour : Object {
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	public class Animator : Behaviour {
		private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		private float stateTime;

		public RuntimeAnimatorController runtimeAnimatorController;
		/// <summary>The state now playing; set by Play.</summary>
		public string currentState { get; private set; }

		public void Play(string stateName) {
			if (stateName != currentState) {
				Play(stateName, -1, 0f);
			}
		}

		public void Play(string stateName, int layer, float normalizedTime) {
			foreach (StateMachineBehaviour b in state()?.behaviours.ToArray() ?? new StateMachineBehaviour[0]) {
				b.OnStateExit(this, GetCurrentAnimatorStateInfo(0), 0);
			}
			currentState = stateName;
			stateTime = normalizedTime * GetCurrentAnimatorStateInfo(0).length;
			foreach (StateMachineBehaviour b in state()?.behaviours.ToArray() ?? new StateMachineBehaviour[0]) {
				b.OnStateEnter(this, GetCurrentAnimatorStateInfo(0), 0);
			}
		}

		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetFloat(string name, float value) { parameters[name] = value; }

		/// <summary>A state the controller lacks is an empty state of length 1.</summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) {
			RuntimeAnimatorController.State s = state();
			return new AnimatorStateInfo { length = s == null ? 1f : s.length };
		}

		private RuntimeAnimatorController.State state() {
			RuntimeAnimatorController.State s = null;
			if (runtimeAnimatorController != null && currentState != null) {
				runtimeAnimatorController.states.TryGetValue(currentState, out s);
			}
			return s;
		}

		/// <summary>Moves the state's time on, sends the events passed and sets the windows' children.</summary>
		internal void advance(float deltaTime) {
			RuntimeAnimatorController.State s = state();
			float before = stateTime;
			stateTime += deltaTime;
			if (s == null) {
				return;
			}
			foreach (var e in s.events.Where(e => before <= e.time && e.time < stateTime).ToArray()) {
				gameObject.SendMessage(e.method, e.argument);
			}
			foreach (string path in runtimeAnimatorController.states.Values.SelectMany(x => x.windows).Select(w => w.path).Distinct()) {
				Transform child = transform.FindChild(path);
				if (child != null) {
					child.gameObject.SetActive(s.windows.Any(w => w.path == path && w.from <= stateTime && stateTime < w.to));
				}
			}
		}
	}
}
