using UnityEngine;

public class TargetImage : MonoBehaviour
{
    // True while the player aims.
    public static bool IsAimModeOn;
}
