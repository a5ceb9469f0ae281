/*
 * Adds an inspector context-menu command that logs how many direct children this transform has.
 */
using UnityEngine;

public class ChildCount : MonoBehaviour
{
    void Start()
    {
	    
	}
	
	void Update()
    {
	    
	}

    [ContextMenu("show child count")]
    void ShowChildCount()
    {
        Debug.Log(transform.childCount);
    }
}
