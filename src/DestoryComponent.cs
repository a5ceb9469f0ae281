using UnityEngine;

public class DestoryComponent : MonoBehaviour 
{
    public Component component;

    public float time;
	// Use this for initialization
	void Start () 
    {
        // Removes just that component after the delay. The GameObject itself stays.
        Destroy(component, time);
	}
	
	// Update is called once per frame
	void Update () 
    {
	    
	}
}
