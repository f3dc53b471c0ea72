using UnityEngine;

public class loadingImages : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Loads the scene named mainMenu, which must be in the build.
	/// </summary>
	public void loadStart(){
		Application.LoadLevel("mainMenu");
	}
}
