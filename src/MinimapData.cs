/*
 * Plain holder of a minimap's draw flags, two textures and a rectangle.
 */
using UnityEngine;

public class MinimapData {

    [Header("Debug (Read only)")]
    public bool doDraw;
    public bool drawLabel;
    public Texture2D bgTexture;
    public Texture2D labelTexture;
    /// <summary>
    /// Starts as the whole unit square: origin 0,0, width and height 1.
    /// </summary>
    public Rect textureRect = new Rect(0f,0f,1f,1f);

    ~MinimapData() {
    }

    private void Update() {
    }
}
