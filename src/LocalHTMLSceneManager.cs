/*
 * Opens a web view with its toolbar shown, loading either a page in the Android asset folder named
 * by fileName or the raw htmlText string.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LocalHTMLSceneManager : MonoBehaviour {

    public string fileName;
    public string htmlText;

    public void LoadFromFile () {
        UniWebView webView = CreateWebView();
        webView.url = UniWebViewHelper.streamingAssetURLForPath(fileName);
        webView.Load();
        webView.Show();
    }

    public void LoadFromText () {
        UniWebView webView = CreateWebView();
        webView.LoadHTMLString(htmlText);
        webView.Show();
    }

    UniWebView CreateWebView () {
        // Reuses a scene object named WebView if one exists, but each call still adds a fresh
        // UniWebView component to it.
        GameObject go = GameObject.Find("WebView");
        if (go == null) {
            go = new GameObject("WebView");
        }
        UniWebView webView = go.AddComponent<UniWebView>();
        webView.toolBarShow = true;
        return webView;
    }
}
