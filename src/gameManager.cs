using UnityEngine;

public class gameManager : MonoBehaviour {

	private string typeCommand = "keyBoard";
	// Use this for initialization
	void Awake () {
		// Keeps the first GameManager across scene loads. A duplicate destroys itself, but Destroy
		// is deferred, so DontDestroyOnLoad still runs on it.
		if (GameObject.FindGameObjectsWithTag ("GameManager").Length > 1) {
			Destroy(gameObject);
		}
		DontDestroyOnLoad (gameObject);
	}

	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	public void setType(string tipo){
		Debug.Log ("tipo passou a ser "+tipo);
		typeCommand = tipo;
	}

	public string getType(){
		return typeCommand;
	}
}
