/*
 * Counts laps by following a waypoint container. Each fixed step checks only the current waypoint,
 * advances when within nextWaypointPassRadius, and after the last waypoint wraps to 0 and adds a
 * lap.
 */
using UnityEngine;


public class LapHandler : MonoBehaviour
{
    public RCC_AIWaypointsContainer waypointsContainer;
    public int currentWaypoint;
    public int totalWaypointPassed;
    public int lap;
    public int nextWaypointPassRadius = 40;

    private void FixedUpdate()
    {
        CheckLap();

    }


    void CheckLap()
    {
        // The waypoint is placed at this object's height, so only horizontal distance counts.
        Vector3 localPos = transform.InverseTransformPoint(new Vector3(waypointsContainer.waypoints[currentWaypoint].position.x, transform.position.y, waypointsContainer.waypoints[currentWaypoint].position.z));

        if (localPos.magnitude < nextWaypointPassRadius)
        {
            currentWaypoint++;
            totalWaypointPassed++;
            if (currentWaypoint >= waypointsContainer.waypoints.Count)
            {
                currentWaypoint = 0;
                lap++;
            }
        }
    }

}
