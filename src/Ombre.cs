/*
 * Lays a blob shadow plane under this object each frame and switches a splash particle effect on
 * over water. Start finds the scene's OmbrePlane and WatterPlane and precomputes straight lines
 * that map height to scale and to alpha. Update casts a ray down, then either places the shadow on
 * the ground with a height-based fade, or moves the splash and shadow just ahead of the object at
 * a fixed faint alpha.
 */
using UnityEngine;

public class Ombre : MonoBehaviour
{
    private Transform thisTransform;

    private float aAlpha;
    private float bAlpha;

    private float aScale;
    private float bScale;
    private float distance = 10f;

    private Material material;

    private Transform ombrePlane;
    private Transform watterEffect;

    private int shadowLayerMask;

    private bool isWatter;

    private Vector3 newPosition;

    // Use this for initialization
    private void Start()
    {
        // Raycasts only hit layers 4 and 9, and a layer 4 hit is handled as the water case in
        // Update.
        shadowLayerMask = ((1 << 4) | (1 << 9));

        newPosition = Vector3.zero;

        if (GameObject.Find("OmbrePlane") != null)
            ombrePlane = GameObject.Find("OmbrePlane").transform;

        if (GameObject.Find("WatterPlane") != null)
            watterEffect = GameObject.Find("WatterPlane").transform;

        thisTransform = transform;
        var aLow = 0.8f;
        var aHigh = 20f;
        var bLow = 0.4f;
        var bHigh = 0.1f;

        // This is the line through (0.8, 0.4) and (20, 0.1), with slope -0.015625 and intercept
        // 0.4125.
        aScale = (bHigh - bLow) / (aHigh - aLow);
        bScale = bLow - aScale * aLow;

        var a2Low = 0.8f;
        var a2High = 10f;
        var b2Low = 0.68f;
        var b2High = 0.1f;

        aAlpha = (b2High - b2Low) / (a2High - a2Low); // alpha gradient overall slope
        // This is the line through (0.8, 0.68) and (10, 0.1), with slope about -0.063 and
        // intercept about 0.730, so a distance of 5 gives an alpha of about 0.415.
        bAlpha = b2Low - aAlpha * a2Low;


        if (ombrePlane != null)
            material = ombrePlane.renderer.material;
    }

    private bool isHorizontale(Vector3 normal)
    {
        if (normal.y > 0.5f && Mathf.Abs(normal.x) < 0.5f && Mathf.Abs(normal.z) < 0.5f) return true;
        return false;
    }


    private void Update()
    {
        if (ombrePlane == null)
            return;
        RaycastHit hit;

        // The ray starts one unit above the object and reaches at most 20 units, so distance is
        // measured from that raised point.
        if (Physics.Raycast(thisTransform.position + Vector3.up, -Vector3.up, out hit, 20f, shadowLayerMask))
        {
            distance = hit.distance;
            if (hit.transform.gameObject.layer == 4)
            {
                isWatter = true;

                // A distance over 1 means the object itself is above the water surface, and only
                // then is the shadow shown.
                if (distance > 1f)
                    ombrePlane.renderer.enabled = true;
                else
                    ombrePlane.renderer.enabled = false;

                watterEffect.particleEmitter.emit = true;
            }
            else
            {
                isWatter = false;
                ombrePlane.renderer.enabled = true;
                watterEffect.particleEmitter.emit = false;
            }
        }
        else
        {
            // With no hit the object is treated as 20 units up, and both the shadow and the splash
            // are hidden.
            distance = 20f;
            ombrePlane.renderer.enabled = false;
            watterEffect.particleEmitter.emit = false;
        }


        if (!isWatter)
        {
            newPosition = thisTransform.position + Vector3.up;
            // Puts the shadow 0.12 units above the hit point.
            newPosition.y -= distance - 0.12f;
            ombrePlane.position = newPosition;

            ombrePlane.transform.up = Utils.SmoothVector(ombrePlane.transform.up, hit.normal, 6f);
            ombrePlane.Rotate(0f, thisTransform.localEulerAngles.y, 0f, Space.Self);

            var scale = distance * aScale + bScale;
            var alpha = distance * aAlpha + bAlpha;

            if (scale < 0.1f)
                scale = 0.1f;
            // Alpha bottoms out at 0.1, which is reached at a distance of 10 and beyond.
            if (alpha < 0.1f) alpha = 0.1f;

            var thisColor = material.color;
            thisColor.a = alpha;
            material.color = thisColor;
        }
        else
        {
            newPosition = thisTransform.position + Vector3.up + thisTransform.forward;
            newPosition.y -= distance - 0.1f;
            watterEffect.position = newPosition;
            ombrePlane.position = newPosition;

            ombrePlane.transform.up = hit.normal;
            ombrePlane.Rotate(0f, thisTransform.localEulerAngles.y, 0f, Space.Self);

            var thisColor = material.color;
            thisColor.a = 0.14f;
            material.color = thisColor;


            var emission = 0f;
            if (!Config.VERY_LOW_FPS)
                emission = Mathf.Lerp(15f, 20f, 1f);
            watterEffect.particleEmitter.maxEmission = emission;
            watterEffect.particleEmitter.minEmission = emission;
        }

        // stepFinFailed overrides any emission set above this frame.
        if (Config.Step == Config.stepFinFailed)
            watterEffect.particleEmitter.emit = false;
    }
}
