/*
 * Flies an object around a looping list of waypoint GameObjects and destroys it after five
 * seconds. Each frame it eases its rotation toward the current waypoint and moves forward at 150
 * units per second. When it comes within 25 units of the waypoint, it moves on to the next one and
 * wraps back to 0 after the last. SetWayPoints must be called before the first Update, because
 * waypoints starts unset.
 */
using UnityEngine;
using System.Collections;

public class MissleParent : MonoBehaviour {

    [HideInInspector]
    public ArrayList waypoints;
    [HideInInspector]
    public int currentWaypoint;

	// Use this for initialization
	void Start () {
        Destroy(gameObject, 5);
	}

    public void SetWayPoints(ArrayList waypoints, int currentWaypoint)
    {
        this.waypoints = waypoints;
        this.currentWaypoint = currentWaypoint;
    }
	
	// Update is called once per frame
	void Update () {
        Quaternion rotation = Quaternion.LookRotation(((GameObject)waypoints[currentWaypoint])
            .transform.position - transform.transform.position);
        // Lerp factor 14 times deltaTime; at 60 fps this covers about 0.23 of the remaining turn
        // each frame.
        transform.rotation = Quaternion.Lerp(transform.rotation, rotation, Time.deltaTime * 14);
        transform.position += transform.forward * 150 * Time.deltaTime;
        if (Vector3.Distance(transform.position, ((GameObject)waypoints[currentWaypoint]).transform.position) < 25.0f)
        {
            currentWaypoint++;
            if (currentWaypoint >= waypoints.Count)
            {
                currentWaypoint = 0;
            }
        }
        CheckWayPoint();
	}

    /// <summary>
    /// A second reach test that ignores height. The waypoint is moved to this object's own y before
    /// it is converted to local space, so only horizontal distance counts. Together with the check
    /// in Update, this can advance the index twice in one frame.
    /// </summary>
    private void CheckWayPoint()
    {
        Transform tf = ((GameObject)waypoints[currentWaypoint]).transform;
        Vector3 point = transform.InverseTransformPoint(tf.position.x, transform.position.y, tf.position.z);
        if (point.magnitude < 25.0f)
        {
            currentWaypoint++;
            if (currentWaypoint >= waypoints.Count)
            {
                currentWaypoint = 0;
            }
        }
    }
}
