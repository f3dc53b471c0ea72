using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Plays rotating background music, and plays sound effects through fixed pools of child
/// AudioSources named "sound (n)" under the SFX and SFXLoop children.
/// </summary>
public class soundManager : MonoBehaviour {
	private Transform myTransform; //
	[SerializeField]
	private AudioClip[] BGMs; //our list of available background music
	[SerializeField]
	private AudioClip[] SFXs; //our list of available sfx music
	private Transform sfxParent; //we have a sfx parent, just to make it nice in the hierarchy
	private Transform sfxLoopParent; //same thing for looping audio
	private AudioSource audioBGM; //our background music audio source reference
	private int currSFXObj; //the current audio source sfx (not looping)
	private int currSFXLoopObj; // same thing but for looping audio sources
	private List<int> availableBGMs; //our bm available list
	private List<string> sfxNames; //all the sfx available to call
	[SerializeField]
	private AudioClip gameOverBGM;
	[SerializeField]
	private AudioClip[] hits;
	[SerializeField]
	private AudioClip[] chargedHits;
	[SerializeField]
	private AudioClip[] kidsFly;
	[SerializeField]
	private AudioClip[] kidsSpit;
	[SerializeField]
	private AudioClip[] kidsJump;
	[SerializeField]
	private AudioClip[] missedHits;
	[SerializeField]
	private AudioClip[] laugh;
	[SerializeField]
	private AudioClip[] nannyDie;
	[SerializeField]
	private AudioClip[] breakFree;
	[SerializeField]
	private AudioClip chargeLoop;

	private int interruptableTitle;//kinda useless
	private int totSFX; //number of one shot sfx audio sources
	private int totSFXLoop; //number of looping sfx audio sources

	/// <summary>
	/// These flags allow one clip per group in each 0.1 to 0.2 s window. limitSound turns them back
	/// on.
	/// </summary>
	private bool kidSoundLimit = true;//prevent too many sounds at once
	private bool chargedSoundLimit = true; //prevent too many sounds at once
	private bool kidsSpitLimit = true; //prevent too many sounds at once
	private bool kidsJumpLimit = true; //prevent too many sounds at once
	/// <summary>
	/// -1 means no charge sound is tracked. Otherwise it is the SFX pool index to stop when the
	/// charge is interrupted.
	/// </summary>
	private int interruptableChargeManny=-1; //the sfx we are playing to the charge "phase"
	private int interruptableChargeNanny=-1; //same but for the other player

	private int currentChargeLoopNanny=-1; //the active charge loop (between player and enemy)
	private int currentChargeLoopManny=-1; //the active charge loop (between player 2 and enemy)
	void Start () { //start function

		//random bgm
		availableBGMs = new List<int> ();
		myTransform = this.transform;
		audioBGM = myTransform.FindChild ("BGM").GetComponent<AudioSource>();
		sfxParent = myTransform.FindChild ("SFX");
		sfxLoopParent = myTransform.FindChild ("SFXLoop");
		// Pool size comes from child count. The children must be named "sound (0)" to "sound
		// (n-1)" for FindChild to find them.
		totSFX = sfxParent.childCount;
		totSFXLoop = sfxLoopParent.childCount;
		sfxNames = new List<string> ();

		//store the sfx names for easy access later
		foreach (AudioClip el in SFXs) {
			sfxNames.Add (el.name);
		}
		for (int i = 0; i < BGMs.Length; i++) {
			availableBGMs.Add (i);
		}
		if (Application.loadedLevelName == "levelBase") { //kinda temp
			playRandomBGM ();
		}
		StartCoroutine ("limitSound");
	}

	public void gameOver(){
		CancelInvoke ("playRandomBGM");
		audioBGM.Stop ();
		audioBGM.loop = true;
		audioBGM.clip = gameOverBGM;
		audioBGM.Play ();
	}

	IEnumerator limitSound(){ //as explained before, limit to X after some time
		while (true) {
			yield return new WaitForSeconds (Random.Range(0.1f,0.2f));
			kidSoundLimit = true;
			chargedSoundLimit = true;
			kidsSpitLimit = true;
			kidsJumpLimit = true;
		}
	}
	private static Dictionary<string,int> bb;
	public void interruptTitle(){//stop the title music
		sfxParent.GetChild (interruptableTitle).GetComponent<AudioSource> ().Stop ();
		CancelInvoke ("playRandomBGM");
		audioBGM.Stop ();

	}

	public void interruptChargeNanny(){//stop the charge(sound) of Nanny

		if(interruptableChargeNanny>-1){
			sfxParent.FindChild ("sound (" + interruptableChargeNanny + ")").GetComponent<AudioSource> ().Stop ();
		}
		interruptableChargeNanny = -1;
	}
	public void interruptChargeManny(){//stop the charge(sound) of Manny


		if(interruptableChargeManny>-1){
			sfxParent.FindChild ("sound (" + interruptableChargeManny + ")").GetComponent<AudioSource> ().Stop ();
		}
		interruptableChargeManny = -1;

	}

	/// <summary>
	/// Shuffle without repeats: each track plays once before the list refills. Invoke chains the
	/// next track at the clip's end, which is why gameOver and interruptTitle cancel it.
	/// </summary>
	public void playRandomBGM(){ //function to pick a random song from the list of available BGMs, if none avail. reset em
		if (availableBGMs.Count == 0) {
			availableBGMs.Clear ();
			for (int i = 0; i < BGMs.Length; i++) {
				availableBGMs.Add (i);
			}
		}
		int bgmToPick = Random.Range (0, availableBGMs.Count);
		AudioClip theBGM = BGMs [availableBGMs [bgmToPick]];
		availableBGMs.RemoveAt (bgmToPick);
		audioBGM.Stop ();
		audioBGM.clip = theBGM;
		audioBGM.Play ();
		Invoke ("playRandomBGM", theBGM.length);
	}


