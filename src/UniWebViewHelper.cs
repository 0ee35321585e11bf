using UnityEngine;

/// <summary>
/// This class is a helper class for UniWebView.
/// </summary>
public class UniWebViewHelper  {

    /// <summary>
    /// The height of the screen. It is not the same as the height specified in player settings 
    /// because the player won't be launched in fullscreen mode in editor. The height/width with
    /// UI bars will be returned in editor.
    /// </summary>
    public static int screenHeight
    {
        // Reads Screen.height on every call, so the value follows resizes.
        get
        {
            return Screen.height;
        }
    }

    /// <summary>
    /// The width of the screen. It is not the same as the width specified in player settings 
    /// because the player won't be launched in fullscreen mode in editor. The height/width with
    /// UI bars will be returned in editor.
    /// </summary>
    public static int screenWidth
    {
        get
        { 
            return Screen.width;
        }
    }

    /// <summary>
    /// The scale factor of the screen. In new UniWebView, it is recommanded to believes that
    /// the provided screen width/height for Unity is always logial width/height of Android/iOS
    /// resolution. So the screen scale is always 1.0. 
    /// </summary>
    public static int screenScale
    {
        // Fixed at 1, so scaling a size by this value leaves it unchanged.
        get
        {
            return 1;
        }
    }

    /// <summary>
    /// Returns an url starts with file:// and pointing to the resource in StreamingAsset folder. 
    /// It will be file:///android_asset/STREAMINGASSET_PATH.
    /// </summary>
    /// <param name="path">The path related to StreamingAsset folder.</param>
    ///
    /// <returns>The absolute local url of a file in StreamingAsset folder.</returns>
    public static string streamingAssetURLForPath(string path)
    {
        return "file:///android_asset/" + path;
    }
}
