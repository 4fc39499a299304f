/*
 * Pulses the alpha of a list of UI graphics and wiggles the object sideways along two animation
 * curves. After maxCycles it slides the object left until x passes flyoutTrigger, then hides it. A
 * static counter shared by all instances decides which enables stay visible. Start records the
 * position that the wiggle is offset from.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ButtonFlasher : MonoBehaviour {

    /// <summary>
    /// Shared by every instance, and it counts every OnEnable call, including those that
    /// immediately deactivate the object.
    /// </summary>
    public static int timesShown = 0;

    [Header("Public Members")]
    public float speed = 2f;
    public float wiggleDistance = 2f;
    public float flyoutSpeed = 24f;
    public float flyoutTrigger = -100f;
    public int maxCycles = 8;

    public float currentTime;
    public AnimationCurve transparencyForTimeCurve;
    public AnimationCurve wiggleForTimeCurve;

    public List<MaskableGraphic> allGraphics = new List<MaskableGraphic>();
    public List<Color> originalColors = new List<Color>();

    [Header("Debug (READONLY)")]
    public int numCycles;

    public Vector3 originalPosition;

    bool flyingOut = false;

    public void Start () {
        for (int i = 0; i < allGraphics.Count; i++) {
            originalColors.Add(allGraphics[i].color);
            originalPosition = transform.localPosition;
        }
    }

    public void OnEnable () {
        // At counts 0 and 1 the object hides, so it stays visible only on the third and fourth
        // enable (counts 2 and 3).
        if (timesShown < 2) {
            gameObject.SetActive(false);
        }

        if (timesShown >= 4) {
            gameObject.SetActive(false);
        }

        timesShown++;
    }

    public void Update () {
        currentTime += Time.deltaTime * speed;

        if (flyingOut) {
            transform.localPosition += Vector3.right * -1 * Time.deltaTime * flyoutSpeed;
            if (transform.localPosition.x < flyoutTrigger) {
                gameObject.SetActive(false);
                foreach (MaskableGraphic graphic in allGraphics) {
                    graphic.enabled = false;
                }
                gameObject.SetActive(false);
            }
        }
        else if (currentTime > 1f) {
            // One unit of currentTime is 1/speed seconds (0.5 s at speed 2), and each unit counts
            // as one cycle.
            currentTime = 0f;
            numCycles++;
            if (numCycles >= maxCycles) {
                flyingOut = true;
            }
        }
        else {
            float newAlpha = transparencyForTimeCurve.Evaluate(currentTime);
            foreach (MaskableGraphic graphic in allGraphics) {
                // Alpha is 0.7 plus 0.24 times the curve value, so a curve running from 0 to 1
                // gives alpha from 0.7 to 0.94.
                graphic.color = new Color(graphic.color.r, graphic.color.g, graphic.color.b, 0.7f + (newAlpha * 0.24f));
            }
            float newWiggle = wiggleForTimeCurve.Evaluate(currentTime);
            transform.localPosition = originalPosition + (Vector3.right * newWiggle * wiggleDistance);
        }
    }
}
