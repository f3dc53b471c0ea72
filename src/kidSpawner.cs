/*
 * Spawns pooled kids at random child spawn points on a countdown that shortens over time. Each
 * fixed step while the level is ready, cooldown counts down; when it reaches zero a kid is spawned
 * and cooldown restarts at maxCooldown. The raiseSpawnSpeed coroutine multiplies maxCooldown every
 * rampUpSpeed seconds by a factor chosen from its current band, and an object tagged SpawnModifier
 * replaces the inspector values.
 */
using UnityEngine;
using System.Collections;

public class kidSpawner : MonoBehaviour {
	private Transform myTransform;
	private Transform[] kidSpawners;
	private Transform kidPool;
	[SerializeField]
	private Transform kidsOnPlay;
	private float cooldown;
	[SerializeField]
	private float maxCooldown;
	private levelManager lm;
	private int timesWithoutSwitching;
	[SerializeField]
	private float rampUpSpeed;
	private GameObject SpawnModifiers;
	private int maxScoreAllowed=50;
	//more enemies
	[SerializeField]
	private float stageOneMult=0.8f;
	//bigger holes
	[SerializeField]
	private float stageTwoMult=0.95f;
	//still too easy
	[SerializeField]
	private float stageThreeMult=0.98f;
	//The true main part of the game
	[SerializeField]
	private float stageFourMult=0.985f;


	// Use this for initialization

	void Start () {
		lm = Camera.main.GetComponent<levelManager> ();
		myTransform = this.transform;
		cooldown = 0;
		int numOfSpawners = transform.childCount;
		kidPool = GameObject.FindGameObjectWithTag ("kidPool").transform;
		SpawnModifiers = GameObject.FindGameObjectWithTag ("SpawnModifier");
		if (SpawnModifiers != null) {
			spawnModifiers modifiers = SpawnModifiers.GetComponent<spawnModifiers> ();
			maxCooldown = modifiers.getMaxCooldown ();
			rampUpSpeed = modifiers.getRampUpSpeed ();
			stageOneMult = modifiers.getStageOneMult ();
			stageTwoMult = modifiers.getStageTwoMult ();
			stageThreeMult = modifiers.getStageThreeMult ();
			stageFourMult = modifiers.getStageFourMult ();
		}
		StartCoroutine ("raiseSpawnSpeed");
		kidSpawners = new Transform[numOfSpawners];
		for (int i = 0; i < numOfSpawners; i++) {
			kidSpawners [i] = myTransform.GetChild (i);
		}
	}

	/// <summary>
	/// Applies one extra speed-up step immediately, on top of the timed ones.
	/// </summary>
	public void setTwoPlayers(){
		singleRaiseSpawnSpeed ();
	}
	void FixedUpdate () {
		if (lm.isReady ()) {
			// Exact comparison works because the countdown below is clamped to zero.
			if (cooldown == 0) {
				cooldown = maxCooldown;
				spawnKid ();

			} else {
				cooldown -= Time.fixedDeltaTime;
				if (cooldown < 0) {
					cooldown = 0;
				}
			}
		}

	}
	void singleRaiseSpawnSpeed(){

		// Bands shrink at different rates; e.g. with defaults 2.0 becomes 1.6, then 1.28, which
		// falls in the next band and then drops by 0.95 per step.
		if (maxCooldown > 1.40f) {
			maxCooldown = maxCooldown * stageOneMult;
		} else if (maxCooldown > 0.80f) {
			maxCooldown = maxCooldown * stageTwoMult;
		} else if (maxCooldown > 0.35f) {
			maxCooldown = maxCooldown * stageThreeMult;
		} else {
			maxCooldown = maxCooldown * stageFourMult;
		}
	}

	IEnumerator raiseSpawnSpeed(){
		while (true) {
			yield return new WaitForSeconds (rampUpSpeed);

				if (maxCooldown > 1.40f) {
					maxCooldown = maxCooldown * stageOneMult;
				} else if (maxCooldown > 0.80f) {
					maxCooldown = maxCooldown * stageTwoMult;
				} else if (maxCooldown > 0.35f) {
					maxCooldown = maxCooldown * stageThreeMult;
				} else {
					maxCooldown = maxCooldown * stageFourMult;
				}
			}
	}
	void spawnKid(){
		float chanceForBigKid = Random.Range (0f, 100f);
		int chosenIndex=0;
		int chosenChance=0;
		// 80% of spawns use pool child 0, the remaining 20% pool child 1.
		if (chanceForBigKid < 80f) {
			chosenChance = 10;
			chosenIndex =0;
		} else {
			chosenChance = 15;
			chosenIndex = 1;
		}
		int place = Random.Range (0, kidSpawners.Length);
		Transform kidType = kidPool.GetChild (chosenIndex);
		// When the pool type is empty or its first kid is still active, nothing spawns and this
		// cooldown cycle is spent.
		if (kidType.childCount > 0) {
			Transform kid = kidType.GetChild (0);
			if (!kid.gameObject.activeSelf) {
				// Reparenting takes the kid out of the pool, so the next GetChild(0) returns a
				// different kid.
				kid.parent = kidsOnPlay;
				kid.position = kidSpawners [place].position;
				kid.gameObject.SetActive (true);
			}
		}
	}
	}
