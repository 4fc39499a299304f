/*
 * Rebuilds the shared mission catalogue Config.AllMissions as a fixed list of 25 OneMission
 * records, with Ids running 1 to 25 in insertion order. Each record pairs a numeric Type with star
 * data (the starmsg label, starunite, and the star2 and star3 thresholds with their starsigne2 and
 * starsigne3 strings), a set of opt values, two title lines and three intro lines. ManageMission
 * reads the list later. Its Awake sizes the star table from Count, so the list must exist by then.
 * Each mission start copies the entry found for a trigger's ID into Config.currentMISSION.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class InitMissions
{
	/// <summary>
	/// The list is created only when null and is otherwise emptied in place. Repeated calls
	/// therefore give the same 25 entries rather than appending duplicates, and any code already
	/// holding the list object sees the rebuilt contents.
	/// </summary>
	public static void setAllMissions()
	{
		if (Config.AllMissions == null)
		{
			Config.AllMissions = new List<OneMission>();
		}
		else if (Config.AllMissions.Count > 0)
		{
			Config.AllMissions.Clear();
		}
		// One local is reused throughout: each block creates a OneMission, assigns fields, and
		// adds it before the next one is created. Fields a block does not assign keep whatever
		// OneMission initialises them to. Blocks that skip HasSB, TypeSB, star3 or isGyrophare
		// rely on those initial values.
		OneMission oneMission = new OneMission();
		oneMission.Id = 1;
		oneMission.Type = 34;
		oneMission.HasSB = false;
		oneMission.TypeSB = 0;
		oneMission.starmsg = "Delivery:";
		oneMission.starunite = "Logs";
		// In this Type 34 entry both comparison strings are empty, unlike the "=", "<=" or ">="
		// used by most other entries. star2 and star3 are 2 and 4, and opt2 and opt3 repeat those
		// same numbers.
		oneMission.starsigne2 = string.Empty;
		oneMission.starsigne3 = string.Empty;
		oneMission.opt1 = 0f;
		oneMission.star2 = 2f;
		oneMission.star3 = 4f;
		oneMission.opt2 = 2f;
		oneMission.opt3 = 4f;
		oneMission.line1 = "Muddy Delivery";
		oneMission.line2 = " ";
		oneMission.introCam1 = "- Follow the markers";
		oneMission.introCam2 = "- Beat the mud";
		oneMission.introCam3 = "- Deliver the logs";
		Config.AllMissions.Add(oneMission);
		oneMission = new OneMission();
		oneMission.Id = 2;
		oneMission.Type = 24;
		oneMission.HasSB = false;
		oneMission.TypeSB = 0;
		// Every Type 24 entry (Ids 2, 7, 16, 19, 25) uses the "Position" label with "=" on both
		// star rows, star3 1, star2 2 and opt1 1. Only opt2 and the text lines vary between them.
		oneMission.star3 = 1f;
		oneMission.star2 = 2f;
		oneMission.starsigne3 = "=";
		oneMission.starsigne2 = "=";
		oneMission.starmsg = "Position";
		oneMission.starunite = string.Empty;
		oneMission.opt1 = 1f;
		oneMission.opt2 = 3f;
		oneMission.line1 = "Mud Buggy Racing";
		oneMission.line2 = " ";
		oneMission.introCam1 = "- Keep it fast";
		oneMission.introCam2 = "- Keep it steady";
		oneMission.introCam3 = "- Tear it up";
		Config.AllMissions.Add(oneMission);
		oneMission = new OneMission();
		oneMission.Id = 3;
		oneMission.Type = 8;
		oneMission.HasSB = false;
		oneMission.TypeSB = 0;
		// Here star3 (35) is smaller than star2 (50), and opt1 and opt2 copy the same pair. Id 15
		// repeats this whole block except for its Id.
		oneMission.star3 = 35f;
		oneMission.star2 = 50f;
		oneMission.starmsg = "Max Distance";
		oneMission.starunite = "m";
		oneMission.line1 = "Chase Race";
		oneMission.line2 = " ";
		oneMission.introCam1 = "- Follow the truck";
		oneMission.introCam2 = "- Don't hit it";
		oneMission.introCam3 = "- Don't fall behind";
		oneMission.opt1 = 35f;
		oneMission.opt2 = 50f;
		Config.AllMissions.Add(oneMission);
		oneMission = new OneMission();
		oneMission.Id = 4;
		oneMission.Type = 5;
		oneMission.HasSB = false;
		oneMission.TypeSB = 0;
		// Type 5 entries (Ids 4, 9, 12, 14) set only star2, to 45, with the "Time" label and "sec"
		// unit. star3, starsigne2 and starsigne3 stay at their OneMission initial values.
		oneMission.star2 = 45f;
		oneMission.starmsg = "Time";
		oneMission.starunite = "sec";
		oneMission.opt1 = 0f;
		oneMission.line1 = "Parcour";
		oneMission.line2 = string.Empty;
		oneMission.introCam1 = "- Complete the course";
		oneMission.introCam2 = "- Finish Quickly";
		oneMission.introCam3 = "- Floor is lava";
		Config.AllMissions.Add(oneMission);
		// Type 29 entries (Ids 5, 17, 22) never assign HasSB or TypeSB but do assign isGyrophare
		// false. Their thresholds are star3 0 with "=" and star2 2 with "<=", plus opt1 0 and opt2
		// 3.
		oneMission = new OneMission();
		oneMission.Id = 5;
		oneMission.Type = 29;
		oneMission.star3 = 0f;
		oneMission.star2 = 2f;
		oneMission.starsigne3 = "=";
		oneMission.starsigne2 = "<=";
		oneMission.starmsg = "Crashes";
		oneMission.starunite = string.Empty;
		oneMission.opt1 = 0f;
		oneMission.opt2 = 3f;
		oneMission.line1 = "Avoid the Traffic";
		oneMission.line2 = " ";
		oneMission.introCam1 = "- Avoid traffic";
		oneMission.introCam2 = "- Stay alert";
		oneMission.introCam3 = "- Don't fall!";
		// ManageMission calls SetForceGyro(true) only when isGyrophare is true. This entry sets it
		// to false explicitly, as do Ids 11, 17 and 22.
		oneMission.isGyrophare = false;
		Config.AllMissions.Add(oneMission);
		oneMission = new OneMission();
		oneMission.Id = 6;
		oneMission.Type = 32;
		oneMission.HasSB = false;
		oneMission.TypeSB = 0;
		// Type 32 entries (Ids 6, 18, 23) put the larger threshold in star3: star3 2 and star2 1,
		// both with "=", and opt1 1.
		oneMission.star3 = 2f;
		oneMission.star2 = 1f;
		oneMission.starmsg = "Stars collected";
		oneMission.starunite = string.Empty;
		oneMission.starsigne2 = "=";
		oneMission.starsigne3 = "=";
		oneMission.line1 = "Ram Jam";
		oneMission.line2 = " ";
		oneMission.introCam1 = "- Follow the truck";
		oneMission.introCam2 = "- Keep ramming it";
		oneMission.introCam3 = "- Teach it a lesson";
		oneMission.opt1 = 1f;
		Config.AllMissions.Add(oneMission);
		oneMission = new OneMission();
		oneMission.Id = 7;
		oneMission.Type = 24;
		oneMission.HasSB = false;
		oneMission.TypeSB = 0;
		oneMission.star3 = 1f;
		oneMission.star2 = 2f;
		oneMission.starsigne3 = "=";
		oneMission.starsigne2 = "=";
		oneMission.starmsg = "Position";
		oneMission.starunite = string.Empty;
		oneMission.opt1 = 1f;
		oneMission.opt2 = 3f;
		oneMission.line1 = "Unimog Racing";
		oneMission.line2 = " ";
		oneMission.introCam1 = "- Get to the end.";
		oneMission.introCam2 = "- Beat the other racers.";
		oneMission.introCam3 = "- Taste sweet victory.";
		Config.AllMissions.Add(oneMission);
		oneMission = new OneMission();
		oneMission.Id = 8;
		oneMission.Type = 22;
		oneMission.HasSB = false;
		oneMission.TypeSB = 0;
		// Type 22 entries (Ids 8 and 24) share Type 32's thresholds and signs but differ in opt1:
		// 0 here and 1 for Id 24.
		oneMission.star3 = 2f;
		oneMission.star2 = 1f;
		oneMission.starmsg = "Stars collected";
		oneMission.starsigne3 = "=";
		oneMission.starsigne2 = "=";
		oneMission.starunite = string.Empty;
		oneMission.line1 = "Obstacle Course";
		oneMission.line2 = " ";
		oneMission.introCam1 = "- Follow the course";
		oneMission.introCam2 = "- Check your sides";
		oneMission.introCam3 = "- Try not to fall!";
		oneMission.opt1 = 0f;
		Config.AllMissions.Add(oneMission);
		oneMission = new OneMission();
		oneMission.Id = 9;
		oneMission.Type = 5;
		oneMission.HasSB = false;
		oneMission.TypeSB = 0;
		oneMission.star2 = 45f;
		oneMission.starmsg = "Time";
		oneMission.starunite = "sec";
		oneMission.opt1 = 0f;
		oneMission.line1 = "Extreme Towing";
		oneMission.line2 = " ";
		oneMission.introCam1 = "- Tow the buggy.";
		oneMission.introCam2 = "- Beat the timer.";
		oneMission.introCam3 = "- Avoid hitting cones.";
		Config.AllMissions.Add(oneMission);
		oneMission = new OneMission();
		oneMission.Id = 10;
		oneMission.Type = 30;
		oneMission.HasSB = false;
		oneMission.TypeSB = 0;
		// Type 30 entries (Ids 10, 20, 21) use star3 9 with "=" and star2 7 with ">=". Their opt1
		// is 9, matching star3.
		oneMission.star3 = 9f;
		oneMission.star2 = 7f;
		oneMission.starmsg = "Objects destroyed";
		oneMission.starunite = string.Empty;
		oneMission.starsigne3 = "=";
		oneMission.starsigne2 = ">=";
		oneMission.opt1 = 9f;
		oneMission.line1 = "Smash Attack";
		oneMission.line2 = " ";
		oneMission.introCam1 = "- Hit everything";
		oneMission.introCam2 = "- Smash it";
		oneMission.introCam3 = "- Cackle!";
		Config.AllMissions.Add(oneMission);
		oneMission = new OneMission();
		oneMission.Id = 11;
		oneMission.Type = 8;
		oneMission.HasSB = false;
		oneMission.TypeSB = 0;
		oneMission.starmsg = "Max Distance";
		oneMission.star2 = 2f;
		oneMission.star3 = 4f;
		// starmsg is assigned twice in this block; the second value, "Cargo Delivered", replaces
		// "Max Distance" and is the one stored. Unlike Ids 3 and 15, which share Type 8, this
		// entry uses counts 2 and 4 with "=" instead of 35 and 50 with unit "m".
		oneMission.starmsg = "Cargo Delivered";
		oneMission.starsigne2 = "=";
		oneMission.starsigne3 = "=";
		oneMission.starunite = string.Empty;
		oneMission.line1 = "Follow Delivery";
		oneMission.line2 = " ";
		oneMission.introCam1 = "- Follow the truck.";
		oneMission.introCam2 = "- Don't fall behind.";
		oneMission.introCam3 = "- Don't lose the cargo.";
		oneMission.opt1 = 2f;
		oneMission.opt2 = 4f;
		// Three entries set opt3 (Ids 1, 11, 13). Only this one gives it a value, 3, that differs
		// from its star3 of 4.
		oneMission.opt3 = 3f;
		oneMission.isGyrophare = false;
		Config.AllMissions.Add(oneMission);
		oneMission = new OneMission();
		oneMission.Id = 12;
		oneMission.Type = 5;
		oneMission.HasSB = false;
		oneMission.TypeSB = 0;
		oneMission.star2 = 45f;
		oneMission.starmsg = "Time";
		oneMission.starunite = "sec";
		oneMission.opt1 = 0f;
		oneMission.line1 = "Obstacle Course.";
		oneMission.line2 = " ";
		oneMission.introCam1 = "- Just a bit of fun.";
		oneMission.introCam2 = "- Beat the timer.";
		oneMission.introCam3 = "- Floor is lava.";
		Config.AllMissions.Add(oneMission);
		oneMission = new OneMission();
		oneMission.Id = 13;
		oneMission.Type = 34;
		oneMission.HasSB = false;
		oneMission.TypeSB = 0;
		oneMission.starmsg = "Delivery:";
		oneMission.starunite = "Logs";
		oneMission.starsigne2 = string.Empty;
		oneMission.starsigne3 = string.Empty;
		oneMission.opt1 = 0f;
		// This second Type 34 entry halves Id 1's numbers: star2 and opt2 become 1, and star3 and
		// opt3 become 2. It keeps the same empty comparison strings.
		oneMission.star2 = 1f;
		oneMission.star3 = 2f;
		oneMission.opt2 = 1f;
		oneMission.opt3 = 2f;
		oneMission.line1 = "Delivery";
		oneMission.line2 = string.Empty;
		oneMission.introCam1 = "- Deliver the logs.";
		oneMission.introCam2 = "- Don't hit things.";
		oneMission.introCam3 = "- No rush!";
		Config.AllMissions.Add(oneMission);
		oneMission = new OneMission();
		oneMission.Id = 14;
		oneMission.Type = 5;
		oneMission.HasSB = false;
		oneMission.TypeSB = 0;
		oneMission.star2 = 45f;
		oneMission.starmsg = "Time";
		oneMission.starunite = "sec";
		oneMission.opt1 = 0f;
		oneMission.line1 = "Extreme Towing #2";
		oneMission.line2 = " ";
		oneMission.introCam1 = "- Just like before.";
		oneMission.introCam2 = "- Tow the buggy.";
		oneMission.introCam3 = "- Dont hit stuff.";
		Config.AllMissions.Add(oneMission);
		oneMission = new OneMission();
		oneMission.Id = 15;
		oneMission.Type = 8;
		oneMission.HasSB = false;
		oneMission.TypeSB = 0;
		oneMission.star3 = 35f;
		oneMission.star2 = 50f;
		oneMission.starmsg = "Max Distance";
		oneMission.starunite = "m";
		oneMission.line1 = "Chase Race";
		oneMission.line2 = " ";
		oneMission.introCam1 = "- Follow the truck";
		oneMission.introCam2 = "- Don't hit it";
		oneMission.introCam3 = "- Don't fall behind";
		oneMission.opt1 = 35f;
		oneMission.opt2 = 50f;
		Config.AllMissions.Add(oneMission);
		oneMission = new OneMission();
		oneMission.Id = 16;
		oneMission.Type = 24;
		oneMission.HasSB = false;
		oneMission.TypeSB = 0;
		oneMission.star3 = 1f;
		oneMission.star2 = 2f;
		oneMission.starsigne3 = "=";
		oneMission.starsigne2 = "=";
		oneMission.starmsg = "Position";
		oneMission.starunite = string.Empty;
		oneMission.opt1 = 1f;
		oneMission.opt2 = 3f;
		oneMission.line1 = "Buggy Race";
		oneMission.line2 = " ";
		oneMission.introCam1 = "- Get to the end.";
		oneMission.introCam2 = "- Beat the other racers.";
		oneMission.introCam3 = "- You know how it works!";
		Config.AllMissions.Add(oneMission);
		oneMission = new OneMission();
		oneMission.Id = 17;
		oneMission.Type = 29;
		oneMission.star3 = 0f;
		oneMission.star2 = 2f;
		oneMission.starsigne3 = "=";
		oneMission.starsigne2 = "<=";
		oneMission.starmsg = "Crashes";
		oneMission.starunite = string.Empty;
		oneMission.opt1 = 0f;
		oneMission.opt2 = 3f;
		oneMission.line1 = "Dodge the cars!";
		oneMission.line2 = " ";
		oneMission.introCam1 = "- Get to the finish.";
		oneMission.introCam2 = "- Avoid the racers.";
		oneMission.introCam3 = "- Don't fall!";
		oneMission.isGyrophare = false;
		Config.AllMissions.Add(oneMission);
		oneMission = new OneMission();
		oneMission.Id = 18;
		oneMission.Type = 32;
		oneMission.HasSB = false;
		oneMission.TypeSB = 0;
		oneMission.star3 = 2f;
		oneMission.star2 = 1f;
		oneMission.starmsg = "Stars collected";
		oneMission.starunite = string.Empty;
		oneMission.starsigne2 = "=";
		oneMission.starsigne3 = "=";
		oneMission.line1 = "Ram Jam #2!";
		oneMission.line2 = " ";
		oneMission.introCam1 = "- Catch the Truck.";
		oneMission.introCam2 = "- Ram them off the road";
		oneMission.introCam3 = "- Recover the cargo";
		oneMission.opt1 = 1f;
		Config.AllMissions.Add(oneMission);
		oneMission = new OneMission();
		oneMission.Id = 19;
		oneMission.Type = 24;
		oneMission.HasSB = false;
		oneMission.TypeSB = 0;
		oneMission.star3 = 1f;
		oneMission.star2 = 2f;
		oneMission.starsigne3 = "=";
		oneMission.starsigne2 = "=";
		oneMission.starmsg = "Position";
		oneMission.starunite = string.Empty;
		oneMission.opt1 = 1f;
		oneMission.opt2 = 3f;
		oneMission.line1 = "Buggy Racing";
		oneMission.line2 = " ";
		oneMission.introCam1 = "- Tear it up";
		oneMission.introCam2 = "- Show no mercy";
		oneMission.introCam3 = "- Take the trophy";
		Config.AllMissions.Add(oneMission);
		oneMission = new OneMission();
		oneMission.Id = 20;
		oneMission.Type = 30;
		oneMission.HasSB = false;
		oneMission.TypeSB = 0;
		oneMission.star3 = 9f;
		oneMission.star2 = 7f;
		oneMission.starmsg = "Objects destroyed";
		oneMission.starunite = string.Empty;
		oneMission.starsigne3 = "=";
		oneMission.starsigne2 = ">=";
		oneMission.opt1 = 9f;
		oneMission.line1 = "Smash Attack 2";
		oneMission.line2 = " ";
		oneMission.introCam1 = "- Hit every object";
		oneMission.introCam2 = "- Clear the road";
		oneMission.introCam3 = "- Go Wild!";
		Config.AllMissions.Add(oneMission);
		oneMission = new OneMission();
		oneMission.Id = 21;
		oneMission.Type = 30;
		oneMission.HasSB = false;
		oneMission.TypeSB = 0;
		oneMission.star3 = 9f;
		oneMission.star2 = 7f;
		oneMission.opt1 = 9f;
		oneMission.starmsg = "Objects destroyed";
		oneMission.starunite = string.Empty;
		oneMission.starsigne3 = "=";
		oneMission.starsigne2 = ">=";
		// From Id 21 onward line2 holds a real subtitle. Earlier entries use a single space there,
		// except Ids 4 and 13, which use string.Empty.
		oneMission.line1 = "Special XP #1";
		oneMission.line2 = "Smash into everything!";
		oneMission.introCam1 = "- Hit every object";
		oneMission.introCam2 = "- Clear the road";
		oneMission.introCam3 = "- Enjoy sweet revenge!";
		Config.AllMissions.Add(oneMission);
		oneMission = new OneMission();
		oneMission.Id = 22;
		oneMission.Type = 29;
		oneMission.star3 = 0f;
		oneMission.star2 = 2f;
		oneMission.starsigne3 = "=";
		oneMission.starsigne2 = "<=";
		oneMission.starmsg = "Crashes";
		oneMission.starunite = string.Empty;
		oneMission.opt1 = 0f;
		oneMission.opt2 = 3f;
		oneMission.line1 = "Special XP #2";
		oneMission.line2 = "Dodge the cars";
		oneMission.introCam1 = "- Get to the start!";
		oneMission.introCam2 = "- Avoid the racers";
		oneMission.introCam3 = "- Stay on course";
		oneMission.isGyrophare = false;
		Config.AllMissions.Add(oneMission);
		oneMission = new OneMission();
		oneMission.Id = 23;
		oneMission.Type = 32;
		oneMission.HasSB = false;
		oneMission.TypeSB = 0;
		oneMission.star3 = 2f;
		oneMission.star2 = 1f;
		oneMission.starmsg = "Stars collected";
		oneMission.starunite = string.Empty;
		oneMission.starsigne2 = "=";
		oneMission.starsigne3 = "=";
		oneMission.line1 = "Special XP #3";
		oneMission.line2 = "Ram the Rival";
		oneMission.introCam1 = "- Ram the rival";
		oneMission.introCam2 = "- Recover the cargo";
		oneMission.introCam3 = "- Don't lose them!";
		oneMission.opt1 = 1f;
		Config.AllMissions.Add(oneMission);
		oneMission = new OneMission();
		oneMission.Id = 24;
		oneMission.Type = 22;
		oneMission.HasSB = false;
		oneMission.TypeSB = 0;
		oneMission.star3 = 2f;
		oneMission.star2 = 1f;
		oneMission.starmsg = "Stars collected";
		oneMission.starsigne3 = "=";
		oneMission.starsigne2 = "=";
		oneMission.starunite = string.Empty;
		oneMission.line1 = "Special XP #4";
		oneMission.line2 = "Scavenger Hunt";
		oneMission.introCam1 = "- Get the stars";
		oneMission.introCam2 = "- Finish the course";
		oneMission.introCam3 = "- Don't fall!";
		oneMission.opt1 = 1f;
		Config.AllMissions.Add(oneMission);
		oneMission = new OneMission();
		oneMission.Id = 25;
		oneMission.Type = 24;
		oneMission.HasSB = false;
		oneMission.TypeSB = 0;
		oneMission.star3 = 1f;
		oneMission.star2 = 2f;
		oneMission.starsigne3 = "=";
		oneMission.starsigne2 = "=";
		oneMission.starmsg = "Position";
		oneMission.starunite = string.Empty;
		oneMission.opt1 = 1f;
		// opt2 is 4 here, making this the only Type 24 entry whose opt2 is not 3.
		oneMission.opt2 = 4f;
		oneMission.line1 = "Street Racing";
		oneMission.line2 = "Get to the end.";
		oneMission.introCam1 = "- Get to the end.";
		oneMission.introCam2 = "- Beat the other racers.";
		oneMission.introCam3 = "- Don't fall behind!";
		// This entry brings the list to 25, the same figure as ManageMission.maxLevels, which sets
		// the range of Ids its completion check walks.
		Config.AllMissions.Add(oneMission);
	}
}
