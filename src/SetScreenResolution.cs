using UnityEngine;

public class SetScreenResolution : MonoBehaviour
{
	private void Awake()
	{
		// Kích thước màn hình có 2 hình dạng lcd: 480x800 và 480x854
		Screen.SetResolution(480, 800, true);
		// -1 keeps the screen from sleeping.
		Screen.sleepTimeout = -1; // k tắt thiết bị
		Debug.Log("Set Resolution");
	}

	private void Start()
	{
		Debug.Log("Load Menu Screen");
	}
}
