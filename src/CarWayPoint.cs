/*
 * Nodes of a one-way waypoint graph for cars: each point holds its outgoing links in list_otm, and
 * GetNext picks one of them at random. In the editor, a context-menu command clones a point and
 * links it. Gizmos draw each point as a cube, with green lines and blue markers toward its
 * successors.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class CarWayPoint : MonoBehaviour
{
    public enum Mark
    {
        none, upper, down, left, right
    }

    public Mark mark = Mark.none;

    //one way map
    public List<CarWayPoint> list_otm = new List<CarWayPoint>();
    public List<CarWayPoint> _previousWaypoints = new List<CarWayPoint>();

    [ContextMenu("Clone")]
    void CloneWaypoint()
    {
        // The clone starts with copies of this point's lists; clearing its outgoing links and
        // adding it to this point's links extends the path by one step.
        CarWayPoint waypoint = Instantiate(this, transform.position, transform.rotation);
        waypoint.list_otm.Clear();
        list_otm.Add(waypoint);

        waypoint.transform.SetParent(transform.parent);
        waypoint.gameObject.name = "Waypoint";
    }

    void OnDrawGizmos()
    {
        if (Application.isPlaying)
            return;

        Gizmos.color = new Color(1, 1, 1, .5f);
        Gizmos.DrawCube(transform.position, Vector3.one * 5);

        if (list_otm.Count > 0)
        {
            for (int i = 0; i < list_otm.Count; i++)
            {
                // A missing link is passed over; the remaining links are still drawn.
                if (list_otm[i] == null)
                    continue;

                Gizmos.color = Color.green;
                Vector3 start = transform.position + Vector3.up;
                Vector3 end = list_otm[i].transform.position + Vector3.up;
                Gizmos.DrawLine(start, end);
                #region arrows

                Gizmos.color = Color.blue;
                Vector3 dir = end - start;
                float distance = dir.magnitude;
                Vector3 normal = dir / distance;
                // The marker sits three units before the successor along the link and shows the
                // direction of travel.
                Gizmos.DrawCube(end - normal * 3, Vector3.one);
                #endregion


            }
        }
    }

    public CarWayPoint GetNext()
    {
        if (list_otm == null)
            return this;

        if (list_otm.Count <= 0)
            return this;

        // Random.Range with integer bounds excludes the upper bound, so each index from 0 to
        // Count-1 is equally likely.
        return list_otm[Random.Range(0, list_otm.Count)];

    }
}
