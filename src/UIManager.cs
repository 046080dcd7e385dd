/*
 * Keeps a banner height and gives 720 divided by the screen height as a scale: a screen 1440
 * pixels tall gives 0.5.
 */
using UnityEngine;

public class UIManager : MonoBehaviour
{
    public static UIManager Instance;

    public float bannerHeight;

    public float ScreenSizeDelta => 720f / Screen.height;

    void Awake()
    {
        Instance = this;
    }
}
