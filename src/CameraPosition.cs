/*
 * Moves this object to one of the points transforms by index and briefly disables the waypoint
 * triggers after each move.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CameraPosition : MonoBehaviour
{
    public Transform[] points;

    public int currentWaypoint;
    public GameObject triggers;

    public void ChangePosition(int ind)
    {
        if (ind != currentWaypoint)
        {
            currentWaypoint = ind;
            transform.position = points[ind].position;
            // With the triggers off for 1.99 seconds, gaze rays cannot start a new dwell on a
            // trigger right after arriving.
            StartCoroutine(Wait());
        }
        
    }

    IEnumerator Wait()
    {
          triggers.SetActive(false);
          yield return new WaitForSeconds(1.99f);
          triggers.SetActive(true);
    }


}
