/*
 * An empty component placed on the player, with no fields or messages of its own.
 */
using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    public class GTAThirdPersonUserControl : MonoBehaviour
    {
    }
}
