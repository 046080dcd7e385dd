/*
 * A single static aim-mode flag shared by all code; the tests toggle it.
 */
using UnityEngine;

public class TargetImage : MonoBehaviour
{
    public static bool IsAimModeOn;
}
