using UnityEngine;

namespace Quest.Racing
{
    /// <summary>
    /// Marks a car that is in a race.
    /// </summary>
    public class CarRacing : MonoBehaviour
    {
    }
}
