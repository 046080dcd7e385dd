// Stand-in for the car-physics asset's car controller: only the nearest-car look-up that the scripts call.
using System.Linq;
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public static Transform CompareDistanceToCar(Vector3 position, float distance)
    {
        return FindObjectsOfType<RCC_CarControllerV3>().Select(car => car.transform)
            .OrderBy(t => Vector3.Distance(t.position, position)).FirstOrDefault(t => Vector3.Distance(t.position, position) <= distance);
    }
}
