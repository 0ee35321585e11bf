// Stand-in for UniWebView (a native web view over the app, not rebuilt): loads a page (http(s) through
// the engine's requests, file:///android_asset/PATH from StreamingAssets, or HTML text), and when shown
// prints "webview shown" and the page as text. The console's "web" and "web-open URL" read the page
// and follow a link; a uniwebview://path?k=v link raises OnReceivedMessage.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using UnityEngine;

public enum UniWebViewTransitionEdge { None = 0, Top, Left, Bottom, Right }

public struct UniWebViewEdgeInsets
{
    public int top, left, bottom, right;
    public UniWebViewEdgeInsets(int aTop, int aLeft, int aBottom, int aRight) { top = aTop; left = aLeft; bottom = aBottom; right = aRight; }
}

public class UniWebViewMessage
{
    public string rawMessage { get; }
    public string scheme { get; }
    public string path { get; }
    public Dictionary<string, string> args { get; } = new Dictionary<string, string>();

    public UniWebViewMessage(string rawMessage)
    {
        this.rawMessage = rawMessage;
        int s = rawMessage.IndexOf("://", StringComparison.Ordinal);
        scheme = s < 0 ? "" : rawMessage.Substring(0, s);
        string rest = s < 0 ? rawMessage : rawMessage.Substring(s + 3);
        int q = rest.IndexOf('?');
        path = WebUtility.UrlDecode(q < 0 ? rest : rest.Substring(0, q));
        if (q >= 0)
            foreach (string pair in rest.Substring(q + 1).Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                int e = pair.IndexOf('=');
                args[WebUtility.UrlDecode(e < 0 ? pair : pair.Substring(0, e))] = e < 0 ? "" : WebUtility.UrlDecode(pair.Substring(e + 1));
            }
    }
}

public class UniWebView : MonoBehaviour
{
    public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);
    public event ReceivedMessageDelegate OnReceivedMessage;

    public string url;
    /// <summary>
    /// toolBarShow and insets change nothing in this stub, whereas UniWebView uses them to lay out
    /// its view.
    /// </summary>
    public bool toolBarShow;
    public UniWebViewEdgeInsets insets;

    string html;            // the page, null while loading
    bool requested, shown, printed;
    readonly Func<string> page;
    readonly Action<string> open;

    public UniWebView() { page = PageText; open = Open; }

    void Start()
    {
        if (!requested && !string.IsNullOrEmpty(url)) { Load(); Show(); }
    }

    /// <summary>
    /// Empty in this stub, so no spinner is ever shown.
    /// </summary>
    public void SetShowSpinnerWhenLoading(bool show) { }

    public void Load() => Load(url);
    public void Load(string aUrl)
    {
        url = aUrl;
        requested = true;
        printed = false;
        html = null;
        const string asset = "file:///android_asset/";
        if (aUrl != null && aUrl.StartsWith(asset, StringComparison.Ordinal))
        {
            string file = Path.Combine(Application.streamingAssetsPath, Uri.UnescapeDataString(aUrl.Substring(asset.Length)));
            Loaded(File.Exists(file) ? File.ReadAllText(file) : "Web page not available: " + aUrl);
        }
        else if (aUrl != null && aUrl.StartsWith("file://", StringComparison.Ordinal))
        {
            string file = new Uri(aUrl).LocalPath;
            Loaded(File.Exists(file) ? File.ReadAllText(file) : "Web page not available: " + aUrl);
        }
        else StartCoroutine(Fetch(aUrl));
    }

    IEnumerator Fetch(string aUrl)
    {
        var www = new WWW(aUrl);
        yield return www;
        if (url == aUrl) Loaded(string.IsNullOrEmpty(www.error) ? www.text : "Web page not available: " + www.error);
    }

    public void LoadHTMLString(string htmlString, string baseUrl = null)
    {
        requested = true;
        printed = false;
        if (baseUrl != null) url = baseUrl;
        Loaded(htmlString ?? "");
    }

    void Loaded(string text)
    {
        html = text;
        PrintPage();
    }

    public void Show(bool fade = false, UniWebViewTransitionEdge direction = UniWebViewTransitionEdge.None, float duration = 0.4f, Action finishAction = null)
    {
        // Nothing is drawn or animated: fade, direction and duration are ignored, and finishAction
        // runs at once, whereas UniWebView calls it after the transition.
        shown = true;
        ConsoleDevice.WebPage = page;
        ConsoleDevice.WebOpen = open;
        ConsoleDevice.Print("webview shown");
        PrintPage();
        finishAction?.Invoke();
    }

    void OnDestroy() => Forget();

    void Forget()
    {
        if (ConsoleDevice.WebPage == page) ConsoleDevice.WebPage = null;
        if (ConsoleDevice.WebOpen == open) ConsoleDevice.WebOpen = null;
    }

    void PrintPage()
    {
        if (!shown || printed || html == null) return;
        printed = true;
        ConsoleDevice.Print(PageText());
    }

    // The page as text: tags stripped, entities decoded, one line per block.
    string PageText()
    {
        if (html == null) return "(loading)";
        string s = Regex.Replace(html, "<(script|style|head)[\\s\\S]*?</\\1\\s*>", "", RegexOptions.IgnoreCase);
        s = Regex.Replace(s, "<br\\s*/?>|</(p|div|h[1-6]|li|tr|title)\\s*>", "\n", RegexOptions.IgnoreCase);
        s = WebUtility.HtmlDecode(Regex.Replace(s, "<[^>]*>", ""));
        var lines = new List<string>();
        foreach (string line in s.Split('\n'))
        {
            string t = Regex.Replace(line, "\\s+", " ").Trim();
            if (t.Length > 0) lines.Add(t);
        }
        return string.Join("\n", lines);
    }

    void Open(string link)
    {
        if (link.StartsWith("uniwebview://", StringComparison.Ordinal))
        {
            OnReceivedMessage?.Invoke(this, new UniWebViewMessage(link));
            return;
        }
        if (!string.IsNullOrEmpty(url) && Uri.TryCreate(url, UriKind.Absolute, out Uri baseUri) && Uri.TryCreate(baseUri, link, out Uri full)) link = full.ToString();
        Load(link);
    }
}
