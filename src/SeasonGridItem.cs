/*
 * Lays out one season page of a horizontal pager to fill its parent widget and shows the lock
 * overlay while the season is locked; the layout is recomputed only when the parent's width
 * changes.
 */
using UnityEngine;

public class SeasonGridItem : MonoBehaviour {
    public SeasonData seasonData;
    public UIWidget fatherWidget;
    public int index;
    public BoxCollider itemCollider;
    public UISprite lockBG;
    public GameObject levels;
    public GameObject lockInfo;
    private float viewWidth;
    public float cellWidth;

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
        if (viewWidth != fatherWidget.width)
        {
            viewWidth = fatherWidget.width;

            // Example: a parent width of 1280 with cellWidth 640 scales the level block by 2 and
            // places item 3 at x 3840; viewWidth starts at 0, so the first non-zero width triggers
            // a layout.
            levels.transform.localScale = new Vector3(fatherWidget.width / cellWidth, fatherWidget.width / cellWidth, 0);
            transform.localPosition = new Vector3(index * fatherWidget.width, 0, 0);
            itemCollider.size = new Vector3(fatherWidget.width, fatherWidget.height, 0);
            lockBG.width = fatherWidget.width;
            lockBG.height = fatherWidget.height;
        }

        if (seasonData.isLock)
        {
            if (!lockInfo.activeInHierarchy)
            {
                lockInfo.SetActive(true);
            }
        }
        else
        {
            if (lockInfo.activeInHierarchy)
            {
                lockInfo.SetActive(false);
            }
        }
	}
}
