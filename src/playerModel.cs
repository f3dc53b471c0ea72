using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Audio;
using System.Collections.Generic;
/// <summary>
/// Player controller shared by both characters: walking, quick/charged/special swings, pile-up
/// escape by mashing, stress and special meters, combo score and slow motion. Subclasses drive it
/// by calling generalStart, generalUpdate and generalFixedUpdate.
/// </summary>
public class playerModel : MonoBehaviour {
	
	
	//meta-class variables
	
	protected int direction;//for flip of the sprite
	/// <summary>
	/// Only player 1 gets ourType "main", which picks the charged-hit voice line in heavyAttack.
	/// The input holder needs a child named "p" plus the number, e.g. "p2".
	/// </summary>
	public void assignPlayer(int nr){
		if (nr == 1) {
			ourType = "main";
		}

		pInput = GameObject.Find ("InputHolder/p" + nr).GetComponent<generalInput> ();

	}

	//--------- Class public variables ----------//
	protected bool pileUp;

	//--------- Class protected variables -------//
	protected soundManager sm;
	protected levelManager lm;
	protected gameManager gm;
	[SerializeField]
	protected int maxStress = 1000;//max stress of player, depois pode ser variável para balance
	/// <summary>
	/// Infinity makes Time.time minus this negative, so no charge can start before the first fire
	/// press. Zero means no press is pending, so fire-up does not start an attack.
	/// </summary>
	protected float startChargeAttack = Mathf.Infinity;//this time is so we can start charging up our attack, 0 - not charging; other value most be MORE than 0, if its less it will not interpret the commands as a charging command
	protected string currentAttack = string.Empty;//the current attack we are doing (pointer by other function to a Damage instance)
	[SerializeField]
	protected float maxSpeed = 1; //max speed in walking in units/second

	protected string nextPileAnim = "pileupA"; //changed in the function to pileup the player

	protected int maxSpecial = 100; //the value needed for it
	[SerializeField]
	protected int pileUpStress = 300;//the value given when press pileup
	[SerializeField]
	protected int spitBallStress = 100; //value given by the spitBall
	protected Transform uiHolder;//holder of all our ui lists
	[SerializeField]
	protected float stressReleaseRate = 100;//The rate of stress release/second if this player does nothing
	[SerializeField]
	protected float stressAmmounOnSingleKid = 20.0f;//stress ammount given by each kid
	[SerializeField]
	protected float timeToRecover = 0.5f; //the time until you have to start reducing stress again
	protected float thisTime = 0.5f;//current animation time; used in the animation attack calc

	[SerializeField]
	protected string SoundCharging = "Charging 1";

	[SerializeField]
	protected string SoundChargingLoop = "Charged 3";

	[SerializeField]
	protected string SoundbreakFree = "breakFree";

	[SerializeField]
	protected string SoundLaugh = "laugh";

	[SerializeField]
	protected string SoundSleepytime = "NannySleepyTime";

	[SerializeField]
	protected string SoundChargeHit = "NannyChargeHit";

	[SerializeField]
	protected float delayCharge = 0.2f;//time the fire button must be held before charging starts


	protected List<GameObject> lastHitGOs;//list of the last enemies hit; this is needed for the check for homeruns
	protected Transform myTransform;//our transform
	protected Animator anim;//our animator component
	protected Rigidbody2D myRigidbody; //our rigidbody2d
	protected Transform SpriteHolder;//holder of the sprite renderers, flip for side is done here
	protected bool readyingCharge;//bool to see if he is charging his attack
	protected float stressLevel;//stress value
	[SerializeField]
	protected Transform kidsOnTop;//holder of the kids on top
	protected float enemyComboCounter = 0;//counter of enemies for a batter up
	protected float lastEnemyComboTimer = 0; //the timer of the last combo (counter up)
	protected float lastDirection;//the last value of the direction, for the pileUp limit
	protected bool directionLimit;//a limit for sendirectioal input limit; to not get mashed
	protected float keyMashCounter;
	protected float lastKeyMashTimer;
	[SerializeField]
	protected Vector2 limitsLow;
	[SerializeField]
	protected Vector2 limitsHigh;
	protected float cooldown = 0;//The cooldown for attacks
	protected float stopAmmount = 0;//temp variable to stop movement when we do an attack for a few seconds
	[SerializeField]
	protected AudioMixer am;//temp variable to make slow mo test
	protected bool isOnSlowMo = false;//Checks if we are on slow motion


