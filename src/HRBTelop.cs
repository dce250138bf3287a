/*
 * Shows a result banner: Fire picks a sprite from the sign of result, then Sequence fades it in
 * and hides the object after about 0.7 seconds.
 */
using UnityEngine;
using System.Collections;

public class HRBTelop : MonoBehaviour {
	public UISprite bigResultSprite;

	// Use this for initialization
	void Start () {
		gameObject.SetActive(false);
	}

	public void Fire (int result)
	{
		gameObject.SetActive(true);

		if(result == 0) {
			bigResultSprite.spriteName = "foul";
		} else if(result > 0) {
			bigResultSprite.spriteName = "homerun";
		} else {
			bigResultSprite.spriteName = "miss";
		}

		bigResultSprite.alpha = 0;
		bigResultSprite.MakePixelPerfect ();
		StartCoroutine (Sequence ());
	}

	IEnumerator Sequence(){
		float t = 0;
		while ( t < 0.7f) {
			// Alpha reaches 1 once t passes 1/6 second; for example, t = 0.1 gives 0.6.
			bigResultSprite.alpha = Mathf.Clamp01(t * 6);
			t += Time.deltaTime;
			yield return null;
		}

		gameObject.SetActive (false);

		yield break;
	}
}
