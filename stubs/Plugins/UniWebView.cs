// Stand-in for the UniWebView (v2) plug-in, which can't be had here: Load reports load complete, and a tap on
// the web view is its close request, which reaches OnWebViewShouldClose. No page is shown.
using System.Linq;
using UnityEngine;

public struct UniWebViewMessage
{
    public string rawMessage;
}

public class UniWebView : MonoBehaviour
{
    public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
    public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);
    public delegate bool WebViewShouldCloseDelegate(UniWebView webView);

    public event LoadCompleteDelegate OnLoadComplete;
    // No page is shown, so no message ever comes from one.
    public event ReceivedMessageDelegate OnReceivedMessage { add { } remove { } }
    public event WebViewShouldCloseDelegate OnWebViewShouldClose;

    public string url;
    public bool autoShowWhenLoadComplete;
    public bool bouncesEnable;

    public void SetShowSpinnerWhenLoading(bool show) { }
    public void ShowToolBar(bool animate) { }

    public void Load()
    {
        if (OnLoadComplete != null) OnLoadComplete(this, true, null);
    }

    void OnMouseUpAsButton()
    {
        bool close = OnWebViewShouldClose == null || OnWebViewShouldClose.GetInvocationList().Cast<WebViewShouldCloseDelegate>().All(d => d(this));
        if (close) Destroy(gameObject);
    }
}
