/*
 * Empty marker component; adding it to a car is expected to withdraw the enter-car button.
 */
using UnityEngine;

namespace Quest.Racing
{
    public class CarRacing : MonoBehaviour
    {
    }
}
