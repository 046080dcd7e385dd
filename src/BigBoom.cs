/*
 * On destruction, spawns the particle prefab in place and destroys it ten seconds later.
 */
using UnityEngine;

public class BigBoom : MonoBehaviour
{
    public GameObject particles;

    private void OnDestroy()
    {
        Destroy(Instantiate(particles, transform.position, transform.rotation), 10);
    }
}
