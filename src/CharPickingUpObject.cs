/*
 * Holds the object the character has picked up; the tests set it directly.
 */
using UnityEngine;

public class CharPickingUpObject : MonoBehaviour
{
    public GameObject PickedObject;
}
