/*
 * Waypoints form a chain, each pointing to the next. The static lookup finds the waypoint nearest
 * a position.
 */
using UnityEngine;

public class Waypoint : MonoBehaviour
{
    [SerializeField]
    private Waypoint nextWaypoint;

    public Waypoint next => nextWaypoint;

    #region Gizmos

    void OnDrawGizmos()
    {
        // A waypoint without a successor draws nothing, neither icon nor line.
        if (nextWaypoint == null) return;

        Gizmos.DrawIcon(transform.position, "WaypointIcon");
        Gizmos.color = Color.blue;
        Gizmos.DrawLine(transform.position, nextWaypoint.transform.position);
    }

    #endregion

    /// <summary>
    /// Returns null when the scene has no waypoints.
    /// </summary>
    public static Waypoint GetNearestWaypoint(Vector3 position)
    {
        var waypoints = FindObjectsOfType<Waypoint>();

        if (waypoints.Length == 0) return null;

        Waypoint nearestWaypoint = waypoints[0];
        float nearestDistance = Vector3.Distance(position, nearestWaypoint.transform.position);

        // Starts from the first waypoint, so on ties the earlier one wins and comparing the first
        // with itself changes nothing.
        foreach (var waypoint in waypoints)
        {
            var current = Vector3.Distance(position, waypoint.transform.position);

            if (current < nearestDistance)
            {
                nearestDistance = current;
                nearestWaypoint = waypoint;
            }
        }

        return nearestWaypoint;
    }
}
