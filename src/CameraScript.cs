using UnityEngine;

/// <summary>
/// Follows the Player from one of two places behind it: view 0 close, view 1 high and far.
/// GameplayController.ToggleCamera sets changeView to switch.
/// </summary>
public class CameraScript : MonoBehaviour
{
	public static bool changeView;
	public static int cameraPosIngame;
	private static CameraScript instance;
	private static Vector3[] offsets = { new Vector3(0, 2.5f, -6f), new Vector3(0, 6f, -12f) };
	private Transform player;

	private void Start()
	{
		instance = this;
		// A ride starts in view 0, without fog.
		cameraPosIngame = 0;
		changeView = false;
		player = GameObject.FindGameObjectWithTag("Player").transform;
		Reset();
	}

	private void LateUpdate()
	{
		if(changeView)
		{
			cameraPosIngame = 1 - cameraPosIngame;
			changeView = false;
		}
		// The camera keeps its height when the bike jumps or falls.
		Vector3 pos = player.position + offsets[cameraPosIngame];
		pos.y = offsets[cameraPosIngame].y;
		transform.position = Vector3.Lerp(transform.position, pos, 10f * Time.deltaTime);
	}

	// Puts the camera straight back behind the Player.
	public static void Reset()
	{
		instance.transform.position = instance.player.position + offsets[cameraPosIngame];
		instance.transform.rotation = Quaternion.Euler(0, 0, 0);
	}
}
