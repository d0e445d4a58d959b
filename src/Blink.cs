/*
 * Shows the renderer on enable, fades its tint alpha after seven enabled seconds, and restores
 * full alpha on disable.
 */
using UnityEngine;

public class Blink : MonoBehaviour {

	private float timer;
	private Color co;
	
	void OnEnable () {
	 	renderer.enabled = true;
		timer = 0.0F;
	}
	
	void Start () {
	 	co = renderer.material.GetColor("_TintColor");
	}


	void LateUpdate () {
 		timer += Time.deltaTime;
		if ( timer >= 7.0F)
		{
			// Lerping by deltaTime each frame makes alpha approach zero without reaching it
			// exactly.
			co.a = Mathf.Lerp(co.a, 0.0F, Time.deltaTime);
			renderer.material.SetColor("_TintColor", co);
		}
	}


	void OnDisable () {
		co.a = 1.0F; renderer.material.SetColor("_TintColor", co);
	}
}
