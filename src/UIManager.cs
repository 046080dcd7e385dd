using UnityEngine;

public class UIManager : MonoBehaviour
{
    public static UIManager Instance;

    // The ad banner's height in units of the 720-high layout.
    public float bannerHeight;

    // Layout units per pixel.
    public float ScreenSizeDelta => 720f / Screen.height;

    void Awake()
    {
        Instance = this;
    }
}
