using UnityEngine;

//responsible for passing on to the appropriate scrips when there is a collision
public class weaponColliderScript : MonoBehaviour {

	//the script of the parent character
	private playerModel parentScript;

	// Use this for initialization
	void Start () {
		//ATTENTION: If the hierarchy gets changes, this needs to be updated with the appropriate level of .parent. 
		parentScript = transform.parent.parent.GetComponent<playerModel>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	//call the wrapper in player Model
	void OnTriggerEnter2D(Collider2D other){
		// Hits go to the playerModel two levels up, which is found once in Start.
		parentScript.weaponHit(other);
	}
}
