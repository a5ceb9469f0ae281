/*
 * Moves the object along its local z by speed each frame while a ray cast forward from rayPos hits
 * something more than 1 unit away. It stops within 1 unit, does not move when the ray hits
 * nothing, and a speed of 0 disables it at start.
 */
using UnityEngine;

public class MoveObstacle : MonoBehaviour {

    bool move;
    Ray ray;
    public Transform rayPos;
    public float speed = 0.001f;
	
	void Start () {
        if (speed == 0)
        {
            move = false;
        }
        else
        {
            move = true;
        }
        ray = new Ray();
        if (rayPos == null)
            rayPos = transform;
	}

    void Update()
    {
        if (!move) return;
        ray.origin = rayPos.position;
        ray.direction = rayPos.forward;
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit))
        {
            if (hit.distance > 1)
                transform.Translate(0,0, speed);
            else
                return;
        }
    }

    /// <summary>
    /// Green marks the line to the hit point, and red marks a ray that hits nothing.
    /// </summary>
    void OnDrawGizmosSelected()
    {
        if (rayPos == null)
            rayPos = transform;

        ray = new Ray();
        ray.origin = rayPos.position;
        ray.direction = rayPos.forward;
        RaycastHit hit;
        if (Physics.Raycast(ray,out hit))
        {
            Gizmos.color = Color.green;
            Gizmos.DrawLine(rayPos.position, hit.point);
        }
        else
        {
            Gizmos.color = Color.red;
            Gizmos.DrawRay(ray);
        }
        
    }
}
