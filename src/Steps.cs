/// <summary>
/// Named values of Config.Step, compared as ints. INTRO is Config.stepIntroCam (7). No step of this
/// game is an upgrades screen, so UPGRADES takes the first number after Config's steps (0 to 10)
/// and never matches.
/// </summary>
public enum Steps {
	INTRO = Config.stepIntroCam,
	UPGRADES = 11,
}
