// Stand-in for UniWebView (a native web view component). Compiled with the game's code
// (Assembly-CSharp), since its enums (UniWebViewTransitionEdge, UniWebViewContentInsetAdjustmentBehavior)
// are there, in src/UniWebViewType.cs. A web view is a host this machine lacks: Load reports the page
// as started and then finished (status 200); Show/Hide keep the visible flag and run their completion;
// EvaluateJavaScript has no page to run in and only logs; a page's messages are handed in with PageSends.
using System;
using UnityEngine;

public class UniWebView : MonoBehaviour
{
    public delegate void PageStartedDelegate(UniWebView webView, string url);
    public delegate void PageFinishedDelegate(UniWebView webView, int statusCode, string url);
    public delegate void PageErrorReceivedDelegate(UniWebView webView, int errorCode, string errorMessage);
    public delegate void MessageReceivedDelegate(UniWebView webView, UniWebViewMessage message);
    public delegate bool ShouldCloseDelegate(UniWebView webView);
    public delegate void KeyCodeReceivedDelegate(UniWebView webView, int keyCode);
    public delegate void OrientationChangedDelegate(UniWebView webView, ScreenOrientation orientation);

    public event PageStartedDelegate OnPageStarted;
    public event PageFinishedDelegate OnPageFinished;
    public event PageErrorReceivedDelegate OnPageErrorReceived;
    public event MessageReceivedDelegate OnMessageReceived;
    public event ShouldCloseDelegate OnShouldClose;
    public event KeyCodeReceivedDelegate OnKeyCodeReceived;
    public event OrientationChangedDelegate OnOrientationChanged;

    string _url;
    bool _visible;

    public string Url
    {
        get { return _url; }
    }

    public bool Visible
    {
        get { return _visible; }
    }

    public void SetContentInsetAdjustmentBehavior(UniWebViewContentInsetAdjustmentBehavior behavior)
    {
    }

    public void Load(string url, bool skipEncoding = false, string readAccessURL = null)
    {
        _url = url;
        Debug.Log("UniWebView: load " + url);
        if (OnPageStarted != null)
            OnPageStarted(this, url);
        if (OnPageFinished != null)
            OnPageFinished(this, 200, url);
    }

    public void Reload()
    {
        if (_url != null)
            Load(_url);
    }

    public bool Show(bool fade = false, UniWebViewTransitionEdge edge = UniWebViewTransitionEdge.None,
        float duration = 0.4f, Action completionHandler = null)
    {
        _visible = true;
        if (completionHandler != null)
            completionHandler();
        return true;
    }

    public bool Hide(bool fade = false, UniWebViewTransitionEdge edge = UniWebViewTransitionEdge.None,
        float duration = 0.4f, Action completionHandler = null)
    {
        _visible = false;
        if (completionHandler != null)
            completionHandler();
        return true;
    }

    public void UpdateFrame()
    {
    }

    public void EvaluateJavaScript(string jsString)
    {
        Debug.Log("UniWebView: evaluate " + jsString);
    }

    /// <summary>The page's part (a test stands in for it): the page sends a "uniwebview://path?query" message.</summary>
    public void PageSends(string rawMessage)
    {
        if (OnMessageReceived != null)
            OnMessageReceived(this, new UniWebViewMessage(rawMessage));
    }
}

/// <summary>A message a page sends with a "uniwebview://path?key=value" URL.</summary>
public struct UniWebViewMessage
{
    public string RawMessage { get; private set; }
    public string Scheme { get; private set; }
    public string Path { get; private set; }

    public UniWebViewMessage(string rawMessage) : this()
    {
        RawMessage = rawMessage;
        string rest = rawMessage ?? string.Empty;
        int colon = rest.IndexOf("://", StringComparison.Ordinal);
        Scheme = colon >= 0 ? rest.Substring(0, colon) : string.Empty;
        if (colon >= 0)
            rest = rest.Substring(colon + 3);
        int query = rest.IndexOf('?');
        Path = Uri.UnescapeDataString(query >= 0 ? rest.Substring(0, query) : rest);
    }
}
