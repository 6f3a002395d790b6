/*
 * Marks a gaze trigger with the waypoint index that CameraPosition moves to.
 */
using UnityEngine;

public class Waypoint : MonoBehaviour {

    public int waypointIndex;
}
