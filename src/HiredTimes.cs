/*
 * Shows the remaining hire count for the motor now on display in showController, and hides the
 * background and label when that motor is not hired. It reads the MotorData of
 * showController.Motors[showIndex], fetching the component again only when the index changes.
 */
using UnityEngine;

public class HiredTimes : MonoBehaviour {

    public MotorShowController showController;
    public GameObject hiredBG;
    public UILabel hiredLabel;

    int hiredTimes;
    MotorData motorData;
    int showIndex = -1;
	// Use this for initialization
	void Start () {
        // Start calls Update so the badge is right from the first frame.
        Update();
	}
	
	// Update is called once per frame
	void Update () {
        UpdateCurrentMotor();
        if (motorData.isHired)
        {
            if (!hiredBG.activeInHierarchy) hiredBG.SetActive(true);
            if (!hiredLabel.gameObject.activeInHierarchy) hiredLabel.gameObject.SetActive(true);
            // The label text is rebuilt only when the count changes, so it is not reassigned every
            // frame.
            if (hiredTimes != motorData.hiredTimes)
            {
                hiredTimes = motorData.hiredTimes;
                hiredLabel.text = "剩余" + motorData.hiredTimes + "次";
            }
        }
        else
        {
            if (hiredBG.activeInHierarchy) hiredBG.SetActive(false);
            if (hiredLabel.gameObject.activeInHierarchy) hiredLabel.gameObject.SetActive(false);
        }
	}

    void UpdateCurrentMotor()
    {
        // Because showIndex starts at -1, the first call always looks up the component.
        if (showIndex != showController.showIndex)
        {
            showIndex = showController.showIndex;
            motorData = showController.Motors[showIndex].GetComponent<MotorData>();
        }
    }
}
