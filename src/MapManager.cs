/*
 * Streams an endless road from groups of three segments in listMaps, each 113.82 units long along
 * z. Each time the player passes the next multiple of 1200 on z, ChangeMap lays the middle piece
 * and the next group ahead and may raise motoSpeed. Each time another script sets
 * isChangeCurrentMap, one segment of the current group jumps ahead to the next slot. On the third
 * such jump after a switch, every other group is turned off.
 */
using UnityEngine;

public class MapManager : MonoBehaviour {

	public GameObject mapMidle;
	public GameObject[] listMaps;
	public static bool isChangeCurrentMap;
	Transform player;
	Vector3 newPos;
	GameObject[] currentMap;
	/// <summary>
	/// timeLoopMap counts the 113.82-unit slots laid so far and starts at 3 for the starting group.
	/// </summary>
	int mapIndex, tempMapIndex, mapIndexChange, timeLoopMap = 3, nextMapZ = 1200;
	float zCurrent;
	bool flagNextMap, flagDisableOldMap;

	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player").transform;
		currentMap = new GameObject[3];
		isChangeCurrentMap = false;

		// Groups begin at multiples of 3, so listMaps needs at least 21 entries.
		int[] index = {0,3,6,9,12,15,18};
		mapIndex = index[Random.Range(0, index.Length)];
		tempMapIndex = mapIndex;

		listMaps [mapIndex].SetActive (true);
		listMaps [mapIndex + 1].SetActive (true);
		listMaps [mapIndex + 2].SetActive (true);

		currentMap [0] = listMaps [mapIndex];
		currentMap [1] = listMaps [mapIndex + 1];
		currentMap [2] = listMaps [mapIndex + 2];

	}
	
	// Update is called once per frame
	void Update () {

		// A new group starts when z passes the next multiple of 1200, however far a frame moves.
		// tempMapIndex stays behind mapIndex until the old groups are turned off, which blocks a
		// second switch before then.
		if (player.position.z >= nextMapZ && !flagNextMap && tempMapIndex == mapIndex) {
			nextMapZ += 1200;
			flagNextMap = true;
			// A speed of 100 gains 5, but 110 does not, because 110 + 15 is not below 120.
			if(player.rigidbody.velocity.magnitude + 15 < 120)
				PlayerController.motoSpeed += 5;
		}

		if(flagNextMap)
			ChangeMap();
		if (isChangeCurrentMap) {

			// mapIndexChange reaches 2 only after two recycles of the new group.
			if(flagDisableOldMap && mapIndexChange == 2)
			{
				for (int i = 0; i < mapIndex; i++) {
					listMaps[i].SetActive(false);
				}
				for (int i = mapIndex + 3; i < listMaps.Length; i++) {
					listMaps[i].SetActive(false);
				}
				flagDisableOldMap = false;
				tempMapIndex = mapIndex;
			}

			newPos = currentMap[mapIndexChange].transform.position;
			// For example, timeLoopMap 5 gives z = 569.1.
			newPos.z = timeLoopMap * 113.82f;
			zCurrent = newPos.z;
			currentMap[mapIndexChange].transform.position = newPos;
			timeLoopMap++;
			mapIndexChange ++;
			mapIndexChange %= 3;
			isChangeCurrentMap = false;
		}

	}
	/// <summary>
	/// With zCurrent at 341.46, the middle piece goes to 455.28 and the group to 569.1, 682.92 and
	/// 796.74.
	/// </summary>
	void ChangeMap()
	{
		mapIndex += 3;
		// The wrap to 0 after the last group assumes the length is a multiple of 3.
		mapIndex %= listMaps.Length;
		mapMidle.SetActive (true);
		newPos = Vector3.zero;
		newPos.z = zCurrent + 113.82f;
		mapMidle.transform.position = newPos;
		timeLoopMap ++;
		
		listMaps [mapIndex].SetActive (true);
		newPos.z += 113.82f;
		listMaps[mapIndex].transform.position = newPos;
		
		listMaps [mapIndex + 1].SetActive (true);
		newPos.z += 113.82f;
		listMaps[mapIndex + 1].transform.position = newPos;

		listMaps [mapIndex + 2].SetActive (true);
		newPos.z += 113.82f;
		listMaps[mapIndex + 2].transform.position = newPos;

		currentMap [0] = listMaps [mapIndex];
		currentMap [1] = listMaps [mapIndex + 1];
		currentMap [2] = listMaps [mapIndex + 2];
		// The next recycle then starts from the new group's first segment.
		mapIndexChange = 0;
		flagDisableOldMap = true;
		flagNextMap = false;

	}
}