	[SerializeField]
	protected AudioSource regularHit;
	[SerializeField]
	protected AudioSource comboHit;


	protected float[] dataToSend; //data to send to the Damage class
	protected string lastKeyMashed;
	protected bool dead = false; //checks for if we died


	protected float lastGetHit; //last time we was hit

	protected string ourType;//membro/jogador
	protected float specialCounter;//variable to the special system
	protected bool homerunChecking = false; //bool to only start a coroutine once, not many.

	protected bool chargeSuccess; //checks if we did a charge attack
	protected float chargeSuccessTimer; //the timer of charge attack
	[SerializeField]
	protected int hitSpecialAmount; //hit generates this amount
	[SerializeField]
	protected int killSpecialAmount;//Kill generates this ammount
	[SerializeField]
	protected int homerunSpecialAmount;//homerun hit generates this ammount

	[SerializeField]
	protected Image stressBar; //the image of the stress bar
	[SerializeField]
	protected Image specialBar;//the image of the special bar
	[SerializeField]
	protected Image[] Zs;//the Images of the Z's
	[SerializeField]
	protected Sprite[] zFills;//zs sprites

	[SerializeField]
	protected string SoundDie;
	protected string[] keys;
	[SerializeField]
	protected GameObject blam; //the cartoon pop

	protected void generalStart(){
		dead = false; //we not dead yet
		pileUp = false;//we not on pile up yet
		GameObject gmObj = GameObject.FindGameObjectWithTag ("GameManager");
		if (gmObj != null) {
			gm = gmObj.GetComponent<gameManager> ();
		}
		sm = GameObject.FindGameObjectWithTag("SoundManager").GetComponent<soundManager>();
		lm = Camera.main.GetComponent<levelManager>();
		uiHolder = GameObject.FindGameObjectWithTag("UIHolder").transform;
		lastHitGOs = new List<GameObject>();
		myTransform = this.transform;
		anim = this.gameObject.GetComponent<Animator>();
		myRigidbody = this.gameObject.GetComponent<Rigidbody2D>();
		SpriteHolder = this.transform.FindChild("SpriteHolder"); //get our sprite holder transform for reference
	}

	generalInput pInput;
	private bool playingLoop;

