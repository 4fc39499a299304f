using UnityEngine;

public class TextureBlitter : MonoBehaviour {

    public Texture2D testTexture;

    public void Start() {
        testBlit(testTexture);
    }

    // Creates a new texture that's a copy of the input
    public static Texture2D CreateDrawableTexture(Texture2D inTexture) {
        if (inTexture == null) {
            Debug.LogError("TextureBlitter.CreateDrawableTeture(" + inTexture + ") - null texture in arg0");
            return null;
        }

        // Create an empty texture of the right size:
        Texture2D outTexture = new Texture2D(inTexture.width, inTexture.height, TextureFormat.RGBA32, false);

        // Grab the pixels from the given texture (inTexture) and write them into the new texture:
        Color[] pix = inTexture.GetPixels(0, 0, inTexture.width, inTexture.height);
        outTexture.SetPixels(0, 0, inTexture.width, inTexture.height, pix);

        // Copy the data into video memory ready for display:
        outTexture.Apply();

        // Return the newly created, drawable texture:
        return outTexture;
    }

    public void testBlit(Texture2D sourceTexture) {
        // The copy is RGBA32 without mipmaps; GetPixels fails unless the source texture is
        // readable.
        Texture editableTexture = CreateDrawableTexture(sourceTexture);
        Material _material = GetComponent<Renderer>().sharedMaterial;
        // sharedMaterial changes every renderer using this material, and the asset itself in the
        // editor.
        _material.mainTexture = editableTexture;
    }    
}
