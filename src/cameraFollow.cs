/*
 * Makes the camera follow one player horizontally: each frame it takes the object named Player
 * among those tagged Player, or else the last tagged one found. The camera moves only while that
 * player is within LimitDistanceX, easing by Time.deltaTime × smoothnessStrength (0.016 × 5 closes
 * 8% of the gap per frame), then clamps x to LimitsX and keeps y at 0 and z at -10.
 */
using UnityEngine;

public class cameraFollow : MonoBehaviour {

	[SerializeField]
	private Vector2 LimitsX;
	[SerializeField]
	private float LimitDistanceX;
	[SerializeField]
	private float smoothnessStrength;

	[SerializeField]
	private Transform player;
	private Transform myTransform;
	private Camera cam;

	// Use this for initialization
	void Start () {
		myTransform = this.transform;
	}
	
	// Update is called once per frame
	void Update () {
		GameObject[] tempPlayers = GameObject.FindGameObjectsWithTag ("Player");
		Transform thisPlayer = null;
		for (int i = 0; i < tempPlayers.Length; i++) {
			if (tempPlayers [i].name == "Player") {
				thisPlayer = tempPlayers [i].transform;
			}else if(i == tempPlayers.Length - 1 && thisPlayer == null){
				thisPlayer = tempPlayers[i].transform;
			}
		}
		player = thisPlayer;		

		if (player != null) {
			float newPosition = myTransform.position.x;
			float dif = myTransform.position.x - player.position.x;
			if (Mathf.Abs (dif) < LimitDistanceX) {
				newPosition = Mathf.Lerp (myTransform.position.x, player.position.x, Time.deltaTime * smoothnessStrength);
			}
			myTransform.position = new Vector3 (Mathf.Clamp (newPosition, LimitsX.x, LimitsX.y), 0f, -10f);
		}


	}
}
