/*
 * Reports each physics step whether any collider on the chosen layers overlaps a sphere of the
 * given radius, centred five units ahead of the object, and draws that sphere as a green gizmo.
 */
using UnityEngine;

public class AICarTrigger : MonoBehaviour
{
    private bool _detect;
    public LayerMask mask;

    [SerializeField][Range(0,100)]
    public float stoppingChance;
    [SerializeField]
    public float radius = 3;

    public bool Detect
    {
        get
        {
            return _detect;
            
        }

        set
        {
            // A value set here lasts only until the next FixedUpdate overwrites it.
            _detect = value;
        }
    }

    private void FixedUpdate()
    {
        _detect = Check();
    }
    void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(transform.position + transform.forward * 5, radius);

    }

    bool Check()
    {
        Collider[] cols = Physics.OverlapSphere(transform.position + transform.forward * 5, radius, mask.value);

        if (cols.Length > 0)
        {
            return true;
        }

        return false;
    }
}
