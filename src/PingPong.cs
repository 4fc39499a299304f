/*
 * Plays a UI Image through its size and opacity curves in cycles, and deactivates the GameObject
 * when numWraps reaches maxWraps.
 */
using UnityEngine;
using UnityEngine.UI;

public class PingPong : MonoBehaviour
{

	public float speed=0.2f;
	public int maxWraps=4;

	[Header("Public Members")]
	public float currentTime=0;
	public int numWraps=0;

	public AnimationCurve opacityForTimeCurve;
	public AnimationCurve sizeForTimeCurve;


	[Header("Debug (Readonly)")]
	public Vector2 initialSize=Vector2.one;


	public RectTransform myRectTransform;
	public Image myImage;

	public void Start()
	{

		myRectTransform=GetComponent<RectTransform>();

		myImage=GetComponent<Image>();

		initialSize=new Vector2(myRectTransform.sizeDelta.x,myRectTransform.sizeDelta.y);

	}

	public void Update()
	{
	
		currentTime+=Time.deltaTime*speed;

		// currentTime runs from 0 to 1, so with speed 0.2 a cycle lasts 5 seconds; on the wrap
		// frame the time resets and the curves are not evaluated.
		if(currentTime>1)
		{
			currentTime=0;

			numWraps+=1;

			if(numWraps==maxWraps)
			{
				gameObject.SetActive(false);
			}

		}
		else
		{
			float opacity=opacityForTimeCurve.Evaluate(currentTime);

			float size=sizeForTimeCurve.Evaluate(currentTime);

			// The size is scaled from the value captured at Start, so a curve value of 1 means the
			// original size.
			myRectTransform.sizeDelta=new Vector2(initialSize.x*size,initialSize.y*size);

			// Only alpha changes; the image's RGB is kept.
			myImage.color=new Color(myImage.color.r,myImage.color.g,myImage.color.b,opacity);

		}

	}

}
