// Animates the nitro object

using UnityEngine;

public class AnimateNitro : MonoBehaviour {


	void OnEnable () {
		// Spins 10 degrees every 0.015 seconds, about 667 degrees per second. The invoke of an
		// earlier enable is cancelled first, so they don't pile up.
		CancelInvoke("AnimateNitroEffect");
		InvokeRepeating("AnimateNitroEffect", 0.015F, 0.015F);
	}


	void AnimateNitroEffect () {
	 	transform.Rotate(0,10,0);
	}
}
