/*
 * Each frame scrolls the material's main texture offset vertically at yCoeff per second.
 */
using UnityEngine;

public class TextureScrollerRoads : MonoBehaviour {
	public Material targMaterial;

	private float xVal;
	private float yVal;
	public float xCoeff = 10;
	public float yCoeff = 10;
	public bool clampY = true;
	public bool clampX = true;

	// Update is called once per frame
	void Update () {

		yVal += Time.deltaTime * yCoeff;

		// A negative yCoeff resets the offset to 0.25 once it drops below zero.
		if (yVal < 0) {
			yVal = 0.25f;
		}

		targMaterial.mainTextureOffset = new Vector2(xVal, yVal);
	}
}
