using UnityEngine;
using System.Collections;

public class BlamScript : MonoBehaviour {

	[SerializeField]
	private Sprite[] blams;
	[SerializeField]
	protected GameObject player;
    protected playerModel nannyScript;
    protected Transform myTransform;
    [SerializeField]
    protected GameObject playerBody;

    private int lastBlam;
    private SpriteRenderer blamRenderer;
    private bool isReady;

	// Use this for initialization
	void Start () {
		myTransform = transform;
		blamRenderer = GetComponent<SpriteRenderer>();
		nannyScript = player.GetComponent<playerModel>();
		isReady = true;
		this.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnEnable () {
		// The first OnEnable runs before Start and is skipped; Start then hides the object so
		// later activations take this path.
		if ( isReady ) {
			// Rotate is relative, so the tilt is reset first or it would build up across showings.
			myTransform.rotation = Quaternion.identity;
			int ran =  Random.Range(0, blams.Length);
			//Prevent having the same effect sprite twice in a row
			while ( ran == lastBlam && blams.Length > 1 ) {
				ran =  Random.Range(0, blams.Length);
			}
			lastBlam = ran;

			Vector2 playerBodyPos = playerBody.transform.position;
			//Checa se ta indo pra direita ou esqerda e faz o efeito spawnar nas costas do player
			float tempX = Random.Range(1.2f,1.25f);
			if ( nannyScript.getDirection () > 0 ){
				playerBodyPos.x += tempX;
			} else {
				playerBodyPos.x -= tempX;
			}
			//variação de angulo
			int tempZ = Random.Range(0, 10);
			//Random Direction
			int ranIntDir = Random.Range(0, 2);
			if ( ranIntDir == 1 ) 
				tempZ *= -1;
			//Random Height
			playerBodyPos.y += Random.Range(0.5f, 1.5f);
			
			myTransform.Rotate(new Vector3(0, 0, tempZ));
			myTransform.position = playerBodyPos;
			blamRenderer.sprite = blams[ran];
			StartCoroutine("WaitForBlam");
		}
	}

	/// <summary>
	/// Hides the effect half a second after it appears.
	/// </summary>
	protected IEnumerator WaitForBlam () {
		yield return new WaitForSeconds(0.5f);
		StopCoroutine("WaitForBlam");
		gameObject.SetActive(false);
	}
}