	public void generalFixedUpdate(){
		// Death happens once stress reaches maxStress. The dead flag stops it re-running, and
		// disabling the main collider plus untagging the object takes the player out of play.
		if (lm.isReady()&& !dead && stressLevel >= maxStress) {
			dead = true;
			sm.PlaySFX (SoundDie);
			anim.Play ("die", -1, 0f);
			this.transform.FindChild ("playerMainCollider").gameObject.SetActive (false);
			this.gameObject.tag = "Untagged";
			StartCoroutine ("twitch");

			lm.Die ();		

		} 
	}
	//General update --> moment that keeps getting updated, each frame
	public void generalUpdate () {
		pInput.GetInput ();//this line shouldnt be necessary but it is


		if (lm.isReady()&& !dead) {//only start when ready
			//all interactions should go here
			anim.SetBool ("pileUp", pileUp);//update our animator


			// Five or more kids on top count as a pile-up. The charge is dropped and its sound
			// stopped only on the frame the pile-up starts.
			if (kidsOnTop.childCount >4) {//are we pileup, on the >4?
				if (!pileUp) {//start special attack
					readyingCharge = false;
					if (myTransform.name == "Player") {
						sm.interruptChargeNanny ();
					} else if (myTransform.name == "PlayerTwo") {
						sm.interruptChargeManny ();
					}
					startChargeAttack = 0;

					anim.Play("pileup", -1, 0);
				}

				pileUp = true;


			} else {
				pileUp = false;
				if (kidsOnTop.childCount > 0) {
					// Stress grows with kid count and time, e.g. 3 kids at 20 per second add 60
					// per second. Each kid also resets the recovery delay.
					stressLevel += stressAmmounOnSingleKid * Time.deltaTime*kidsOnTop.childCount; //add stress if the kids
					lastGetHit = Time.time;
				}
				// Stress only drains after timeToRecover seconds with no hit. Stopping above 1
				// means one frame can push it just below 1 but never far below zero.
				if ((Time.time - lastGetHit) > timeToRecover) {
					if (stressLevel > 1) {
						stressLevel -= stressReleaseRate * Time.deltaTime;
					}
				}
			}

			//input 
			float xInput = pInput.getHorizontalInput();
			if (!pileUp) {
				// Movement is locked while charging or while an attack's stop time runs. Input is
				// snapped to -1, 0 or 1 so analog sticks walk at full speed.
				if (!readyingCharge && stopAmmount == 0) {
					if (xInput != 0) {
						xInput = Mathf.Sign (xInput);
					}
					Move (xInput, 0);
					anim.SetFloat ("speed", Mathf.Abs (xInput));
				}


				if (stopAmmount > 0) {
					stopAmmount -= Time.deltaTime;
					if (stopAmmount < 0) {
						stopAmmount = 0f;
					}
				}

				if (pInput.getFireDown()) {
					Debug.Log ((Time.time) + " carregou no butao");
					startChargeAttack = Time.time;
				}

				if (cooldown != 0) {
					cooldown -= Time.deltaTime;
					if (cooldown <= 0) {
						// A fire button held through a cooldown starts the charge as soon as the
						// cooldown ends, so holding during a swing is not lost.
						if (!readyingCharge && (Time.time-startChargeAttack) > delayCharge) {
							if (pInput.getFire()){
								Debug.Log((Time.time)+" comeca charge after cooldown");
								startCharging();
							}
						}
						cooldown = 0;
					}
				} else {
					// Specials need more than one full bar. Each use takes exactly one bar
					// (maxSpecial) out of up to three stored.
					if (pInput.getSpecialFireDown() && specialCounter > maxSpecial) {//start special attack
						StartCoroutine ("specialAttack");
					}

					if (!readyingCharge && pInput.getFire()){ //if we are not committed to a charge attack and is with fireclick
						Debug.Log((Time.time)+" a ver se passa premido");
						if ((Time.time-startChargeAttack) > delayCharge) {
							Debug.Log((Time.time)+" comeca charge");
							startCharging();
						}
					}
					// Releasing fire attacks once per press, because the attack coroutines reset
					// startChargeAttack to 0. Without a charge it is a quick swing, with one a
					// heavy swing.
					if (startChargeAttack != 0 && pInput.getFireUp()) {
						if (!readyingCharge) { //special attack without being readying charge
							StartCoroutine ("simpleAttack");
						} else { //special attack winding up to charge
							StartCoroutine ("heavyAttack");
						}
						readyingCharge = false;	
					}
				}
			} else {
				if (xInput != 0) {
					xInput = Mathf.Sign (xInput);
				}
				anim.SetFloat ("speed", 0);
				stressLevel += pileUpStress * Time.deltaTime;
				lastGetHit = Time.time;
				//wait for mash
				if (xInput != lastDirection) {
					lastDirection = xInput;
					if (!directionLimit) {//twitch na resposta
						directionLimit = true;
						StartCoroutine ("limitDirectionalInput");
						breakFree ();
					}
				}

				if (pInput.getFireDown()){
					breakFree ();
				} else if (pInput.getSpecialFireDown()) {
					breakFree ();
				}
			}
		}
		updateUI (); //update our ui
	}
	protected void startCharging(){
		Debug.Log ("chamastartcharge");
		readyingCharge = true;
		sm.PlaySFX (SoundCharging);
		anim.Play ("charge", -1, 0);
		// Backdating by delayCharge makes heavyAttack's time measured from the real charge start
		// rather than from the press.
		startChargeAttack = Time.time - delayCharge;
	}

	protected void updateUI(){ // update the ui system
		// The special meter is capped at three bars. The bar shows progress inside the current
		// bar, e.g. 250 of max 100 fills to 0.5, and a full 300 shows 1.
		specialCounter = Mathf.Clamp (specialCounter, 0, maxSpecial*3);
		float fillAmount = 0.0f;

		if (specialCounter >= maxSpecial*3) {
			fillAmount = 1.0f;
		} else {
			fillAmount = (specialCounter % maxSpecial) / maxSpecial;
		}
		if (specialBar != null) {
			specialBar.fillAmount = fillAmount;
		}

		// Assumes three Z images and two sprites: empty at index 0, filled at index 1.
		if (Zs.Length > 0) { //if we have z's
			if (specialCounter >= maxSpecial) {
				Zs [0].sprite = zFills [1];
			} else {
				Zs [0].sprite = zFills [0];
			}

			if (specialCounter >= maxSpecial*2) {
				Zs [1].sprite = zFills [1];
			} else {
				Zs [1].sprite = zFills [0];
			}

			if (specialCounter >= maxSpecial*3) {
				Zs [2].sprite = zFills [1];
			} else {
				Zs [2].sprite = zFills [0];
			}
		}

		if (stressBar != null) {
			stressBar.fillAmount = stressLevel / maxStress; //update bar
		}
	}

