// Does Unity's part: colours the main, then the alpha camera (r g b a each) and clicks "Click".
using System;
using System.IO;
using UnityEngine;

var colors = Array.ConvertAll(args, float.Parse);
var capture = new AlphaCapture
{
    mainCam = new Camera { backgroundColor = new Color(colors[0], colors[1], colors[2], colors[3]) },
    theAlphaCam = new Camera { backgroundColor = new Color(colors[4], colors[5], colors[6], colors[7]) }
};
GUI.clicked = "Click";
capture.OnGUI();
Console.WriteLine(Path.GetFullPath("C:/Users/jdoe/Pictures/0.png"));
