using UnityEngine;

/// <summary>
/// The helper player. While a second player exists, it is held to within cameraDistance of the
/// camera at a fixed height.
/// </summary>
public class boyfriendController : playerModel {

	private Transform cameraTransform;
	[SerializeField]
	private float cameraDistance = 1f;

	//necessario para quando o nanny morre, voltar ao tambah normal.
	private bool nannyDead;
	private Vector2 startLowLimit;
	private Vector2 startHighLimit;

	// Use this for initialization
	void Awake () {
		startLowLimit = limitsLow;
		startHighLimit = limitsHigh;
	}

	void Start () {
		cameraTransform = Camera.main.transform;
		generalStart ();
		assignPlayer (2);
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		if (GameObject.FindGameObjectsWithTag ("Player").Length > 1) {
			limitsLow = new Vector2 (cameraTransform.position.x - cameraDistance, -2.26f);
			limitsHigh = new Vector2 (cameraTransform.position.x + cameraDistance, -2.26f);
		} else if(!nannyDead) {
			limitsLow = startLowLimit;
			limitsHigh = startHighLimit;
			nannyDead = true;
		}
		generalFixedUpdate ();
	}

	void Update () {
		generalUpdate ();
	}
	public void playSpecificSound(soundManager sm, string type){
	}
}
