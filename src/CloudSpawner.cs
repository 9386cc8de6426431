/*
 * Spawns a random cloud prefab at the spawner's x and a random height between heightMin and
 * heightMax, then reschedules itself after a random delay.
 */
using UnityEngine;

public class CloudSpawner : SpawnScript {

	public float heightMin;
	public float heightMax;

	override protected void Spawn()
	{
		Vector3 updatedPos = this.transform.position;
		float randomHeight = Random.Range(heightMin, heightMax);
		updatedPos.y = randomHeight;
		Instantiate(obj[Random.Range(0, obj.Length)], updatedPos, Quaternion.identity);
		Invoke("Spawn", Random.Range(spawnMin, spawnMax));
	}
}
