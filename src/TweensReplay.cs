/*
 * Each time the object is enabled, collects every UITweener on this object, replacing the
 * inspector array, and restarts each one from its beginning.
 */
using UnityEngine;

public class TweensReplay : MonoBehaviour {
	
	public UITweener[] tweeners;
	 
	// Use this for initialization
	void Start () {
		
	}
	
	void OnEnable(){
		tweeners = gameObject.GetComponents<UITweener>();
		for(int i=0;i< tweeners.Length;i++)
		{
        	tweeners[i].ResetToBeginning();
        	tweeners[i].PlayForward();
		}
	}
}
