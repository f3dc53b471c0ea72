/*
 * Keeps a shadow under its parent's x at a fixed world height and narrows it from the starting
 * local offset: the ratio r = (localY - startDif) / startDif, capped at 1, scales the base width
 * by 1 - r, so startDif -0.5 and localY -0.75 give r 0.5 and half size.
 */
using UnityEngine;

public class kidShadow : MonoBehaviour {

	float startDif;
	Transform myTransform;
	// Use this for initialization
	void Start () {
		// myTransform is already set because OnEnable runs before Start.
		this.startDif = this.myTransform.localPosition.y;
	}
	

	void LateUpdate () {
		this.myTransform.position = new Vector2 (this.myTransform.parent.position.x, -2.82f);
		this.myTransform.localScale = new Vector3((0.3760827f)*(1-Mathf.Min(((this.myTransform.localPosition.y-this.startDif)/this.startDif),1)) , 1-Mathf.Min(((this.myTransform.localPosition.y-this.startDif)/this.startDif),1), 1);
	}

	void OnEnable(){
		myTransform = this.transform;
		this.myTransform.localScale = new Vector3(0.3760827f, 1, 1);
		this.myTransform.localRotation = Quaternion.identity;
	}
}
