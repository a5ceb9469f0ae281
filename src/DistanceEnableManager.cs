/*
 * Switches registered objects on or off by their distance from the main camera, checking only
 * every few frames. Each DistanceEnable adds itself through the static GetManager lookup, which
 * searches the scene when the static field is not yet set. Update skips a number of frames, then
 * activates each available object within its radius of Camera.main and deactivates the rest.
 */
using UnityEngine;
using System.Collections.Generic;

public class DistanceEnableManager : MonoBehaviour 
{
    
    /// <summary>
    /// Frames skipped between checks; with 5, a check runs on every sixth frame.
    /// </summary>
    public int times = 5;
    int count = 0;
    static DistanceEnableManager manager;

    [HideInInspector]
    public List<DistanceEnable> objs;

    void Start()
    {
        manager = this;
        // Keeps what registered through Add before this Start.
        if(objs == null)
        {
            objs = new List<DistanceEnable>();
        }

    }

    void Update()
    {
        if(count < times)
        {
            count ++;
            return;
        }
        
        // Without a main camera the counter is not reset, so the check is retried every frame
        // until one exists.
        if(Camera.main)
        {
            count = 0;
            for (int i = 0; i < objs.Count; i++)
            {
                // Objects with available cleared keep whatever active state they already have.
                if (objs[i].available)
                {
                    // A distance exactly equal to the radius counts as outside.
                    if (Vector3.Distance(Camera.main.transform.position, objs[i].transform.position) < objs[i].radius)
                    {
                        objs[i].gameObject.SetActive(true);
                    }
                    else
                    {
                        objs[i].gameObject.SetActive(false);
                    }

                }
            }
        }
        
    }

    public void Add(DistanceEnable obj)
    {
        if(objs == null)
        {
            objs = new List<DistanceEnable>();
        }
        objs.Add(obj);
    }

    public void Remove(DistanceEnable obj)
    {
        if(objs != null)
        {
            objs.Remove(obj);
        }
    }

    

    public static DistanceEnableManager GetManager()
    {
        if(manager == null)
        {
            // Covers DistanceEnable Start calls that run before this manager's Start has set the
            // field.
            manager = FindObjectOfType<DistanceEnableManager>();
        }
        if(manager == null)
        {
            Debug.LogError("can not find Distance Enable Manager!");
        }

        // Returns null when no manager exists in the scene.
        return manager;
    }
}
