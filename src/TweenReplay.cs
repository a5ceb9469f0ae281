/*
 * Each time the object is enabled, rewinds the tween and then either plays it forward or leaves it
 * disabled at its start.
 */
using UnityEngine;

public class TweenReplay : MonoBehaviour {
	
	public UITweener tweener;
    public bool isStartPlay = true;
	
	void OnEnable(){
		tweener.ResetToBeginning();
        if (isStartPlay)
        {
            tweener.PlayForward();
        }
        else
        {
            tweener.enabled = false;
        }
	}
}
