using UnityEngine;

/// <summary>
/// Dresses a kid in one colour set. Row n of the palette holds set n, one column per SwapIndex
/// entry; the set is copied into the kid's swap texture, which its sprites' shader reads as
/// _SwapTex.
/// </summary>
public class ColorSwapper : MonoBehaviour {

	[SerializeField]
	private Texture2D palette;
	private Texture2D swapTexture;

	public void SetColors(int colorSet){
		if (swapTexture == null) {
			swapTexture = new Texture2D (System.Enum.GetValues (typeof(SwapIndex)).Length, 1);
		}
		foreach (SwapIndex entry in System.Enum.GetValues (typeof(SwapIndex))) {
			swapTexture.SetPixel ((int)entry, 0, palette.GetPixel ((int)entry, colorSet));
		}
		swapTexture.Apply ();
		foreach (SpriteRenderer sr in GetComponentsInChildren<SpriteRenderer> ()) {
			sr.material.SetTexture ("_SwapTex", swapTexture);
		}
	}
}
