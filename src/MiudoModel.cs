/*
 * Drives one pooled enemy kid through its life: walking toward the nearest player inside clamped
 * limits, taking hits, then flying along an arc to a random on-screen bed, sleeping, and returning
 * to the pool. A subclass calls generalStart from Start and generalEnable from OnEnable, then each
 * frame calls Move while awake or moveToBed once asleep, followed by updateAnimParams. A fatal hit
 * in takeHit runs homeRun or flyBack, which call die and set up the flight state that moveToBed
 * reads. When the kid reaches its target, disable schedules blinkNow after one second and realHide
 * after two, which deactivates the kid and reparents it into the pool.
 */
using UnityEngine;

public class MiudoModel : MonoBehaviour {

	//status
	protected int life;
	protected bool asleep;
	protected bool disabled;
	protected Animator anim;
	protected Rigidbody2D myRigidbody;
	/// <summary>
	/// Vector2.zero marks "no flight target"; moveToBed resets it to zero on landing and the gizmo
	/// only draws when it is non-zero.
	/// </summary>
	protected Vector2 deathTarget = Vector2.zero;
	protected Transform myTransform;
	protected SpriteRenderer sr;
	protected Transform thisKidPool;

	//para evitar bugs
	[SerializeField]
	protected GameObject player;
	protected float direction;
	/// <summary>
	/// A hit copies maxStun into miniStun; subclasses count miniStun down and skip their behaviour
	/// until it reaches zero.
	/// </summary>
	protected float maxStun = 0.3f;
	protected float miniStun;
	protected bool jumping;
	protected bool attached;
	protected bool spitting;
	protected soundManager sm;
	[SerializeField]
	private AnimatorOverrideController[] animControlsOver;
	protected Transform kidsOnPlay;
	protected levelManager lm;

	//parametros
	[SerializeField]
	private bool homerun;
	[SerializeField]
	protected float hp;
	[SerializeField]
	private float maxSpeed = 1f;
	[SerializeField]
	private float homerunSpeed = 30f;
	[SerializeField]
	private float homerunBGSlow = 4f;
	[SerializeField]
	private Vector2 limitsLow;
	[SerializeField]
	private Vector2 limitsHigh;
	[SerializeField]
	private Vector2 sleepingPaddingMin;
	[SerializeField]
	private Vector2 sleepingPaddingMax;
	/// <summary>
	/// Apex height of the flyBack arc, used to size the launch speed so the rise to this height and
	/// the fall to the bed fit the flight time.
	/// </summary>
	protected float yVoo = 4f;
	protected Vector2 dirVector;
	/// <summary>
	/// Stays zero until the upward phase of flyBack stops; it then holds the remaining height above
	/// the target and scales the shrink on the way down.
	/// </summary>
	protected float yDif;
	protected float flightStarted;
	protected Vector2 onHitPos;
	/// <summary>
	/// Flight duration in seconds; moveToBed splits the flight into phases at fractions of it (0.3,
	/// 0.4, 0.5, 0.6).
	/// </summary>
	protected float flyTempo = 1f;
	protected float flySpeed = 1f;
	[SerializeField]
	private float slowMultiplier = 0.7f;
	[SerializeField]
	private float flyMultiplier = 0.8f;

	private float ySpeed;
	private float rotateOnDeath;
	private float yAccel;

	protected playerModel nannyScript;
	protected ColorSwapper cSwapper;


	//morre
	protected void die(){
		asleep = true;
		myTransform.parent = kidsOnPlay;
		myRigidbody.isKinematic = true;
		myTransform.GetComponent<BoxCollider2D> ().enabled = false;
		myTransform.FindChild ("shadow").gameObject.SetActive (false);
	}
	protected void generalStart(){
		// Integer Random.Range excludes its upper bound, so any index into animControlsOver can be
		// chosen.
		int temp = Random.Range (0, animControlsOver.Length);
		hp = 3;
		sm = GameObject.FindGameObjectWithTag ("SoundManager").GetComponent<soundManager> ();
		lm = Camera.main.GetComponent<levelManager> ();
		myTransform = this.transform;
		thisKidPool = GameObject.FindGameObjectWithTag ("kidPool").transform.FindChild ("basicKids");
		anim = this.gameObject.GetComponent<Animator>();
		anim.runtimeAnimatorController = animControlsOver [temp];
		cSwapper = gameObject.GetComponent<ColorSwapper> ();
		// Integer overload, so the colour set is one of 1 to 4.
		cSwapper.SetColors(Random.Range (1, 5));
		myRigidbody = this.GetComponent<Rigidbody2D> ();
		//FIND NEAREST PLAYER
		findNearestPlayer ();
		sr = this.transform.FindChild ("SpriteHolder/body").GetComponent<SpriteRenderer>();
		kidsOnPlay = GameObject.FindGameObjectWithTag ("kidsOnPlay").transform;
	}
	//para se movitar
	protected void Move(float xInput, float yInput){
		float xMove = xInput * Time.deltaTime * maxSpeed;
		float yMove;
		if (!jumping) {
			yMove = -1f * Time.deltaTime;
		} else {
			yMove = yInput * Time.deltaTime;
		}
		float newX = Mathf.Clamp (myTransform.position.x + xMove, limitsLow.x, limitsHigh.x);
		float newY = Mathf.Clamp (myTransform.position.y + yMove, limitsLow.y, limitsHigh.y);
		// Compares the position from before this frame's move, so jumping clears on the frame
		// after the kid has already been clamped to the floor.
		if (myTransform.position.y == limitsLow.y && yMove < 0) {
			jumping = false;
		}
		myTransform.position = new Vector2 (newX, newY);
		anim.SetFloat("speedx", Mathf.Abs(xInput));
		anim.SetFloat("speedy", Mathf.Sign(yInput));
	}

