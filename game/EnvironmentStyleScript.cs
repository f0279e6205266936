using UnityEngine;

/// <summary>A level's look: its road chunk prefabs, traffic car prefabs and boost pickup prefab.</summary>
public class EnvironmentStyleScript : MonoBehaviour {
	public RoadSectionController[] chunks;
	public GameObject[] trafficCars;
	public GameObject BoostPickup;
	
	public virtual RoadSectionController randomChunk() {
		return chunks[Random.Range(0, chunks.Length)];
	}
}
