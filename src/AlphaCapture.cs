/*
 * When the on-screen button is pressed, this renders two cameras into off-screen 2048x1152
 * textures while time is paused and reads both back to the CPU. It then builds one image with the
 * main camera's colour and, where the alpha camera's red channel is nonzero, that red value as
 * opacity. The image is saved as a numbered PNG, then camera targets, temporary textures and the
 * time scale are restored.
 */
using System;
using System.IO;
using UnityEngine;

[Serializable]
public class AlphaCapture : MonoBehaviour
{
    public Camera mainCam;
    public Camera theAlphaCam;

    /// <summary>
    /// OnGUI can run several times per frame; each press captures with frame 0, so every press
    /// writes the same file name.
    /// </summary>
    public virtual void OnGUI()
    {
        bool buttonPressed = GUI.Button(new Rect(10, 10, 50, 50), "Click");
        if (buttonPressed)
            renderToScreenTempFunction(0);
    }

    public virtual void renderToScreenTempFunction(int theFrame)
    {
        // The previous time scale is saved here and restored as the last step.
        var theTimeScale = Time.timeScale;
        Time.timeScale = 0;
        var renderToScreenTempTextureHolderMain = new RenderTexture(2048, 1152, 24);
        var renderToScreenTempTextureHolderAlpha = new RenderTexture(2048, 1152, 24);
        mainCam.targetTexture = renderToScreenTempTextureHolderMain;
        mainCam.Render();
        // ReadPixels copies from RenderTexture.active, so the active target must be set before
        // reading.
        RenderTexture.active = renderToScreenTempTextureHolderMain;
        var tempTexture2D = new Texture2D(2048, 1152, TextureFormat.RGB24, false);
        tempTexture2D.ReadPixels(new Rect(0, 0, 2048, 1152), 0, 0);
        tempTexture2D.Apply();
        theAlphaCam.targetTexture = renderToScreenTempTextureHolderAlpha;
        theAlphaCam.Render();
        RenderTexture.active = renderToScreenTempTextureHolderAlpha;
        // ARGB32 keeps an alpha channel; the RGB24 main texture has none, so the saved image is
        // built here.
        var alphaTexture2D = new Texture2D(2048, 1152, TextureFormat.ARGB32, false);
        alphaTexture2D.ReadPixels(new Rect(0, 0, 2048, 1152), 0, 0);
        alphaTexture2D.Apply();
        for (int x = 0; x < alphaTexture2D.width; x++)
        {
            for (int y = 0; y < alphaTexture2D.height; y++)
            {
                var alphaColorCode = alphaTexture2D.GetPixel(x, y);
                var mainColorCode = tempTexture2D.GetPixel(x, y);
                // The alpha camera's red channel decides coverage; pixels where it is zero
                // keep the alpha camera's colour untouched.
                var redValue = alphaColorCode.r;
                // Example: red 0.5 gives the main camera's colour with alpha 0.5.
                if (redValue != 0)
                {
                    alphaColorCode /= redValue;
                    alphaColorCode.a = redValue;
                    mainColorCode.a = redValue;
                    alphaTexture2D.SetPixel(x, y, mainColorCode);
                }
            }
        }

        var mainPixels = tempTexture2D.GetPixels();
        var alphaPixels = alphaTexture2D.GetPixels();
        for (int i = 0; i < mainPixels.Length; i++)
        {
            ref var theColor = ref mainPixels[i];
            theColor = mainPixels[i] + alphaPixels[i];
        }

        tempTexture2D.SetPixels(mainPixels);
        tempTexture2D.Apply();
        // Only the alpha texture, which now holds the combined pixels, is encoded.
        var bytes = alphaTexture2D.EncodeToPNG();
        Directory.CreateDirectory("C:/Users/jdoe/Pictures/");
        File.WriteAllBytes("C:/Users/jdoe/Pictures/" + theFrame + ".png", bytes);
        UnityEngine.Object.Destroy(tempTexture2D);
        UnityEngine.Object.Destroy(alphaTexture2D);
        // Targets are cleared before the textures are destroyed so the cameras render to the
        // screen again.
        mainCam.targetTexture = theAlphaCam.targetTexture = RenderTexture.active = null;
        UnityEngine.Object.Destroy(renderToScreenTempTextureHolderMain);
        UnityEngine.Object.Destroy(renderToScreenTempTextureHolderAlpha);
        Time.timeScale = theTimeScale;
    }

    public virtual void Main()
    {
    }
}
