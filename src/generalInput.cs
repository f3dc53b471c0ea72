using UnityEngine;

/// <summary>
/// One player's keys. GetInput takes this frame's key states, and the getters answer from them.
/// The defaults are player one's; the scene gives player two its own.
/// </summary>
public class generalInput : MonoBehaviour {

	[SerializeField]
	private KeyCode leftKey = KeyCode.LeftArrow;
	[SerializeField]
	private KeyCode rightKey = KeyCode.RightArrow;
	[SerializeField]
	private KeyCode fireKey = KeyCode.Z;
	[SerializeField]
	private KeyCode specialKey = KeyCode.X;
	[SerializeField]
	private KeyCode startKey = KeyCode.Return;

	private float horizontal;
	private bool fire;
	private bool fireDown;
	private bool fireUp;
	private bool specialDown;
	private bool startDown;
	private bool anyDown;

	/// <summary>
	/// Answers whether any of this player's keys is held, pressed or released this frame.
	/// </summary>
	public bool GetInput(){
		bool anyKey = false;
		anyDown = false;
		foreach (KeyCode key in new KeyCode[] { leftKey, rightKey, fireKey, specialKey, startKey }) {
			anyDown = anyDown || Input.GetKeyDown (key);
			anyKey = anyKey || Input.GetKey (key) || Input.GetKeyDown (key) || Input.GetKeyUp (key);
		}
		// Left and right held together cancel out.
		horizontal = 0;
		if (Input.GetKey (leftKey)) {
			horizontal -= 1;
		}
		if (Input.GetKey (rightKey)) {
			horizontal += 1;
		}
		fire = Input.GetKey (fireKey);
		fireDown = Input.GetKeyDown (fireKey);
		fireUp = Input.GetKeyUp (fireKey);
		specialDown = Input.GetKeyDown (specialKey);
		startDown = Input.GetKeyDown (startKey);
		return anyKey;
	}

	public float getHorizontalInput(){
		return horizontal;
	}

	public bool getFire(){
		return fire;
	}

	public bool getFireDown(){
		return fireDown;
	}

	public bool getFireUp(){
		return fireUp;
	}

	public bool getSpecialFireDown(){
		return specialDown;
	}

	public bool getStartDown(){
		return startDown;
	}

	public bool getAnyButtonDown(){
		return anyDown;
	}
}
