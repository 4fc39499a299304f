/*
 * Plain data holder pairing a text string with a tag string, both empty by default.
 */
using UnityEngine;

public class OneLabel {

	public string Text = string.Empty;
	public string Tag = string.Empty;

}
