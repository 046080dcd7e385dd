using UnityEngine;

public class AppInfo : MonoBehaviour
{
    public static AppInfo Instance;

    // The app's own page.
    public string AppUrl;

    void Awake()
    {
        Instance = this;
    }
}
