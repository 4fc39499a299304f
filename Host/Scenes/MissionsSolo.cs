// Mission prefabs without opponents: delivery (34), checkpoints and towing (5), obstacle course (22), smash (30).
using UnityEngine;

public static partial class Scenes
{
	static void Delivery(GameObject mission, OneMission data) { Add<CheckBoxes>(mission); }
	static void Checkpoints(GameObject mission, OneMission data) { Add<CheckMain>(mission); }
	static void ObstacleCourse(GameObject mission, OneMission data) { Add<ParcoursMain>(mission); }
	static void Smash(GameObject mission, OneMission data) { Add<DemolitionCount>(mission); }
}
