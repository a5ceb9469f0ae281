/*
 * Main-menu entry for missions, with a badge showing how many are finished. Each time it is
 * enabled, it refreshes all missions, shows the tip tag with the done count when that count is
 * above zero, and hides the tag otherwise. A click opens MISSION.
 */
using UnityEngine;

public class MissionButton : MonoBehaviour {

    public MenuRootController rootController;
    public AllMissionsController missionController;
    public GameObject tipTag;
    public UILabel countLabel;


    private int doneCount = 0;

    // Use this for initialization
    void Start()
    {
        OnEnable();
    }

    void OnEnable()
    {
        missionController.UpdateAllMissions();
        if (missionController.DoneCount() > 0)
        {
            if (!tipTag.activeInHierarchy)
            {
                tipTag.SetActive(true);
            }
            // doneCount caches the label text, so the label is written only when the count
            // changes.
            if (doneCount != missionController.DoneCount())
            { 
                doneCount = missionController.DoneCount();
                countLabel.text = doneCount + "";
            }
        }
        else if (tipTag.activeInHierarchy)
        {
            tipTag.SetActive(false);
        }
    }

    private void OnClick()
    {
        rootController.ShowMenu(MenuType.MISSION);
    }
}
