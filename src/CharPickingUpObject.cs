using UnityEngine;

public class CharPickingUpObject : MonoBehaviour
{
    // The object being carried, null when none.
    public GameObject PickedObject;
}
