/*
 * Drives a kid enemy that walks toward the nearest player, stands still briefly once within 3
 * units, then leaps at them and clings on. Update runs this chase, charge and jump cycle each
 * frame while the level is ready and no mini-stun remains. OnTriggerEnter2D switches the kid to
 * the attached state and sets the cling angle valZ, which Update then holds.
 */
using UnityEngine;

public class MiudoBasicoModel : MiudoModel {

    private Vector2 attachDist;
	[SerializeField]
	private float jumpAccel;
	[SerializeField]
	private float jumpBegginingSpeed;
	
	private bool charging;
	private float jumpYspeed;
	/// <summary>
	/// Seconds the kid stands still before leaping; Jump restores it to 0.5 for the next approach.
	/// </summary>
	private float jumpCharge = .5f;
	private float valZ = 0;

	// Use this for initialization
	void Start () {
		generalStart ();
	}

	void OnEnable () {
		generalEnable ();
		sr.sortingOrder = 1;
		charging = false;
	}

	void Jump () {
		sm.PlaySFX("kidsJump");
		jumping = true;
		charging = false;
		// Scaling the base speed by a random factor from 0.8 to 1.1 makes jump heights vary
		// between kids.
		jumpYspeed = jumpBegginingSpeed * Random.Range (0.8f, 1.1f);
		jumpCharge = 0.5f;
	}

	void Update () {
		if (lm.isReady () && miniStun <= 0f ) {
			if ( !asleep) { 
				if ( !attached ) {
					findNearestPlayer ();
					Vector2 nannyPos = nannyScript.getPosition ();
					float xDist = Mathf.Abs (nannyPos.x - myTransform.position.x);
					if (charging && !jumping) {
						if ( jumpCharge <= 0f ) {
							Jump ();
						} else {
							anim.SetFloat ("speedx", 0);
							jumpCharge -= Time.deltaTime;
						}
					} else if (xDist < 3f || jumping) {
						if (!jumping && !attached) {
							charging = true;
						} else if (jumping && !attached) {
							Move (Mathf.Sign (nannyPos.x - myTransform.position.x), jumpYspeed);
							// Vertical speed drops by jumpAccel per second, so the arc rises and
							// then falls.
							jumpYspeed -= Time.deltaTime * jumpAccel;
						}
					} else if (nannyPos.x > myTransform.position.x) {
						Move (1, 0);
					} else {
						Move (-1, 0);
					}
				} else {
					if ( nannyScript.isDead () && lm.isReady () ) {
						myTransform.rotation = Quaternion.Euler(0, 0, 0); 
						myTransform.FindChild("shadow").localRotation = Quaternion.Euler(0, 0, 0);
						attached = false;
					} else {
						myTransform.rotation = Quaternion.Euler(0, 0, valZ); 
						myTransform.FindChild("shadow").localRotation = Quaternion.Euler(0, 0, -valZ);
					}
				}
			} else {
				moveToBed ();
			}
			updateAnimParams ();
		} else {
			// This branch also runs while the level is not ready, so the stun keeps draining then.
			miniStun -= Time.deltaTime;
			//mantém para que não fique negativo
			if (miniStun < 0) {
				miniStun = 0;
			}
		}
	}

	public void getHit (float[] data) {
		takeHit (data);
	}

	public bool willDie (float damage) {
		return hp - damage <= 0;
	}

	void OnTriggerEnter2D(Collider2D other) {
		if (other.name == "playerMainCollider" && !attached) {
			attached = true;
			myTransform.FindChild("shadow").gameObject.SetActive(false);
			anim.SetBool("attached", true);
			anim.Play("attached", -1, 0f);
			Vector2 targetPos = other.transform.parent.FindChild("kidTargetRot").position;
			Transform attachedKids = other.transform.parent.FindChild("attachedKids");
			transform.parent = attachedKids;
			myTransform.position += attachedKids.localPosition;
			// valZ is recomputed only when the kid ends up above the target point; otherwise it
			// keeps its previous angle.
			if ( targetPos.y < myTransform.position.y ) {
				Vector3 tempPos = targetPos;
				tempPos.z = myTransform.position.z;
				Vector3 diff = myTransform.position - tempPos;
				//lado esquerdo
				if ( targetPos.x > myTransform.position.x ) {
					// Example: a diff of (1, 1) gives atan(1) = 45 degrees, minus 90, so valZ is
					// -45 on the left side, while the right side's formula gives +45.
					valZ = Mathf.Atan(Mathf.Abs(diff.x) / Mathf.Abs(diff.y));
					valZ *= Mathf.Rad2Deg;
					valZ -= 90;
				} else {
					valZ = Mathf.Atan(Mathf.Abs(diff.y) / Mathf.Abs(diff.x));
					valZ *= Mathf.Rad2Deg;
				}
			}
		}
	}
}
