/*
 * Shows a web view with screen-relative margins, loads a page keyed by the bundle identifier and
 * the app URL, and returns to the Menu scene on back.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SOLDEDEXWebView : MonoBehaviour
{
    public WebViewObject wvo;
    static System.Action<string> mq;

    // Use this for initialization
    void Start ()
    {
        int marginW = (int)(Screen.width * 0.01f);
        // Scales 70 pixels per 720 of screen height, so a 1440-high screen gives 140.
        int marginH = (Screen.height * 70) / 720;

        // Messages the page sends are only logged.
        wvo.Init((string msg) =>
        {
            Debug.Log(string.Format("CallFromJS[{0}]", msg));
        }, false);
        // The bottom margin also reserves the banner height, divided by ScreenSizeDelta.
        wvo.SetMargins(marginW, marginH, marginW, marginW + (int)(UIManager.Instance.bannerHeight / UIManager.Instance.ScreenSizeDelta));
        wvo.SetVisibility(true);

        reload();
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void reload()
    {
        // Escaping keeps the app URL's own characters from breaking the query string.
        wvo.LoadURL("http://lottery-host.example/lottery?app_key=" + Application.bundleIdentifier + "&self_url=" + System.Uri.EscapeDataString(GetAppUrl()));
    }

    private string GetAppUrl()
    {
        return AppInfo.Instance.AppUrl;
    }

    public void BackButton_OnClick()
    {
        SceneManager.LoadScene("Menu");
    }
}
