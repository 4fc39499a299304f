// The mission prefabs of Resources/mission: "M<ID>-prefab" holds the object "Mission" with the
// script of its mission's type and the pieces that script looks up.
using System;
using UnityEngine;

public static partial class Scenes
{
	static void RegisterMissions()
	{
		for (int i = 1; i <= 25; i++)
		{
			int id = i;
			Engine.Resources["mission/M" + id + "-prefab"] = () => MissionPrefab(id);
		}
	}

	public static GameObject MissionPrefab(int id)
	{
		var root = Obj("M" + id + "-prefab");
		var mission = Obj("Mission", root);
		var data = Config.AllMissions[Utils.MissionGetPosFromId(id)];
		switch (data.Type)
		{
			case 34: Delivery(mission, data); break;
			case 24: Race(mission, data); break;
			case 8: Chase(mission, data); break;
			case 5: Checkpoints(mission, data); break;
			case 29: Dodge(mission, data); break;
			case 32: RamJam(mission, data); break;
			case 22: ObstacleCourse(mission, data); break;
			case 30: Smash(mission, data); break;
		}
		return root;
	}
}
