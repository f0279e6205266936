using UnityEngine;

/// <summary>One road chunk; GameController lays them ahead of the player and reuses those behind.</summary>
public class RoadSectionController : MonoBehaviour {
	public EnvironmentStyleScript environmentStyle;
	public int laneCount = 5;
	public Transform roadTransform; //the road surface
	
	/// <summary>Back at the origin and shown again with its children, which DeactivateWhenFarAway hides.</summary>
	public virtual void ResetPosition() {
		transform.position = Vector3.zero;
		gameObject.SetActiveRecursively(true);
	}
	
	/// <summary>The x of a lane's centre across the road's width.</summary>
	public virtual float getLaneXPos(int lane) {
		float width = roadTransform.localScale.x;
		return roadTransform.position.x - width / 2 + (lane + 0.5f) * width / laneCount;
	}
	
	public virtual void SpawnCar() {
		GameObject[] cars = environmentStyle.trafficCars;
		Vector3 position = new Vector3(getLaneXPos(Random.Range(0, laneCount)), 4.2f, transform.position.z);
		Object.Instantiate(cars[Random.Range(0, cars.Length)], position, Quaternion.identity);
	}
}
