/*
 * Spit projectile that moves horizontally 0.1 units per frame, not scaled by deltaTime, in the
 * direction set by setDirection. It deactivates itself when no camera can see its sprite or when
 * it touches a collider named playerMainCollider, after calling hitBySpit on that player.
 */
using UnityEngine;

public class SpitBallModel : MonoBehaviour {
	private Transform myTransform;
	private int direction;
	private SpriteRenderer sr;
	// Use this for initialization
	void Start () {
		sr = gameObject.GetComponent<SpriteRenderer> ();
		if(myTransform==null){
			myTransform=this.transform;
		}
	}

	public void setDirection(int dir){
		// Sent right after the ball is activated, which can be before Start has run, so the
		// transform is cached here too.
		if(myTransform==null){
			myTransform=this.transform;
		}
		direction = dir;
		// A scale of -1 mirrors the sprite to match leftward travel.
		myTransform.localScale = new Vector3(dir, 1, 1);
	}
	void unactivate(){
		myTransform.gameObject.SetActive(false);
	}

	void OnTriggerEnter2D(Collider2D coll){
		if (coll.gameObject.name == "playerMainCollider") {
			coll.gameObject.GetComponentInParent<playerModel> ().hitBySpit ();
			unactivate ();
		}
	}
	// Update is called once per frame
	void Update () {
		if (sr.isVisible) {
			myTransform.position = new Vector2 (myTransform.position.x + (direction * 0.1f), myTransform.position.y);
		} else {
			unactivate ();
		}
	}
}
