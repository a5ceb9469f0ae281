/*
 * Spawns a copy of tagTexture in Start. Every second frame it places the copy at this object's x
 * and z at height y, turned to this object's heading plus 180 degrees.
 */
using UnityEngine;

public class MinimapTag : MonoBehaviour {
	
	public GameObject tagTexture;
	[HideInInspector]
	public Transform tagInstance;

	public float y =-2;

	void Start () 
	{
		tagInstance = (Instantiate(tagTexture) as GameObject).transform;
	}
	
	void Update () 
	{
		if(Time.frameCount%2 == 0)
		{
			tagInstance.position = new Vector3(transform.position.x,y,transform.position.z);
			tagInstance.SetLocalEulerAngleY(transform.eulerAngles.y + 180);
		}
	}
}
