using UnityEngine;
using Umeng;

public class FeedBackButton : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// Opens the Umeng feedback screen.
    /// </summary>
    private void OnClick()
    {
        Analytics.FeedBackStart();
    }
}
