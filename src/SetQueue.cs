using UnityEngine;

public class SetQueue : MonoBehaviour
{
    public int queue;
	// Use this for initialization
	void Start ()
    {
        // Sets the queue on the shared material, which affects every renderer using it.
        renderer.sharedMaterial.renderQueue = queue;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