	public void playLoop(string name, string player){ //function change to play sfx loop for the player
		// Loop sources are handed out round-robin. The index given to a player is remembered so
		// interruptLoop stops that same source.
		AudioSource target =  sfxLoopParent.FindChild ("sound (" + currSFXLoopObj + ")").GetComponent<AudioSource> (); //get the possible audiosource
		if (player == "Player") {
			currentChargeLoopNanny = currSFXLoopObj;//assign loop audio source to the player
		} else {

			currentChargeLoopManny = currSFXLoopObj;//assign loop audio source to the player 2
		}
		if (currSFXLoopObj < totSFXLoop - 1) {//select the next possible audio source
			currSFXLoopObj++;
		} else {
			currSFXLoopObj = 0;
		}
		target.Stop ();
		target.clip = chargeLoop; //play that bad boy
		target.Play ();
	}
	public void interruptLoop(string player){ // function change to stop any sfx loop attached to player

		int correctTarget = 0;
		if (player == "Player") {
			correctTarget = currentChargeLoopNanny;
		} else {

			correctTarget = currentChargeLoopManny;
		}
		AudioSource target =  sfxLoopParent.FindChild ("sound (" + correctTarget + ")").GetComponent<AudioSource> ();
		target.Stop ();
	}
	public void PlaySFX(string name){ //function change to play one shot SFX, working with the switch to avail a hell of audios
		Debug.Log(currSFXObj+" "+name);
		// Round-robin over the pool: each call takes the next source and stops whatever it was
		// playing, so with N sources the oldest sound is cut off.
		AudioSource target =  sfxParent.FindChild ("sound (" + currSFXObj + ")").GetComponent<AudioSource> ();
		if (currSFXObj < totSFX - 1) {
			currSFXObj++;
		} else {
			currSFXObj = 0;
		}
		target.Stop ();
		bool hasSoundPlayed = false;
		switch (name) {
		//uses random or limited playbacks to create multiple impact sounds at different moments
		case "hit":
			target.clip = hits[Random.Range(0,hits.Length)];
			target.Play ();
			hasSoundPlayed = true;
			break;
		case "kidsFly":
			if (kidSoundLimit) {
				kidSoundLimit = false;
				target.clip = kidsFly [Random.Range (0, kidsFly.Length)];
				target.Play ();
				hasSoundPlayed = true;
			}
			break;
		case "kidsSpit":
			if (kidsSpitLimit) {
				kidsSpitLimit = false;
				target.clip = kidsSpit [Random.Range (0, kidsSpit.Length)];
				target.Play ();
				hasSoundPlayed = true;
			}
			break;
		case "missedHits":
			target.clip = missedHits [Random.Range (0, missedHits.Length)];
			target.Play ();
			hasSoundPlayed = true;
			break;
		case "chargedHit":
			if (chargedSoundLimit) {
				chargedSoundLimit = false;
				target.clip = chargedHits [Random.Range (0, chargedHits.Length)];
				target.Play ();
				hasSoundPlayed = true;
			}
			break;
		case "breakFree":
			target.clip = breakFree [Random.Range (0, breakFree.Length)];
			target.Play ();
			hasSoundPlayed = true;
			break;
		case "nannyDie":
			target.clip = nannyDie [Random.Range (0, nannyDie.Length)];
			target.Play ();
			hasSoundPlayed = true;
			break;
		case "laugh":
			target.clip = laugh [Random.Range (0, laugh.Length)];
			target.Play ();
			hasSoundPlayed = true;
			break;
		case "kidsJump":
			if (kidsJumpLimit) {
				kidsJumpLimit = false;
				target.clip = kidsJump [Random.Range (0, kidsJump.Length)];
				target.Play ();
				hasSoundPlayed = true;
			}
			break;
		default: //named sfx from the general list
			bool isManny = false;
			// The source just taken is the one before the advanced index, wrapping from 0 to the
			// last one. Its index is stored so the charge or title sound can be stopped later.
			int targetNr = currSFXObj-1;
			if (targetNr < 0) {
				targetNr = totSFX - 1;

			}

			if (name == "MChargingg") {//renaming the charging of Manny to the one existing already... yea, this is how we do
				name = "Charging 1";
				interruptChargeManny ();
				interruptableChargeManny = targetNr; 
				isManny = true;

			}
			if (name == "MChargingg") {
				name = "Charging 1"; //renaming the charging of Manny to the one existing already... yea, this is how we do
				interruptChargeManny ();
				interruptableChargeManny = targetNr;
				isManny = true;
			}
			if (sfxNames.Contains (name)) {
				target.clip = SFXs [sfxNames.IndexOf (name)];
				target.Play ();
				hasSoundPlayed = true;
				if (!isManny) {
					if (name == "Title WET") {
						interruptableTitle = targetNr;

					}else if (name =="Charging 1"){
						interruptChargeNanny ();
						interruptableChargeNanny = targetNr;
					} else if (name == "Charging 1") {
						interruptChargeNanny ();
						interruptableChargeNanny = targetNr;
					}
				}
			}
			break;

		}
		// If nothing played, the pool index is stepped back so a limited or unknown sound doesn't
		// use up a source.
		if (!hasSoundPlayed) {//failsafe
			currSFXObj--;
			if (currSFXObj < 0) {
				currSFXObj = totSFX - 1;
			}
		}
		Debug.Log ("tocou a " +name+" e ficou a "+currSFXObj);
	}
}
