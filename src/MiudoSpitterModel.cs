/*
 * Kid that walks toward the nearest player, halts within 2 units, and from under 7 units away
 * spits balls drawn from its own pool. Start builds pooledAmount inactive balls; Update counts
 * down cooldown, then chargeTime, then starts the Spit coroutine, which resets both timers. Once
 * asleep, Update hands movement to the base class flight in moveToBed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MiudoSpitterModel : MiudoModel {

	[SerializeField]
	private float fireTime;
	private float xDif;
	private Vector2 playerPos;
	[SerializeField]
	private GameObject spitBall;
	[SerializeField]
	private int pooledAmount;
	List<GameObject> spitBalls;
	private GameObject spitter;
	private float cooldown=1;
	private float chargeTime=0.5f;


	//INICIO
	void Start () {
		generalStart ();
		hp = 3;
		spitBalls  = new List<GameObject>();
		spitter = myTransform.FindChild ("Spitter").gameObject;
		for (int i = 0; i < pooledAmount; i++) {
			GameObject ball = (GameObject) Instantiate (spitBall);
			ball.SetActive (false);
			ball.name = "SpitBall";
			spitBalls.Add (ball);
		}
	}

	/// <summary>
	/// Uses the first inactive ball; if all are in flight it does nothing, timers stay at or below
	/// zero and the attempt is repeated next frame.
	/// </summary>
	IEnumerator Spit(){
		if (!asleep) {
			for (int i = 0; i < spitBalls.Count; i++) {
				if (!spitBalls [i].activeInHierarchy) {
					anim.Play ("Spit", -1, 0);
					// Set before the wait so the next frames see a positive cooldown and do not
					// start a second Spit during the 0.4 s wind-up.
					cooldown = 2f;
					chargeTime = 1f;
					spitting = true;
					Invoke ("cancelSpit", 0.5f);
					yield return new WaitForSeconds (0.4f);
					// Checked again after the wait because a fatal hit during the wind-up puts the
					// kid to sleep.
					if (!asleep) {
						spitBalls [i].transform.position = spitter.transform.position;
						spitBalls [i].transform.rotation = spitter.transform.rotation;
						spitBalls [i].SetActive (true);
						sm.PlaySFX ("kidsSpit");
						if (playerPos.x > myTransform.position.x) {
							spitBalls [i].SendMessage ("setDirection", 1);
						} else {
							spitBalls [i].SendMessage ("setDirection", -1);
						}
					}
					break;

				}
			}
		}
	}
	void cancelSpit(){
		spitting = false;
	}
	void OnEnable(){
		generalEnable ();
		// Undoes the -1 sorting order set by a fatal hit in the previous life.
		sr.sortingOrder = 0;

	}

	void Update () {
		if (lm.isReady () && miniStun <= 0) {
			if (!asleep) {
				findNearestPlayer ();
				playerPos = nannyScript.getPosition ();
				xDif = Mathf.Abs (playerPos.x - myTransform.position.x);
				float xMove = Mathf.Sign (playerPos.x - myTransform.position.x);
				//Para nao ficar ziguezagueando
				if (xDif <= 2 || spitting) {
					xMove = 0;
				}

				if (cooldown <= 0 && xDif < 7) {
					xDif = 0;
					if (chargeTime <= 0) {
						StartCoroutine ("Spit");
					} else {
						chargeTime -= Time.deltaTime;
					}

				} else {
					cooldown -= Time.deltaTime;
				}
				Move (xMove, 0);
			} else {
				moveToBed ();
			}

			updateAnimParams ();

		} else {
			// This branch also runs while the level is not ready; miniStun is clamped so it never
			// goes negative.
			miniStun -= Time.deltaTime;
			if (miniStun < 0) {
				miniStun = 0;
			}
		}
	}

	/// <summary>
	/// Lets the caller learn whether a hit of this damage would be fatal before calling getHit.
	/// </summary>
	public bool willDie(float damage){
		return (hp - damage <= 0);
	}
	public void getHit(float[] data){
		takeHit (data);
	}
}
