/*
 * Keeps a fixed set of prefab instances and hands them out in rotation rather than creating new
 * objects. Start fills it with poolSize randomly chosen prefabs, placed 40 units apart and
 * deactivated. The Instantiate overloads take the next one and activate it, and Reload destroys
 * and rebuilds the set.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectPool : MonoBehaviour {
	
	public List<GameObject> prefabs;
	public int poolSize = 5;
	private List<GameObject> instances = new List<GameObject>();
	private int index = 0;
	public bool requiresInit = false;
	
	public void Start()
	{
		for (int i=0;i<poolSize;i++)
		{
			GameObject go = Object.Instantiate(prefabs[Random.Range(0,prefabs.Count)], new Vector3(i*40,0,0), Quaternion.identity) as GameObject;
			instances.Add(go);
			go.SetActiveRecursively(false); 
		}
	}
	
	public GameObject NextObject() 
	{
		if (instances.Count == 0) return null;
		GameObject go = instances[index];
		index++;
		// Wraps back to the first instance, so an object still in use is handed out again once the
		// pool cycles.
		if (index == instances.Count) index = 0;
		return go;
	}
	
	public GameObject Instantiate() 
	{
		if (instances.Count == 0) return null;
		GameObject go = NextObject();
		go.SetActiveRecursively(true); 
		return go;
	}
	
	public GameObject Instantiate(Vector3 position, Quaternion rotation) 
	{
		if (instances.Count == 0) return null;
		GameObject go = NextObject();
		go.transform.position = position;
		go.transform.rotation = rotation;
		go.SetActiveRecursively(true); 
		
		return go;
	}
	
	public void Clear() 
	{
		for (int i=0; i<instances.Count; i++) GameObject.Destroy(instances[i]);
		instances.Clear();
		index = 0;
	}
	
	public void Reload() 
	{
		Clear();
		Start();
	}
	
}
