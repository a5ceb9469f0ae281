/*
 * Drives a camera through four states. Space leaves locked and eases the camera to startLookPos.
 * Mouse dragging then orbits it around the world origin at radius r while it faces target. Space
 * again eases it to backPos while its gaze drifts to lockLookAtPos, and then it locks. SetPos
 * turns drag deltas into an angle and a height, calcZ fits the last coordinate to the orbit, and
 * after release the last delta keeps coasting as inertia.
 */
using UnityEngine;

public class LthMotorCamera : MonoBehaviour
{
    enum State
    {
        locked,
        toStartPos,
        look,
        backToLocked
    }
    public Transform target;
    Vector3 lastPos;
    Vector3 diff;
    bool inertia;
    float xangle;
    State state;
    
    public Transform backPos;
    public Transform startLookPos;
    public float r=5f;
    bool startMove;

    public Transform lockLookAtPos;
    Vector3 currentLookAtPos;

    public bool cicle;

	// Use this for initialization
	void Start ()
    {
        state = State.locked;
    }

    void LateUpdate () {
        switch (state)
        {
            case State.locked:
                if (Input.GetKeyDown(KeyCode.Space))
                {
                    state = State.toStartPos;
                    return;
                }
                break;
            case State.toStartPos:
                transform.position = Vector3.Slerp(transform.position, startLookPos.position, 0.1f);
                transform.rotation = Quaternion.Lerp(transform.rotation, startLookPos.rotation, 0.2f);
                if(Vector3.Distance(transform.position,startLookPos.position)<0.01f)
                {
                    state = State.look;
                    // Recovers the orbit angle from x = r·cos(angle); for example, x=2.5 and r=5
                    // gives about 1.047 rad. Acos returns 0..π, so calcZ first picks a positive z.
                    xangle = Mathf.Acos(transform.position.x/r);
                    diff = Vector3.zero;
                    inertia = false;
                    startMove = false;
                }
                break;
            case State.look:
                if (Input.GetMouseButtonDown(0))
                {
                    startMove = true;
                    inertia = false;
                    lastPos = Input.mousePosition;
                }
                else if (Input.GetMouseButton(0))
                {
                    if (startMove)
                    {
                        diff = Input.mousePosition - lastPos;
                        lastPos = Input.mousePosition;
                        // Scales pixels to radians and height: a 100-pixel horizontal drag turns
                        // the orbit by 0.5 rad.
                        diff *= 0.005f;
                        SetPos(diff);
                    }
                }
                else if (Input.GetMouseButtonUp(0))
                {
                    startMove = false;
                    inertia = true;
                }

                if(inertia)
                {
                    // Shrinks the last delta by 5% each frame; SetPos ends the inertia once the
                    // delta's size drops below 0.001.
                    diff = Vector3.Lerp(diff, Vector3.zero, 0.05f);
                    SetPos(diff);
                }

                if (Input.GetKeyDown(KeyCode.Space))
                {
                    state = State.backToLocked;

                    // Freezes the current gaze point so it can be blended toward lockLookAtPos
                    // during the return.
                    currentLookAtPos = target.position;
                }
   
                transform.LookAt(target);

                break;
            case State.backToLocked:

                transform.position = Vector3.Slerp(transform.position, backPos.position, 0.1f);

                transform.LookAt(currentLookAtPos);

                currentLookAtPos = Vector3.Lerp(currentLookAtPos, lockLookAtPos.position, 0.12f);

                if (Vector3.Distance(transform.position, backPos.position) < 0.01f)
                {
                    state = State.locked;
                }
                break;
        }
	}

    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.white;
        Gizmos.DrawWireSphere(target.position, r);
    }

    /// <summary>
    /// Solves z on a sphere (cicle) or on a vertical cylinder of radius r; for example, r=5, x=3
    /// and y=0 gives z=±4. The sign of sin(xangle) picks the side, matching z = r·sin(angle).
    /// </summary>
    bool calcZ(float x,float y,out float z)
    {

        float t;
        if (cicle)
        {
            t = r * r - x * x - y * y;
        }
        else
        {
            t = r * r - x * x;
        }
        if (t <= 0)
            {
                z = 0;
                return false;
            }
        z = Mathf.Sqrt(t);
        if (Mathf.Sin(xangle) < 0)
        {
            z = z*-1;
        }
        return true;
    }

    void SetPos(Vector3 diff)
    {
        xangle -= diff.x;
        float x = r * Mathf.Cos(xangle);
        // Height is clamped to 0..2. If calcZ fails, the position is left unchanged, but xangle
        // keeps its new value.
        float y = Mathf.Clamp(transform.position.y - diff.y,0,2);
        float z;
      
        if (calcZ(x, y,out z))
        {
            transform.position = new Vector3(x, y, z);
        }
        
        if (diff.magnitude < 0.001f)
        {
            inertia = false;
        }
    }
}
