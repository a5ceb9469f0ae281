/*
 * Lights the page-indicator point that matches SeasonShowController's current season and turns off
 * all the others, redrawing only when the season index changes.
 */
using UnityEngine;

public class SeasonIndexPoints : MonoBehaviour {
    public GameObject[] selectedPoints;
    public SeasonShowController showController;
    /// <summary>
    /// A value of -1 forces the first Update to draw; an index past the array leaves every point
    /// off.
    /// </summary>
    private int seasonIndex = -1;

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
        if (seasonIndex != showController.seasonIndex)
        {
            seasonIndex = showController.seasonIndex;

            ShowSelected();
        }
	}

    public void ShowSelected()
    {
        for (int i = 0; i < selectedPoints.Length; ++ i)
        {
            if (i == seasonIndex)
            {
                selectedPoints[i].SetActive(true);
            }
            else
            {
                selectedPoints[i].SetActive(false);
            }
        }
    }
}
