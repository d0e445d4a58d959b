using UnityEngine;

/// <summary>
/// The fog of camera view 1. GameplayController.ToggleCamera turns it on, and sets backToPos_1
/// when the view goes back to 0.
/// </summary>
public class EnableFog : MonoBehaviour
{
	public static bool backToPos_1;

	private void Update()
	{
		if(backToPos_1)
		{
			backToPos_1 = false;
			gameObject.SetActive(false);
		}
	}
}
