using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    /// <summary>
    /// On the player's root; the camera follows the character whose control is enabled.
    /// </summary>
    public class GTAThirdPersonUserControl : MonoBehaviour
    {
    }
}
