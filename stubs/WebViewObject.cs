// Stand-in for the web view plug-in: it keeps and prints what the view shows, and fetches nothing.
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
    System.Action<string> callback;
    public int[] margins;
    public bool visible;
    public string url;

    public void Init(System.Action<string> callback, bool transparent)
    {
        this.callback = callback;
    }

    public void SetMargins(int left, int top, int right, int bottom)
    {
        margins = new[] { left, top, right, bottom };
    }

    public void SetVisibility(bool visibility)
    {
        visible = visibility;
    }

    public void LoadURL(string url)
    {
        this.url = url;
        Debug.Log($"WebView loads {url}");
    }

    public void PostMessage(string message)
    {
        callback(message);
    }
}
