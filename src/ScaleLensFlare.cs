/*
 * Each frame, sets the flare brightness to the inverse of the light's distance along the main
 * camera's forward axis, so the flare dims as it moves away.
 */
using UnityEngine;

public class ScaleLensFlare : MonoBehaviour {

    private LensFlare lf;
    void Start()
    {
        lf = GetComponent<LensFlare>();
    }
    // Update is called once per frame
    void Update()
    {
        if (lf && Camera.main)
        {
            Vector3 dirToLight = lf.transform.position - Camera.main.transform.position;
            float dotAngle = Vector3.Dot(dirToLight, Camera.main.transform.forward);
            // Example: 4 units ahead gives 0.25. A light behind the camera gives a negative value.
            lf.brightness = 1.0f / dotAngle;
        }
    }
}
