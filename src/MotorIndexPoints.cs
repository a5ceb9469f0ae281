/*
 * Highlights the dot of the motor now shown by showController, so SelectedPoints[i] is active only
 * when i equals showIndex. The work runs only when the index changes, and the starting -1 forces a
 * first pass.
 */
using UnityEngine;

public class MotorIndexPoints : MonoBehaviour {

    public MotorShowController showController;
    public GameObject[] SelectedPoints;
    int showIndex = -1;
	// Use this for initialization
	void Start () {
        Update();
	}

    void OnEnable()
    {
        Update();
    }
	// Update is called once per frame
	void Update () {
        UpdateCurrentMotor();
	}

    void UpdateCurrentMotor()
    {
        if (showIndex != showController.showIndex)
        {
            showIndex = showController.showIndex;
            UpdateSelected();
        }
    }

    void UpdateSelected()
    {
        // An index outside the array leaves every dot off.
        for (int i = 0; i < SelectedPoints.Length; i++)
        {
            if (i == showIndex)
            {
                if (!SelectedPoints[i].activeInHierarchy)
                    SelectedPoints[i].SetActive(true);
            }
            else
            {
                if (SelectedPoints[i].activeInHierarchy)
                    SelectedPoints[i].SetActive(false);
            }
        }
            
    }
}
