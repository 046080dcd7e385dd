/*
 * Holds the pick-up permission flag. The controller property calls GetComponent on each read, so
 * it gives null without a CharPickingUpObject.
 */
using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    public class GTAThirdPersonCharacter : MonoBehaviour
    {
        public bool CanPickUpObjects;

        public CharPickingUpObject PickUpObjectController => GetComponent<CharPickingUpObject>();
    }
}
