using UnityEngine;



public class FollowTrans : MonoBehaviour 
{
    public Transform target;

    Transform thisTransform;

    Vector3 originPos;

	// Use this for initialization
	void Start () 
    {
        thisTransform = transform;
        originPos = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () 
    {
        thisTransform.position = target.position;
	}

    /// <summary>
    /// Restores the local offset captured in Start, so the next enable starts from it.
    /// </summary>
    void OnDisable()
    {
        transform.localPosition = originPos;
    }

}
