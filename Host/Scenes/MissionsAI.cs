// Mission prefabs with opponents: race (24), chase (8), dodge (29), ram jam (32).
using UnityEngine;

public static partial class Scenes
{
	static void Race(GameObject mission, OneMission data) { Add<RaceCheckpoint>(mission); }
	static void Chase(GameObject mission, OneMission data) { Add<FollowCar>(mission); }
	static void Dodge(GameObject mission, OneMission data) { Add<DodgeMain>(mission); }
	static void RamJam(GameObject mission, OneMission data) { Add<RadarMain>(mission); }
}
