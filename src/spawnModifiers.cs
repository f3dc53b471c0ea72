/*
 * Keeps one long-lived object holding spawn tuning values (a ramp-up speed, an initial cooldown
 * and four stage multipliers) and lets UI sliders edit them. Awake removes extra copies tagged
 * SpawnModifier and keeps the object across scene loads. enableFunction runs at Start and whenever
 * scene 0 loads; it finds the slider panel, hides it, reads saved values from PlayerPrefs and
 * pushes them into the sliders and labels. Each setter updates its field, PlayerPrefs and its
 * label, and each getter returns the field.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class spawnModifiers : MonoBehaviour{

	/// <summary>
	/// Built-in defaults, used when PlayerPrefs has no saved value under the matching key.
	/// </summary>
	private float maxCooldown = 2f;
	private float rampUpSpeed = 2f; 

	private float stageOneMult = 0.8f;
	private float stageTwoMult = 0.95f;
	private float stageThreeMult = 0.98f;
	private float stageFourMult = 0.985f;

	void Awake(){
		// The count includes this object when it carries the tag, so a result above one means
		// another copy already exists.
		if(GameObject.FindGameObjectsWithTag("SpawnModifier").Length > 1){
			Destroy(this.gameObject);
		}
		DontDestroyOnLoad(this.transform.gameObject);
	}

	// Use this for initialization
	void Start () {
		enableFunction();
	}

	public void enableFunction(){
		// A reference set in the inspector is kept; after a scene reload, Unity's null check
		// treats a destroyed panel as null, so it is found again by path.
		if(sliderHolder==null){
			sliderHolder = GameObject.Find("Canvas/Panel/sliderHolder").transform;
		}
		
		// The panel starts hidden on every enable, and "showSliders" is reset to 0.
		showHideSliders(false);

		// Children are found by exact name, so renaming one in the scene makes this lookup fail.
		speedText = sliderHolder.FindChild("Text").GetComponent<Text>();
		spawnText = sliderHolder.FindChild("Text (1)").GetComponent<Text>();
		multOneText = sliderHolder.FindChild("Text (2)").GetComponent<Text>();
		multTwoText = sliderHolder.FindChild("Text (3)").GetComponent<Text>();
		multThreeText = sliderHolder.FindChild("Text (4)").GetComponent<Text>();
		multFourText = sliderHolder.FindChild("Text (5)").GetComponent<Text>();

		speedSlider = sliderHolder.FindChild("Slider RampUp").GetComponent<Slider>();
		spawnSlider = sliderHolder.FindChild("Slider MaxCool").GetComponent<Slider>();
		multOneSlider = sliderHolder.FindChild("Slider Mult1").GetComponent<Slider>();
		multTwoSlider = sliderHolder.FindChild("Slider Mult2").GetComponent<Slider>();
		multThreeSlider = sliderHolder.FindChild("Slider Mult3").GetComponent<Slider>();
		multFourSlider = sliderHolder.FindChild("Slider Mult4").GetComponent<Slider>();



		// Saved values replace the current ones before the sliders and labels are filled.
		if(PlayerPrefs.HasKey("spawnSpeed")){
			rampUpSpeed = PlayerPrefs.GetFloat("spawnSpeed");
			Debug.Log(rampUpSpeed+ " DASASDASDSAD");
		}
		// The current field value is the fallback, so with no "mult1" key stageOneMult stays at
		// 0.8.
		maxCooldown = PlayerPrefs.GetFloat("maxCool", maxCooldown);
		stageOneMult = PlayerPrefs.GetFloat("mult1", stageOneMult);
		stageTwoMult = PlayerPrefs.GetFloat("mult2", stageTwoMult);
		stageThreeMult = PlayerPrefs.GetFloat("mult3", stageThreeMult);
		stageFourMult = PlayerPrefs.GetFloat("mult4", stageFourMult);

		// Unity clamps a slider's value to its own range, so a slider can show a different number
		// than the field holds.
		speedSlider.value = rampUpSpeed;
		spawnSlider.value = maxCooldown;
		multOneSlider.value = stageOneMult;
		multTwoSlider.value = stageTwoMult;
		multThreeSlider.value = stageThreeMult;
		multFourSlider.value = stageFourMult;

		speedText.text = "ramp up speed = "+rampUpSpeed;
		spawnText.text = "Initial Cooldown = "+ maxCooldown;
		multOneText.text = "Stage One Mult = "+ stageOneMult;
		multTwoText.text = "Stage Two Mult = " + stageTwoMult;
		multThreeText.text = "Stage Three Mult = "+ stageThreeMult;
		multFourText.text = "Stage Four Mult = " + stageFourMult;
	}

	public void OnLevelWasLoaded(int level){
		// Index 0 is the first scene in the build list.
		if(level == 0){
			enableFunction();
		}
	}

	public void showHideSliders(bool showVal){
		sliderHolder.gameObject.SetActive(showVal);
		if(showVal){
			PlayerPrefs.SetInt("showSliders",1);
		}else{
			PlayerPrefs.SetInt("showSliders",0);
		}
	}

	public void changeShowSliders(){
		// Flips the panel's own active flag and saves the new state as 1 or 0.
		bool slideState = !sliderHolder.gameObject.activeSelf;
		sliderHolder.gameObject.SetActive(slideState);

		if(slideState){
			PlayerPrefs.SetInt("showSliders",1);
		}else{
			PlayerPrefs.SetInt("showSliders",0);
		}
	}

	/// <summary>
	/// For example, setRampUpSpeed(3) stores 3 under "spawnSpeed" and shows "ramp up speed = 3".
	/// </summary>
	public void setRampUpSpeed(float value){
		rampUpSpeed = value;
		Debug.Log(("setting playerprefs ramp at "+value));
		PlayerPrefs.SetFloat("spawnSpeed",value);

		// The label is looked up on demand in case this runs before enableFunction has cached it.
		if(speedText == null){
			speedText = sliderHolder.FindChild("Text").GetComponent<Text>();
		}

		speedText.text = "ramp up speed = "+value;
	}
	/// <summary>
	/// Returns the field, not PlayerPrefs, so it reflects the last setter call or the last load.
	/// </summary>
	public float getRampUpSpeed(){
		return rampUpSpeed;
	}

	public void setStageOneMult(float value){
		stageOneMult = value;
		PlayerPrefs.SetFloat("mult1",value);

		if(multOneText == null){
			multOneText = sliderHolder.FindChild("Text (2)").GetComponent<Text>();
		}

		multOneText.text = "Stage One Mult = "+value;
	}

	public float getStageOneMult(){
		return stageOneMult;
	}

	public void setStageTwoMult(float value){
		stageTwoMult = value;
		PlayerPrefs.SetFloat("mult2",value);

		if(multTwoText == null){
			multTwoText = sliderHolder.FindChild("Text (3)").GetComponent<Text>();
		}

		multTwoText.text = "Stage Two Mult = "+value;
	}

	public float getStageTwoMult(){
		return stageTwoMult;
	}

	public void setStageThreeMult(float value){
		stageThreeMult = value;
		PlayerPrefs.SetFloat("mult3",value);

		if(multThreeText == null){
			multThreeText = sliderHolder.FindChild("Text (4)").GetComponent<Text>();
		}

		multThreeText.text = "Stage Three Mult = "+value;
	}

	public float getStageThreeMult(){
		return stageThreeMult;
	}

	public void setStageFourMult(float value){
		stageFourMult = value;
		PlayerPrefs.SetFloat("mult4",value);

		if(multFourText == null){
			multFourText = sliderHolder.FindChild("Text (5)").GetComponent<Text>();
		}

		multFourText.text = "Stage Four Mult = "+value;
	}

	public float getStageFourMult(){
		return stageFourMult;
	}

	public void setMaxCooldown(float value){
		maxCooldown = value;
		PlayerPrefs.SetFloat("maxCool",value);

		if(spawnText == null){
			spawnText = sliderHolder.FindChild("Text (1)").GetComponent<Text>();
		}

		spawnText.text = "Initial Cooldown = "+value;
	}

	public float getMaxCooldown(){
		return maxCooldown;
	}

	/// <summary>
	/// Label and slider references are cached by enableFunction and reused by the setters.
	/// </summary>
	private Text speedText;
	private Text spawnText;
	private Text multOneText;
	private Text multTwoText;
	private Text multThreeText;
	private Text multFourText;

	private Slider speedSlider;
	private Slider spawnSlider;
	private Slider multOneSlider;
	private Slider multTwoSlider;
	private Slider multThreeSlider;
	private Slider multFourSlider;

	[SerializeField]
	private Transform sliderHolder;
	// Update is called once per frame
	void Update () {
		
	}
}
