/*
 * Fills the containers with the items of the static spreeData each time the dialog is enabled;
 * Start repeats this for the first show. A null spreeData leaves the containers unchanged.
 */
using UnityEngine;

public class SpreeSuccessDialog : MonoBehaviour {
    public static SpreeData spreeData;

    public SpreeContainer[] containers;
	// Use this for initialization
	void Start () {
        OnEnable();
	}

    void OnEnable()
    {
        if (spreeData != null) spreeData.UpdateShow(spreeData.items, containers);
    }
}
