/*
 * Runs the example program's entry point with a main colour of 0.2, 0.4, 0.6, 1 and a given
 * alpha-camera colour, then opens the saved PNG and checks its size and centre pixel. It also
 * checks that no file is written without a click, and that Time.timeScale and RenderTexture.active
 * come back unchanged.
 */
using System.IO;
using BigGustave;
using UnityEngine;
using Xunit;

public class AlphaCaptureTests
{
    const string PngPath = "C:/Users/jdoe/Pictures/0.png";

    static Pixel Capture(params string[] alphaColor)
    {
        string[] colors = ["0.2", "0.4", "0.6", "1", .. alphaColor];
        typeof(AlphaCapture).Assembly.EntryPoint.Invoke(null, [colors]);
        var png = Png.Open(PngPath);
        Assert.Equal((2048, 1152), (png.Width, png.Height));
        return png.GetPixel(1024, 576);
    }

    [Fact]
    public void ClickWritesTheMainColoursWhereTheAlphaCameraCovers()
    {
        // 0.2, 0.4 and 0.6 times 255 give 51, 102 and 153, and alpha 0.5 gives 127.5, which rounds
        // to 128.
        Assert.Equal(new Pixel(51, 102, 153, 128, false), Capture("0.5", "0", "0", "1"));
        File.Delete(PngPath);
        GUI.clicked = null;
        new AlphaCapture().OnGUI();
        Assert.False(File.Exists(PngPath));
    }

    [Fact]
    public void UncoveredPixelsKeepTheirColourAndNothingStaysSet()
    {
        Time.timeScale = 0.5f;
        Assert.Equal(new Pixel(0, 128, 255, 255, false), Capture("0", "0.5", "1", "1"));
        Assert.Equal(0.5f, Time.timeScale);
        Assert.Null(RenderTexture.active);
    }
}
