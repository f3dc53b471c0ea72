using UnityEngine;

/// <summary>
/// Player one. All behaviour comes from playerModel.
/// </summary>
public class nannyController : playerModel {
	
	// Use this for initialization
	void Start () {
        generalStart();
        // Runs after the shared setup.
        assignPlayer(1);
    }

    void FixedUpdate() {
        generalFixedUpdate();
    }

    // Update is called once per frame
    void Update () {
        generalUpdate();
    }
}
