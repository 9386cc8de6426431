/*
 * Lays out a street of background scenery from left to right. Awake places one sign and starts a
 * timer; on each tick, while the building cap is not reached, Spawn places either a park or a
 * building at currentX and moves currentX right by that piece's width. Parks and buildings are
 * drawn without replacement from parkList and buildingList, and a hydrant or lamp may be dropped
 * at a building's x. Every spawned object has the shared GameController handed to its
 * BackgroundMovement child.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BuildingSpawner : MonoBehaviour {

	public GameController gameCont;
	public ArrayList buildingNames;
	public List<GameObject> buildingList;
	public List<GameObject> parkList;
	public GameObject[] streetMisc;
	public float normalBuildingWidth;
	public float customBuildingWidth;
	public float customBuildingWidth2;
	public float mediumTallWideBuildingWidth;
	public float tallBuildingWidth;
	public float tallWideBuildingWidth;
	public float wideBuildingWidth;
	public float smallBuildingWidth;
	public float buildingMargin;
	public float parkWidth;
	public float buildingY;
	public float parkY;
	public float parkBusStopY;
	public float parkDinoY;
	public float hydrantY;
	public float lampY;
	public float startXPos;
	public float yPos;
	public float parkChance;
	public float streetMiscChance;
	/// <summary>
	/// Left edge x for the next piece; every park and every building that gets spawned moves it
	/// right by its width plus spacing.
	/// </summary>
	public float currentX;
	/// <summary>
	/// Counts buildings only, since parks never increase it. It also becomes the sorting order of
	/// each new building's children, so later buildings draw above earlier ones.
	/// </summary>
	public int currentBuildingCount;
	public int maxBuildings;
	public float spawnRate = 0.6f;
	public GameObject noSkating;
	public Vector3 signPos;

	/// <summary>
	/// Spawns the sign once and makes the first Spawn call; Spawn then keeps itself running through
	/// Invoke.
	/// </summary>
	void Awake(){
		GameObject sign = (GameObject) Instantiate(noSkating, signPos, Quaternion.identity);
		sign.GetComponentInChildren<BackgroundMovement>().setGameController(gameCont);	

		Spawn();
	}

	void Spawn () {

		if (currentBuildingCount < maxBuildings) {

			Vector3 updatedPos = this.transform.position;
			updatedPos.x = currentX;
			
			// The integer Range returns 0 to 99, so a parkChance of 20 gives a park on rolls 0 to
			// 19, about one tick in five.
			int percentChance = UnityEngine.Random.Range(0, 100);
			if (parkList.Count == 0) {
				//Don't allow a park to spawn automatically if we ran out of parks!
				percentChance = 100;
			}

			if (percentChance < parkChance) {

				//Place a park.
				int parkIndex = UnityEngine.Random.Range(0, parkList.Count);
				string parkName = parkList[parkIndex].name;
				// The park prefab's name picks its height and x offset. With parkWidth 8, busstop,
				// ufoPark, dino and dragon shift by 4, and other parks shift by about 6.67.
				if ((parkName == "busstop") || (parkName == "ufoPark")){
					updatedPos.y = parkBusStopY;
					updatedPos.x += parkWidth / 2;
				} else if ((parkName == "dino") || (parkName == "dragon")) {
					updatedPos.y = parkDinoY;
					updatedPos.x += parkWidth / 2;				
				} else {
					updatedPos.x += parkWidth / 1.2f;
					updatedPos.y = parkY;					
				}
				GameObject level = (GameObject) Instantiate(parkList[parkIndex], updatedPos, Quaternion.identity);
				level.GetComponentInChildren<BackgroundMovement>().setGameController(gameCont);
				// Advances the cursor by the same amount whatever offset was used above: 8 + 8 /
				// 3.2 = 10.5 for a parkWidth of 8.
				currentX += parkWidth + parkWidth / 3.2f;
				// Removing the prefab lets each park appear at most once; once the list is empty
				// the roll above is forced to 100.
				parkList.RemoveAt(parkIndex);
				
			} else {

				//Placing street misc chance.
				int miscChance = UnityEngine.Random.Range(0, 100);
				if (miscChance < streetMiscChance) {

					//Throw in a hydrant or lamp.
					int miscIndex = UnityEngine.Random.Range(0, streetMisc.Length);
					// The misc item shares the building's x and only takes its own height.
					Vector3 miscY = updatedPos;
					// Only index 0 of streetMisc goes to hydrantY and every other index goes to
					// lampY, so the array order decides the height.
					if (miscIndex == 0) {
						miscY.y = hydrantY;
					} else {
						miscY.y = lampY;
					}

					GameObject misc = (GameObject) Instantiate(streetMisc[miscIndex], miscY, Quaternion.identity);
					misc.GetComponentInChildren<BackgroundMovement>().setGameController(gameCont);

				}

				//Place a building.
				updatedPos.y = buildingY;
				int index = UnityEngine.Random.Range(0, buildingList.Count);
				// The branches test substrings in order, so a name holding several keywords takes
				// the first match; a name containing both "small" and "tall" is handled as small.
				string buildingName = buildingList[index].name;

				//Small.
				if (buildingName.Contains("small")) {
					GameObject gb = (GameObject) Instantiate(buildingList[index], updatedPos, Quaternion.identity);
					gb.GetComponentInChildren<BackgroundMovement>().setGameController(gameCont);
					currentX += smallBuildingWidth + buildingMargin;
					foreach (Transform child in gb.transform) {
						child.renderer.sortingOrder = currentBuildingCount;
					}

				} 

				//Normal
				else if (buildingName.Contains("normal")) {
					GameObject gb = (GameObject) Instantiate(buildingList[index], updatedPos, Quaternion.identity);
					gb.GetComponentInChildren<BackgroundMovement>().setGameController(gameCont);
					currentX += normalBuildingWidth + buildingMargin;
					foreach (Transform child in gb.transform) {
						child.renderer.sortingOrder = currentBuildingCount;
					}

				} 

				//Tall
				else if (buildingName.Contains("tall")) {
					GameObject gb = (GameObject) Instantiate(buildingList[index], updatedPos, Quaternion.identity);
					gb.GetComponentInChildren<BackgroundMovement>().setGameController(gameCont);
					currentX += tallBuildingWidth + buildingMargin;
					foreach (Transform child in gb.transform) {
						child.renderer.sortingOrder = currentBuildingCount;
					}

				} 

				//Wide
				else if (buildingName.Contains("wide")) {
					GameObject gb = (GameObject) Instantiate(buildingList[index], updatedPos, Quaternion.identity);
					gb.GetComponentInChildren<BackgroundMovement>().setGameController(gameCont);
					currentX += wideBuildingWidth + buildingMargin;
					foreach (Transform child in gb.transform) {
						child.renderer.sortingOrder = currentBuildingCount;
					}
				}

				//Tall-Wide
				else if (buildingName.Contains("big")) {
				GameObject gb = (GameObject) Instantiate(buildingList[index], updatedPos, Quaternion.identity);
				gb.GetComponentInChildren<BackgroundMovement>().setGameController(gameCont);
				currentX += tallWideBuildingWidth + buildingMargin;
				foreach (Transform child in gb.transform) {
					child.renderer.sortingOrder = currentBuildingCount;
				}
				} 

				//Hugely wide
				else if (buildingName.Contains("huge")) {
					GameObject gb = (GameObject) Instantiate(buildingList[index], updatedPos, Quaternion.identity);
					gb.GetComponentInChildren<BackgroundMovement>().setGameController(gameCont);
					currentX += mediumTallWideBuildingWidth + buildingMargin;
					foreach (Transform child in gb.transform) {
						child.renderer.sortingOrder = currentBuildingCount;
					}
				}

				//Custom width.
				else if (buildingName.Contains("schlafly")) {
					GameObject gb = (GameObject) Instantiate(buildingList[index], updatedPos, Quaternion.identity);
					gb.GetComponentInChildren<BackgroundMovement>().setGameController(gameCont);
					currentX += customBuildingWidth2 + buildingMargin;
					foreach (Transform child in gb.transform) {
						child.renderer.sortingOrder = currentBuildingCount;
					}

				} 

				//Custom width 2.
				else if (buildingName.Contains("orbit")) {
					GameObject gb = (GameObject) Instantiate(buildingList[index], updatedPos, Quaternion.identity);
					gb.GetComponentInChildren<BackgroundMovement>().setGameController(gameCont);
					currentX += customBuildingWidth + buildingMargin;
					foreach (Transform child in gb.transform) {
						child.renderer.sortingOrder = currentBuildingCount;
					}
				} 

				// The prefab is removed and counted even if its name matched no branch; in that
				// case nothing was spawned and currentX does not move.
				buildingList.RemoveAt(index);
				currentBuildingCount ++;
			}

		}

		// Reschedules itself on every call, so the timer keeps firing every spawnRate seconds even
		// after maxBuildings is reached.
		Invoke("Spawn", spawnRate);
	}
}
