/*
 * Holds the scene transforms used as parents for spawned vehicles, enemies and dead bodies.
 */
using UnityEngine;

public class SpawnParentManager : SingletonMonoBehaviour<SpawnParentManager>
{
	[SerializeField]
	public Transform Vehicles;
	[SerializeField]
	public Transform Enemies;
	[SerializeField]
	public Transform DiedBodies;
}