	/// <summary>
	/// Zero-pads val to the given width, e.g. digits 4 and val 37 gives "0037". A val of 0 returns
	/// all zeros.
	/// </summary>
	private string returnNr(int digits,int val){
		string outString = string.Empty;
		for (int i = 0; i < digits; i++) {
			outString += "0";
		}
		if (val > 0) {
			outString = outString.Substring (Mathf.CeilToInt(Mathf.Log10 (val+1)));
			outString = outString + string.Empty + val;
		}
		return outString;
	}

	protected
	void Move(float xInput, float yInput){
		// During an attack the facing stays fixed, so a swing can't be turned mid-animation.
		if (cooldown != 0) { //don't walk vertically if you are doing an attack
			yInput = 0;
		} else { //if not in the middle of an attack check flips (when in the middle of an attack it should keep the current scales)
			if (xInput < 0) {//check flips
				SpriteHolder.localScale = new Vector3 (1 * -1, 1 , 1);
				direction = -1;
			}
			if (xInput > 0) {
				SpriteHolder.localScale = new Vector3 (1 , 1 , 1);
				direction = 1;
			}
		}
		float accMoveX = (xInput) * Time.deltaTime * maxSpeed;//move value x
		// There is a constant downward drift of one unit per second, clamped by limitsLow.y. It
		// keeps the player on the lower limit.
		float accMoveY = (-1) * Time.deltaTime;//deltatime is for making it a fraction of time not 1 per frame


		//limits and accMove
		float dirX = Mathf.Clamp(myTransform.position.x + accMoveX,limitsLow.x,limitsHigh.x);
		float dirY = Mathf.Clamp(myTransform.position.y + accMoveY,limitsLow.y,limitsHigh.y);

		myTransform.position = new Vector2 (dirX, dirY);
	}
	//Break free function
	//Changes the animation
	//check the ammount of mashess
	private void breakFree(){
		anim.Play (nextPileAnim, -1, 0f); //play the pile up animation
		if (nextPileAnim == "pileupA") { //change its name to A or B
			nextPileAnim = "pileupB";
		} else {
			nextPileAnim = "pileupA";
		}

		// Presses more than 0.3 s apart reset the count. The 11th quick press breaks free, and the
		// animation restarts at A.
		if ((Time.realtimeSinceStartup - lastKeyMashTimer) > 0.3) {
			keyMashCounter = 0;
		}
		keyMashCounter++;
		lastKeyMashTimer = Time.realtimeSinceStartup;
		if (keyMashCounter > 10) {
			keyMashCounter = 0;
			StartCoroutine ("releaseAttack");
			nextPileAnim = "pileupA";
		}

	}
	//limit directional input from the pileup
	IEnumerator limitDirectionalInput(){
		yield return new WaitForSeconds (0.01f);
		directionLimit = false;
	}
	//Break free attack function
	//This will trigger the attack for the release in a ball shape (or shake)
	//Also will play an animation (like a leg kick)
	IEnumerator releaseAttack(){

		// Placeholder lockout of 1 s. After one frame it is replaced with the real length of the
		// release clip.
		stopAmmount = 1; //temp to stop movement while "kicking"
		cooldown = 1; //temp value until the length of the kick animation is known
		anim.Play ("release", -1, 0f);
		sm.PlaySFX ("KidsYay");
		sm.PlaySFX (SoundbreakFree);
		currentAttack = "release";
		yield return null;
		float thisCD = anim.GetCurrentAnimatorStateInfo (0).length;
		stopAmmount = thisCD;
		cooldown = thisCD;
	}