	//encontra o player mais perto, float aceito: menor distancia
	protected void findNearestPlayer(){

		// Expects at least one object tagged Player; the first one found is the starting best and
		// a later one replaces it only when strictly closer, so ties keep the earlier.
		GameObject[] playersFound = GameObject.FindGameObjectsWithTag ("Player");
		GameObject closestPlayer = playersFound [0];
		float closestPlayerVal = Vector3.Distance (closestPlayer.transform.position, myTransform.position); 
		for (int i = 1; i < playersFound.Length; i++) {
			float distBetweenTemp = Vector3.Distance (playersFound [i].transform.position, myTransform.position);
			if (distBetweenTemp < closestPlayerVal) {
				closestPlayerVal = distBetweenTemp;
				closestPlayer = playersFound [i];
			}

		}
		player = closestPlayer;
		nannyScript = player.GetComponent<playerModel>();
	}

	//recebe ataque
	protected void takeHit(float[] data){
		if (hp - data[1] <= 0) {
			attached = true;
			// Drawing the flying kid behind the sprites at order 0; the spitter's OnEnable sets it
			// back to 0.
			sr.sortingOrder = -1;
			if (data [2] == 1) {
				homeRun (data [0]);
			} else {
				flyBack (0);
			}
		} else {
			hp -= data [1];
			anim.Play ("levaporrada" + Random.Range (0, 2));
			miniStun = maxStun;		
		}

	}

	protected void homeRun(float dir){
		die ();
		GameObject bed = getRandomBed ();
		Bounds tempBounds = bed.GetComponent<SpriteRenderer> ().bounds;
		Vector2 spriteSize = new Vector2 (tempBounds.size.x, tempBounds.size.y);
		// auxPos is the bed's top-left corner moved inward by sleepingPaddingMin. Example: bed
		// centred at (0,0), size (4,2), both paddings (0.5,0.2): auxPos is (-1.5,0.8), rect width
		// 3, height 1.6, so the target x lies in [-1.5,1.5] and y in [0,0.8].
		Vector2 auxPos = new Vector2 (bed.transform.position.x - spriteSize.x/2 + sleepingPaddingMin.x, bed.transform.position.y + spriteSize.y/2 - sleepingPaddingMin.y);
		Rect bedRect = new Rect (auxPos.x, auxPos.y, spriteSize.x - (sleepingPaddingMin.x + sleepingPaddingMax.x), spriteSize.y - (sleepingPaddingMin.y + sleepingPaddingMax.y));
		Vector2 finalTarget = new Vector2 (Random.Range(bedRect.x,bedRect.x + bedRect.size.x),Random.Range(bedRect.y,bedRect.y - (bedRect.size.y/2)));
		deathTarget = finalTarget;
		ySpeed = homerunSpeed;
		dirVector = dirVector.normalized;
		// Degrees added every frame in moveToBed, 15 to 39 because the integer upper bound is
		// excluded, with a random sign.
		rotateOnDeath = Random.Range (15, 40);
		int signale = Random.Range (0, 2);
		if (signale == 1) {
			rotateOnDeath *= -1;
		}
		flightStarted = Time.time;
		onHitPos = myTransform.position;
		homerun = true;
	}

