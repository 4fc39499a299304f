/*
 * Holds one mission's settings as plain public fields: identity and type, star thresholds with
 * their message text, intro camera names, text lines and three option values.
 */
using UnityEngine;

public class OneMission
{
    public int Id = 1;
    public string strType = string.Empty;
    public int Type;
    public bool HasSB;
    public int TypeSB;

    public string starmsg = string.Empty;
    public string starunite = string.Empty;
    public string starsigne3 = "<=";
    public string starsigne2 = "<=";
    public float star3;
    public float star2;

    public string introCam1 = string.Empty;
    public string introCam2 = string.Empty;
    public string introCam3 = string.Empty;

    public string line1 = string.Empty;
    public string line2 = string.Empty;

    /// <summary>
    /// The meaning of each option depends on the controller reading it.
    /// </summary>
    public float opt1;
    public float opt2;
    public float opt3;

    public bool isGyrophare;
}
