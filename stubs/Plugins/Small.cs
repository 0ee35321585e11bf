// Stand-in for the app's small plug-ins: UniShare (the device's share sheet), BlurBehind (a camera image
// effect) and SimpleJSON (a JSON library the scripts import but do not call).
using UnityEngine;

public class UniShare : MonoBehaviour
{
    // The share sheet: prints "share TITLE IMAGEURL".
    public void TakeScreenshotAndShare(string sku, string imageUrl, string title) => ConsoleDevice.Print("share " + title + " " + imageUrl);
}

public class BlurBehind : MonoBehaviour { }

namespace SimpleJSON
{
    internal static class Namespace { }
}
