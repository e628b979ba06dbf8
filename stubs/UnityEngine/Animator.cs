// Stand-in for the Unity engine (not rebuilt): the Animator, run from its controller given as plain data
// (the stand-in for Unity's animator controller asset): states, animation events and bool transitions.
namespace UnityEngine
{
	public class AnimatorState
	{
		public string name;
		public float length = 1;
		public bool loop;
		public string next = "Idle";
		public List<AnimationEvent> events = new List<AnimationEvent>();
		// A bool parameter that is true takes the state to the named one.
		public Dictionary<string, string> transitions = new Dictionary<string, string>();
	}

	// At `time` seconds into its state, calls `functionName` on the object's components.
	public class AnimationEvent
	{
		public float time;
		public string functionName;
		public string stringParameter;
	}

	public struct AnimatorStateInfo
	{
		public string name; // for the host's screen
		public float length;
		public bool IsName(string stateName) { return name == stateName; }
	}

	public class Animator : Component
	{
		public List<AnimatorState> controller = new List<AnimatorState>();
		public float speed = 1;
		[NonSerialized] AnimatorState current;
		[NonSerialized] float stateTime;
		[NonSerialized] int entered;
		[NonSerialized] Dictionary<string, bool> bools = new Dictionary<string, bool>();

		AnimatorState Current
		{
			get
			{
				if (current == null)
					current = Find("Idle") ?? controller[0];
				return current;
			}
		}

		AnimatorState Find(string stateName) { return controller.Find(s => s.name == stateName); }

		public void Play(string stateName, int layer, float normalizedTime)
		{
			AnimatorState state = Find(stateName);
			if (state == null)
			{
				Debug.LogWarning("Animator.Play: state '" + stateName + "' could not be found");
				return;
			}
			Enter(state, normalizedTime * state.length);
		}

		void Enter(AnimatorState state, float time)
		{
			current = state;
			stateTime = time;
			entered++;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
		{
			return new AnimatorStateInfo { name = Current.name, length = Current.length };
		}

		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }

		internal void Advance(float deltaTime)
		{
			foreach (KeyValuePair<string, string> t in Current.transitions)
				if (GetBool(t.Key))
				{
					Enter(Find(t.Value), 0);
					break;
				}
			AnimatorState state = current;
			int at = entered;
			float from = stateTime;
			stateTime += deltaTime * speed;
			foreach (AnimationEvent e in state.events)
				if (e.time >= from && e.time < stateTime && at == entered && !destroyed)
					foreach (Component c in gameObject.components.ToArray())
						Engine.Call(c, e.functionName, e.stringParameter);
			if (at != entered || stateTime < state.length)
				return;
			if (state.loop)
				stateTime -= state.length;
			else
				Enter(Find(state.next), 0);
		}
	}
}
