/*
 * Switches the dialog panels under one shared Canvas. Each show method turns on the Canvas and its
 * own panel when true, or turns the Canvas off when false. It then deactivates the other panels,
 * so after any true call only that one panel is active.
 */
using UnityEngine;

public class ManageDialog : MonoBehaviour {
	public GameObject Canvas;
	public GameObject PauseUI;
	public GameObject WinUI;
	public GameObject LostUI;
	public GameObject LoadingMission;

    public void showPause(bool yes)
	{
		if(yes)
		{
			Canvas.SetActive(true);
			PauseUI.SetActive(true);
		}else
		{
			Canvas.SetActive(false);
			PauseUI.SetActive(false);
		}
		WinUI.SetActive(false);
		LostUI.SetActive(false);
		LoadingMission.SetActive(false);
	}
	public void showLoadingMission(bool yes)
	{
		if(yes)
		{
			Canvas.SetActive(true);
			LoadingMission.SetActive(true);
			
		}else
		{
			Canvas.SetActive(false);
			LoadingMission.SetActive(false);
		}
		WinUI.SetActive(false);
		LostUI.SetActive(false);
		PauseUI.SetActive(false);
    }
    public void showWin(bool yes)
	{
		if(yes)
		{
			Canvas.SetActive(true);
			WinUI.SetActive(true);
		}else
		{
			// On hide, only Canvas and LoadingMission are switched off here. WinUI keeps its own
			// flag but is not drawn while its Canvas parent is inactive. showLost behaves the same
			// way for LostUI.
			Canvas.SetActive(false);
			LoadingMission.SetActive(false);
		}LoadingMission.SetActive(false);
		LostUI.SetActive(false);
		PauseUI.SetActive(false);
    }
    public void showLost(bool yes)
	{
		if(yes)
		{
			Canvas.SetActive(true);
			LostUI.SetActive(true);
		}else
		{
			Canvas.SetActive(false);
			LoadingMission.SetActive(false);
		}LoadingMission.SetActive(false);
		WinUI.SetActive(false);
		PauseUI.SetActive(false);
	}
}
