/*
 * Returns the transform of the nearest PickableObject no farther than distance from position, with
 * the limit inclusive, or null if none is that close.
 */
using System.Linq;
using UnityEngine;

public class PickableObject : MonoBehaviour
{
    public static Transform CompareDistanceToPickableObjects(Vector3 position, float distance)
    {
        return FindObjectsOfType<PickableObject>().Select(pickable => pickable.transform)
            .OrderBy(t => Vector3.Distance(t.position, position)).FirstOrDefault(t => Vector3.Distance(t.position, position) <= distance);
    }
}
