/*
 * Holds the app's web address and keeps the most recently awoken instance in Instance.
 */
using UnityEngine;

public class AppInfo : MonoBehaviour
{
    public static AppInfo Instance;

    public string AppUrl;

    void Awake()
    {
        Instance = this;
    }
}
