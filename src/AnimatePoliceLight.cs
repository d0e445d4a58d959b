// Animates the police light in the menu

using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AnimatePoliceLight : MonoBehaviour {
	
	private GameObject blue;
	private GameObject red;
	
	// Get the objects
	void Start () {
	 	blue = transform.Find("HaloBlue").gameObject;
		red = transform.Find("HaloRed").gameObject;
	}
	

	// Called when turned on
	void OnEnable () {
		// Started by name so the matching StopCoroutine name can halt it.
		StartCoroutine("AnimateLight");
	}

	// Called when turned offf
	void OnDisable () {
		StopCoroutine("AnimateLight");
	}


	// Animates the blue-red light
	IEnumerator AnimateLight () {
		while(true) {		
			yield return new WaitForSeconds(0.2F);
			// Both flip every 0.2 seconds; they alternate only if one halo starts active.
			red.SetActive( !red.activeInHierarchy );
			blue.SetActive( !blue.activeInHierarchy );
		}
	}
}
