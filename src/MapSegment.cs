using UnityEngine;

/// <summary>
/// The trigger at the start of a road segment: when the Player passes into it, MapManager moves the
/// segment behind to the next slot.
/// </summary>
public class MapSegment : MonoBehaviour
{
	private void OnTriggerEnter(Collider other)
	{
		if(other.tag.Equals("Player"))
		{
			MapManager.isChangeCurrentMap = true;
		}
	}
}