	/// <summary>
	/// Returns a random bed whose sprite is on screen, dropping hidden ones as it goes. If none is
	/// visible the last bed left is returned.
	/// </summary>
	GameObject getRandomBed(){
		System.Collections.Generic.List<GameObject> tempBedsVisible = new System.Collections.Generic.List<GameObject>();
		int tempIndex = 0;
		GameObject[] tempBeds = GameObject.FindGameObjectsWithTag ("cama");
		for (int i = 0; i < tempBeds.Length; i++) {
			tempBedsVisible.Add (tempBeds [i]);
		}
		tempIndex = Random.Range (0, tempBedsVisible.Count);
		// Each miss removes the bed it tested, so every bed is tested at most once; the Count > 1
		// guard leaves one bed to return.
		while (tempBedsVisible.Count > 1 && !tempBedsVisible[tempIndex].GetComponent<SpriteRenderer>().isVisible) {
			tempBedsVisible.RemoveAt (tempIndex);
			tempIndex = Random.Range (0, tempBedsVisible.Count);
		}
		return tempBedsVisible [tempIndex];
	}

	protected void flyBack(float dir){
		die ();
		GameObject bed = getRandomBed ();
		Bounds tempBounds = bed.GetComponent<SpriteRenderer> ().bounds;
		Vector2 spriteSize = new Vector2 (tempBounds.size.x, tempBounds.size.y);
		Vector2 auxPos = new Vector2 (bed.transform.position.x - spriteSize.x/2 + sleepingPaddingMin.x, bed.transform.position.y + spriteSize.y/2 - sleepingPaddingMin.y);
		Rect bedRect = new Rect (auxPos.x, auxPos.y, spriteSize.x - (sleepingPaddingMin.x + sleepingPaddingMax.x), spriteSize.y - (sleepingPaddingMin.y + sleepingPaddingMax.y));
		Vector2 finalTarget = new Vector2 (Random.Range(bedRect.x,bedRect.x + bedRect.size.x),Random.Range(bedRect.y,bedRect.y - (bedRect.size.y/2)));
		deathTarget = finalTarget;
		dirVector = deathTarget - (Vector2)myTransform.position;
		// Rise from the current height up to yVoo plus the fall from yVoo down to the bed centre
		// lowered by sleepingPaddingMin.y. Example: yVoo 4, kid at y -2, that bed level at -1.2:
		// maxYDif is 5.2 + 6 = 11.2.
		float maxYDif = (yVoo - (auxPos.y - spriteSize.y / 2)) + (yVoo - myTransform.position.y);
		float speedY =  maxYDif / (flyTempo / 2);
		// With flyTempo 1 the example gives speedY 22.4 and yAccel 44.8, and the launch speed is
		// 22.4 × flyMultiplier (17.92 at 0.8).
		yAccel = speedY / (flyTempo / 2);
		ySpeed = speedY * flyMultiplier;
		dirVector = dirVector.normalized;
		onHitPos = myTransform.position;
		rotateOnDeath = Random.Range (5, 15);
		int signale = Random.Range (0, 2);
		if (signale == 1) {
			rotateOnDeath *= -1;
		}
		flightStarted = Time.time;
		anim.Play ("flyingaway", -1, 0);
	}

