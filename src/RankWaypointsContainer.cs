using System.Collections.Generic;
using UnityEngine;

public class RankWaypointsContainer : MonoBehaviour
{
    public Transform target;
    public List<Transform> waypoints = new List<Transform>();

    /// <summary>
    /// Each assigned waypoint is drawn as a cyan sphere of radius 1. Red lines are drawn only where
    /// both ends are assigned.
    /// </summary>
    private void OnDrawGizmos()
    {
        for (int i = 0; i < waypoints.Count; i++)
        {
            if (!waypoints[i]) continue;
            Gizmos.color = new Color(0, 1, 1, 0.3f);
            Gizmos.DrawSphere(waypoints[i].transform.position, 1f);
            Gizmos.DrawWireSphere(waypoints[i].transform.position, 1f);

            if (i < waypoints.Count - 1 && waypoints[i] && waypoints[i + 1] && waypoints.Count > 0)
            {
                Gizmos.color = Color.red;
                if (i < waypoints.Count - 1)
                    Gizmos.DrawLine(waypoints[i].position, waypoints[i + 1].position);

                // The closing line from last back to first is drawn only when there are at least
                // three waypoints.
                if (i < waypoints.Count - 2 && waypoints[0] && waypoints[waypoints.Count - 1])
                    Gizmos.DrawLine(waypoints[waypoints.Count - 1].position, waypoints[0].position);
            }
        }
    }
}
