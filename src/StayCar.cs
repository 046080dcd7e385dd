/*
 * Runs the same inclusive nearest-within-distance search over StayCar objects, giving null when
 * none is close enough.
 */
using System.Linq;
using UnityEngine;

public class StayCar : MonoBehaviour
{
    public static Transform CompareDistanceToCar(Vector3 position, float distance)
    {
        return FindObjectsOfType<StayCar>().Select(car => car.transform)
            .OrderBy(t => Vector3.Distance(t.position, position)).FirstOrDefault(t => Vector3.Distance(t.position, position) <= distance);
    }
}