	private void makeSound(string soundType){
		sm.PlaySFX (soundType);
	}
	protected void moveToBed(){
		float timeOfFlight = Time.time - flightStarted;
		// Flight goes on while the kid is above its target, and always for the first half of
		// flyTempo so a launch from below the bed still arcs.
		if (myTransform.position.y > deathTarget.y || timeOfFlight < (flyTempo / 2)) {
			if (!homerun) {
				float dirY = myTransform.position.y + ySpeed * Time.deltaTime;
				//ACELERA I decelera
				if (timeOfFlight > flyTempo * 0.4f && timeOfFlight < flyTempo * 0.6f) {
					// Between 40% and 60% of the flight the speed is damped by 0.7 each frame to
					// round off the apex; otherwise gravity-like deceleration applies until ySpeed
					// is no longer above -2.
					ySpeed *= 0.7f;
				} else if (ySpeed > -2) {
					ySpeed -= yAccel * Time.deltaTime;
				}
				//INSTA-PARA, usado no inicio
				if (ySpeed < 0.5 && yDif == 0) {
					ySpeed = 0;
					yDif = (myTransform.position.y - deathTarget.y);
				}
				//CRIANCINHA VOANDO
				//ENCOLHENDO NO VOO
				if (timeOfFlight < flyTempo * 0.3f) {
					myTransform.localScale = new Vector3 (Mathf.Sign (myTransform.localScale.x) * (1 + timeOfFlight), 1 + timeOfFlight, 1);
				} else if (timeOfFlight > flyTempo * 0.5f || timeOfFlight < flyTempo) {
					//ESTICANDO NA VOLTA
					if (yDif != 0) {
						// Scale runs from 1.7 at the apex (remaining height equals yDif) down to
						// 0.7 on the target row.
						float dynamicScale = 0.7f + ((myTransform.position.y - deathTarget.y) / (yDif));
						myTransform.localScale = new Vector3 (Mathf.Sign (myTransform.localScale.x) * dynamicScale, dynamicScale, 1);
					}
				}

				myTransform.Rotate (new Vector3 (0, 0, rotateOnDeath));
				// Mathf.Lerp clamps its factor at 1, so after flyTempo seconds x stays at the
				// target while y keeps falling.
				float dirX = Mathf.Lerp (onHitPos.x, deathTarget.x, timeOfFlight / flyTempo);
				myTransform.position = new Vector2 (dirX, dirY);
			} else {

				// Once the kid has left the screen its upward speed is cut by slowMultiplier every
				// frame, and below 0.5 it snaps to zero.
				if (!sr.isVisible && ySpeed > 0) {
					ySpeed *= slowMultiplier;
				}	
				if (ySpeed > 0 && ySpeed < 0.5) {
					ySpeed = 0;
				}
				if (timeOfFlight < flyTempo * 0.5f) {
					myTransform.localScale = new Vector3 (Mathf.Sign (myTransform.localScale.x) * (1 + timeOfFlight), 1 + timeOfFlight, 1);
				} else {
					if (ySpeed == 0) {
						if (myTransform.position.y > deathTarget.y) {
							// After the rise stops, the kid drifts down over flyTempo ×
							// homerunBGSlow seconds; e.g. 8 units above the target with flyTempo 1
							// and homerunBGSlow 4 gives -2 units per second for 4 seconds.
							ySpeed = ((deathTarget.y - myTransform.position.y) / (flyTempo * homerunBGSlow));
						}
					}

					myTransform.localScale = new Vector3 (Mathf.Sign (myTransform.localScale.x) * 0.7f, 0.7f, 1);
				}
				float dirY = myTransform.position.y + ySpeed * Time.deltaTime;
				myTransform.Rotate (new Vector3 (0, 0, rotateOnDeath));
				float dirX = Mathf.Lerp (onHitPos.x, deathTarget.x, timeOfFlight / flyTempo);
				myTransform.position = new Vector2 (dirX, dirY);


			}
		} else if (!disabled){			
			deathTarget = Vector2.zero;
			disable ();
		}
	}
	/// <summary>
	/// Resets everything a previous flight changed so a pooled kid can be reused. OnEnable runs
	/// before Start on first activation, so components that generalStart fetches may still be null
	/// here and are looked up on demand.
	/// </summary>
	protected void generalEnable(){
		asleep = false;
		disabled = false;
		hp = 3;
		if (myTransform == null) {
			myTransform = this.transform;
		}
		if (myRigidbody == null) {
			myRigidbody = this.gameObject.GetComponent<Rigidbody2D>();
		}
		jumping = false;
		attached = false;
		myTransform.GetComponent<BoxCollider2D> ().enabled = true;
		myTransform.localScale = new Vector3 (1f, 1f, 1f);
		yDif = 0;
		if (anim == null) {
			anim = this.gameObject.GetComponent<Animator> ();
		}
		anim.Play ("noblink", -1, 0);
		myTransform.rotation = Quaternion.identity;
		homerun = false;
		myTransform.FindChild ("shadow").gameObject.SetActive (true);
		if (sr == null) {
			sr = this.transform.FindChild ("SpriteHolder/body").GetComponent<SpriteRenderer>();
		}
	}

	protected void updateAnimParams() {
		// Skipped while asleep or attached so facing does not overwrite the flight scale; when x
		// positions are equal the previous facing is kept.
		if(!asleep && !attached) {
			if (player.transform.position.x - myTransform.position.x > 0){
				myTransform.localScale = new Vector3(1f, 1f, 1f);
			}
			if (player.transform.position.x - myTransform.position.x < 0){
				myTransform.localScale = new Vector3(-1f, 1f, 1f);
			}
		}

		//Para a animacao que ele nao esta quieto
		anim.SetBool ("jumping", jumping);
		anim.SetBool ("attached", attached);
		anim.SetBool ("asleep", asleep);
		anim.SetBool ("spitting", spitting);
	}

	protected void disable(){
		anim.Play ("sleep", -1, 0);
		this.myTransform.rotation = Quaternion.identity;
		Invoke ("blinkNow", 1f);
		disabled = true;
		Invoke ("realHide", 2f);
	}

	void blinkNow(){
		anim.Play ("blink", -1, 0);
	}

	protected void realHide(){
		myTransform.gameObject.SetActive (false);
		// The kid leaves kidsOnPlay and goes back under the pool's basicKids child, where the
		// spawner can take it again.
		myTransform.parent = thisKidPool;
	}
		//DEBUG
	void OnDrawGizmosSelected(){
		if (deathTarget != Vector2.zero) {
			Gizmos.color = Color.blue;
			Gizmos.DrawLine (this.transform.position, deathTarget);
		}
	}

}
