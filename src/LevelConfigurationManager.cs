/*
 * Spawns the level's prefabs at random spawn points. Awake builds spawn_Points from the four
 * region arrays in an order that depends on the level. Start, which Unity runs after Awake, then
 * spawns the fixed set of prefabs for that level, each at a point drawn from that list. The region
 * order matters because only the first 23 entries of the list can ever be drawn.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelConfigurationManager : MonoBehaviour {

	#region Variables

	public GameObject super_villian_thunderman;
	public GameObject super_villian_robot;
	public GameObject Soldier;
	public GameObject FiringRobot;

	public GameObject[] PoliceCar;
	public GameObject CarRobo;
	public GameObject Heli;

	private Transform[] points_array;
	public List<Transform> spawn_Points;
	int j;

	public Transform[] PointsRegion1;
	public Transform[] PointsRegion2;
	public Transform[] PointsRegion3;
	public Transform[] PointsRegion4;

	#endregion


	#region UnityMethods
	// Use this for initialization
	void Awake () {
		spawn_Points = new List<Transform> ();
		AddPointsToListLevelProiortyBased ();

	}
	void Start(){
		j = 0;
		InstantiateLevelData ();
	}


	void InstantiateLevelData(){
		// currentLevel 5 and above spawn 22 objects: 6 police cars and 4 each of four others.
		// Levels 2, 3 and 4 get the sets below, and levels 0 and 1 get none here.
		if ((UserPrefs.currentLevel + 1) > 5) {
			InstantiateMultipleObject (PoliceCar, spawn_Points,6);
			InstantiateMultipleObject (super_villian_robot, spawn_Points,4);
			InstantiateMultipleObject (CarRobo, spawn_Points,4);
			InstantiateMultipleObject (FiringRobot, spawn_Points,4);
			InstantiateMultipleObject (super_villian_thunderman, spawn_Points,4);
		}
		if (UserPrefs.currentLevel == 2){
				InstantiateMultipleObject (FiringRobot, spawn_Points, 6);
				InstantiateMultipleObject (super_villian_robot,spawn_Points,6);
			}
			if (UserPrefs.currentLevel == 3)
			{
				InstantiateMultipleObject (FiringRobot,spawn_Points,4);
				InstantiateMultipleObject (PoliceCar, spawn_Points,4);
				InstantiateMultipleObject (super_villian_robot, spawn_Points,4);
			}
			if (UserPrefs.currentLevel == 4)
			{
				InstantiateMultipleObject (FiringRobot,spawn_Points,4);
				InstantiateMultipleObject (CarRobo, spawn_Points,4);
				InstantiateMultipleObject (super_villian_robot, spawn_Points, 4);
			}
		

	}

	void InstantiateSingleObject (GameObject obj,List<Transform> list,int index){
		points_array = list.ToArray ();
		Instantiate (obj,points_array[index].position, Quaternion.identity);
	}
	void InstantiateMultipleObject (GameObject obj,List<Transform> list,int number){
		points_array = list.ToArray ();
		for (int i = 0; i  < number;i++ ) {
			// Random.Range with int bounds excludes the upper bound, so indices run from 0 to 22.
			// The same point may be drawn more than once.
			int pointIndex = Random.Range(0,23);
			Instantiate (obj,list[pointIndex].position, Quaternion.identity);
		}
	}
	void InstantiateMultipleObject (GameObject[] obj,List<Transform> list,int number){
		if (obj == null ||obj.Length == 0) {
			Debug.LogError ("Object Not Initialized...");
			return;
		}

		points_array = list.ToArray ();
		for (int i = 0; i  < number;i++ ) {
			int pointIndex = Random.Range(0,23);
			if (obj.Length == 1) {
				Instantiate (obj [0],list[pointIndex].position, Quaternion.identity);
			} else {
				// With several prefabs, each spawn picks one at random. A null or empty array logs
				// an error and spawns nothing.
				Instantiate (obj[Random.Range(0,obj.Length)],list[pointIndex].position, Quaternion.identity);//Random Each Object
			}
		}
	}

	void AddPointsToList(List<Transform> list,Transform[] array){
		for (int i = 0;i < array.Length ;i++ ) {
			list.Add (array[i]);
		}
	}

	void AddPointsToListLevelProiortyBased (){
		// Example: currentLevel 7 (level 8) falls in the 6–10 band and lists regions 2, 3, 1, 4,
		// so region 2's points fill the first indices.
		if ((UserPrefs.currentLevel + 1) <= 5) {
			AddPointsToList (spawn_Points, PointsRegion1);
			AddPointsToList (spawn_Points, PointsRegion4);
			AddPointsToList (spawn_Points, PointsRegion2);
			AddPointsToList (spawn_Points, PointsRegion3);

		} else if ((UserPrefs.currentLevel + 1) >= 6 && (UserPrefs.currentLevel + 1) <= 10) {

			AddPointsToList (spawn_Points, PointsRegion2);
			AddPointsToList (spawn_Points, PointsRegion3);
			AddPointsToList (spawn_Points, PointsRegion1);
			AddPointsToList (spawn_Points, PointsRegion4);
		} else if ((UserPrefs.currentLevel + 1) >= 11 && (UserPrefs.currentLevel + 1) <= 19) {
			AddPointsToList (spawn_Points, PointsRegion3);
			AddPointsToList (spawn_Points, PointsRegion2);
			AddPointsToList (spawn_Points, PointsRegion4);
			AddPointsToList (spawn_Points, PointsRegion1);
		} else if ((UserPrefs.currentLevel + 1) >= 20) {
			AddPointsToList (spawn_Points, PointsRegion4);
			AddPointsToList (spawn_Points, PointsRegion1);
			AddPointsToList (spawn_Points, PointsRegion3);
			AddPointsToList (spawn_Points, PointsRegion2);

		}
	}
	#endregion
}