	//SIMPLE ATTACK FUNCTIONS
	IEnumerator simpleAttack(){
		cooldown = 1;
		anim.Play("simpleAttack",-1,0f);
		currentAttack = "simple";// fills the damage type
		yield return null;//needs to be here for the animation to play so we can check it
		// The cooldown ends at 70% of the clip, so the next input is taken before the swing
		// animation ends.
		float thisCD = anim.GetCurrentAnimatorStateInfo(0).length*0.7f;
		if (myTransform.name == "Player") {
			sm.interruptChargeNanny ();
		} else if (myTransform.name == "PlayerTwo") {
			sm.interruptChargeManny ();
		}
		startChargeAttack = 0;
		cooldown = thisCD;
	}

	IEnumerator heavyAttack(){ //Charge attack aka BATTER UP
		cooldown = 1;
		if (myTransform.name == "Player") {
			sm.interruptChargeNanny ();
		} else if (myTransform.name == "PlayerTwo") {
			sm.interruptChargeManny ();
		}
		anim.Play("heavyAttack",-1,0f);
		yield return null; //needs to be here for the animation to play so we can check it
		thisTime = anim.GetCurrentAnimatorStateInfo (0).length;
		float thisCD = thisTime *0.7f;
		chargeSuccessTimer = thisTime * 0.67f;
		// The charge counts as successful only if it was held at least 67% of the heavy clip's
		// length, not counting the delayCharge lead-in.
		if ((Time.time - startChargeAttack - delayCharge) < chargeSuccessTimer) { //check if it was the charge success
			chargeSuccess = false;
		} else {
			chargeSuccess = true;
		}

		currentAttack = "heavy";
		if (chargeSuccess) {
			if (ourType == "main") {
				sm.PlaySFX ("chargedHit");
			} else {
				sm.PlaySFX ("Manny_GoToBedKen1");
			}
		}

		startChargeAttack = 0;
		cooldown = thisCD;
	}

	/// <summary>
	/// Plays a twitch on the dead body every 2 to 8 seconds, after a first wait of 4 to 8 seconds.
	/// It runs until the object is disabled.
	/// </summary>
	IEnumerator twitch(){
		yield return new WaitForSeconds (Random.Range (4f, 8f));
		while (true) {
			anim.Play ("twitch", -1, 0);
			yield return new WaitForSeconds (Random.Range (2f, 8f));
		}
	}

	public void laugh (){
		sm.PlaySFX (SoundLaugh);
	}
	//--- Special functions
	public float getSpecial(){
		return specialCounter;
	}
	IEnumerator specialAttack() { //the special attack BATTA UP
		cooldown = 1;
		anim.Play ("specialAttack", -1, 0);
		currentAttack = "special";
		sm.PlaySFX (SoundSleepytime);
		specialCounter -= maxSpecial;
		yield return null;//I dont know why but if we wait a microsecond our animation will update with the normalized time :) YAY animator BUGS
		float thisCD = anim.GetCurrentAnimatorStateInfo(0).length*0.8f;
		cooldown = thisCD;
	}
	IEnumerator slowMoAnim(){
		// Freezes game time completely. Realtime is used so the loop still advances while the
		// mixer pitch drops by about 0.5 over 0.3 s, then both reset.
		Time.timeScale = 0;
		float mixerPitch = 1.0f;
		float animSpeed = 0.03f;
		float animTimer = 0.3f;
		float animIncr = 0.5f/(animTimer/animSpeed);
		float timeNow = Time.realtimeSinceStartup;

		while ((Time.realtimeSinceStartup - timeNow) < animTimer) {
			am.SetFloat ("Pitch", mixerPitch);
			mixerPitch = 1.0f - animIncr * (Time.realtimeSinceStartup - timeNow) / animSpeed;

			yield return null;
		}
		am.SetFloat ("Pitch", 1.0f);
		Time.timeScale = 1;
		isOnSlowMo = false;
	}

	IEnumerator homerunChecker(){
		// Waits until 0.3 s of real time pass with no new kill. More than 3 kills in that window
		// is a homerun: every hit kid is sent getHit again with the combo flag set.
		while ((Time.realtimeSinceStartup - lastEnemyComboTimer) <= 0.3) {
			yield return null;
		}
		homerunChecking = false;
		if (enemyComboCounter > 3) { //check if it was a homerun and send message to die
			blam.SetActive (true);
			int i = 0;
			enemyComboCounter = lastHitGOs.Count; //avoid problems, just a safeguard

			for (i = 0; i < lastHitGOs.Count; i++) {
				dataToSend [2] = 1;
				lastHitGOs [i].SendMessage ("getHit", dataToSend);
			}
			sm.PlaySFX (SoundChargeHit);

			if (currentAttack == "special" || currentAttack == "release") {
				// Special and release attacks earn reduced meter so they can't refill the special.
				specialCounter += homerunSpecialAmount*0.6f;

			} else {
				specialCounter += homerunSpecialAmount;
			}

			lastEnemyComboTimer = 0;
			enemyComboCounter = 0;
		}
	}


