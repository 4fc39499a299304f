// The FreeFlight scene's free roam pieces: the ten bonus stars, the map button's sound, the world
// limit and the progress saved whenever a dialog opens.
using System;
using UnityEngine;

public static partial class Scenes
{
	static void FreeRoam()
	{
		var stars = GameObject.Find("MainStars");
		Add<AudioSource>(stars);
		stars.GetComponent<StarsMain>().balloonExplode = Engine.Prefab(() => Obj("BalloonExplode")).transform;
		for (int i = 0; i < 10; i++)
		{
			int id = i + 1;
			var star = Obj("BonusStar" + id, stars, 40f * (i % 5) - 80f, 1f, 60f + 300f * (i / 5));
			Add<SphereCollider>(star, c => { c.isTrigger = true; c.radius = 2f; });
			Add<StarsOne>(star, s => s.ID = id);
		}
		Add<AudioSource>(GameObject.Find("MapButton"));

		var limit = Obj("WorldLimit");
		Add<ManageLimit>(limit, l => l.thisGameobject = Obj("LimitBorder", limit));

		Add<UIActive>(GameObject.Find("Dialogs").GetComponent<ManageDialog>().Canvas, u => u.myTool = GameObject.Find("GuiControl").GetComponent<ToolBoard>());
	}
}
