/*
 * Sends objects tagged Team1 or Team2 that enter this trigger back to their team's spawn point,
 * one unit in front of the spawn object found by name at start.
 */
using UnityEngine;
[System.Serializable]
public class BoundsCollider : MonoBehaviour 
{
	private Vector3 SpawnPos1;
	private Vector3 SpawnPos2;
	public virtual void Start () 
	{
		Transform Spawn1 = GameObject.Find("Spawn1").transform;
		SpawnPos1 = (Spawn1.position + Spawn1.forward);
		Transform Spawn2 = GameObject.Find("Spawn2").transform;
		SpawnPos2 = (Spawn2.position + Spawn2.forward);
	}

	public virtual void OnTriggerEnter (Collider col ) 
	{
		// The root transform is moved, so the whole hierarchy relocates, not only the entering
		// collider.
		if (col.tag== "Team1")
			col.transform.root.position = SpawnPos1;
		if (col.tag== "Team2")
			col.transform.root.position = SpawnPos2;
	}
}
