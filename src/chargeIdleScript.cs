using UnityEngine;

/// <summary>
/// While this state is active, a sound loop plays under the animator object's name. Exit stops the
/// loop with that same name.
/// </summary>
public class chargeIdleScript : StateMachineBehaviour {

	// OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		Debug.Log("comecou charge animator "+animator.transform.name);
		Camera.main.transform.FindChild("SoundManager").GetComponent<soundManager>().playLoop("",animator.transform.name);
	}

	// OnStateExit is called when a transition ends and the state machine finishes evaluating this state
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		Debug.Log("acabou charge animator");
		Camera.main.transform.FindChild("SoundManager").GetComponent<soundManager>().interruptLoop(animator.transform.name);
	}
}