	//----- This function is called by  the BulletModel
	public void hitBySpit(){
		stressLevel += spitBallStress;
		lastGetHit = Time.time;
	}


	public bool isDead(){
		return dead;
	}
	public void weaponHit(Collider2D other){ //call this function to check for it 
		if (other.tag == "enemy") {
			// A new array per hit, because the receiving objects get it through SendMessage and
			// homerunChecker reuses the last one.
			dataToSend = new float[3]; //create the variable here so its new all the time
			dataToSend [0] = SpriteHolder.localScale.x;
			// Damage codes: 1 normal, 3 successful charge, 4 special, 9 release.
			dataToSend [1] = 1;  //1 == normal damage
			if (currentAttack == "simple") {
				sm.PlaySFX ("hit");
			}
			if (currentAttack == "heavy" && chargeSuccess) {
				dataToSend [1] = 3; // 3 é o especial
			}else if (currentAttack == "heavy") { //poelo menos da som
				sm.PlaySFX ("hit");
			} else if (currentAttack == "release") {
				dataToSend [1] = 9;
			} else if (currentAttack =="special") { //the special attack special damage
				dataToSend [1] = 4;
			}
			dataToSend [2] = 0;  //0 = impossible to stack with combos. 1 = Able to continue combo
			bool willKill = false;
			// The enemy type comes from the first word of the object name, e.g. "Miudito (3)"
			// gives "Miudito". Other names never count as kills.
			string[] nameHit = other.name.Split(' ');

			if (nameHit[0] == "Miudito") {
				willKill = other.gameObject.GetComponent<MiudoBasicoModel> ().willDie (dataToSend [1]);
			}else if (nameHit[0] == "SpitterKid") {
				willKill = other.gameObject.GetComponent<MiudoSpitterModel> ().willDie (dataToSend [1]);
			}
			if (willKill) { //i hit and killed
				lm.oneMoreKid ();//Kids count incr.
				if ((Time.realtimeSinceStartup - lastEnemyComboTimer) > 0.3) { //more than 0.3 seconds passed since last hit by this player so reset combo
					lastHitGOs.Clear ();
					enemyComboCounter = 0;
				}
				lastHitGOs.Add (other.gameObject);
				enemyComboCounter++;
				lastEnemyComboTimer = Time.realtimeSinceStartup;
				if (!homerunChecking) {
					homerunChecking = true;
					StartCoroutine ("homerunChecker");
				}
				if (nameHit [0] == "Miudito") {
					lm.addScore (10);
				} else if (nameHit [0] == "SpitterKid") {
					lm.addScore (15);
				}

				if (currentAttack == "special" || currentAttack == "release") {
					specialCounter += killSpecialAmount/2;
				} else {
					specialCounter += killSpecialAmount;
				}
				sm.PlaySFX ("kidsFly");

			}

			// Slow motion starts at the 4th kill in a combo. isOnSlowMo stops it overlapping
			// itself.
			if (enemyComboCounter > 3 && !isOnSlowMo) {//partir o timeScale em a % que quisermos
				isOnSlowMo = true;
				StartCoroutine ("slowMoAnim");

			} else if (!isOnSlowMo){
			}

			if (currentAttack == "special" || currentAttack == "release") {
				specialCounter += hitSpecialAmount/2;	

			} else {
				specialCounter += hitSpecialAmount;
			}
			other.gameObject.SendMessage ("getHit", dataToSend); //tell everyone we were hit YERRR BUCKEROOO
		}
		if (other.name == "SpitBall") { //if you dont find the **ground explode**
			other.gameObject.SendMessage ("unactivate");
		}
	}

	//return the position of the transform of this player
	public Vector2 getPosition(){
		if (myTransform == null) { //error checking
			myTransform = this.transform;
		}
		return myTransform.position;
		
	}
	public int getDirection(){
		return direction;
	}
}
