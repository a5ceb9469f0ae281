/*
 * Shows one task of the selected level, picked by taskIndex, and a star when that task is
 * finished. The task text is rebuilt only when the selected season or level changes. The star is
 * checked every frame, so a completion shows without needing a level change.
 */
using UnityEngine;

public class TaskInfo : MonoBehaviour
{
    public int taskIndex;
    public UILabel taskInfo;
    public GameObject star;
    public MotorShowController motorController;
    public SeasonShowController seasonController;
    public WeaponSelectController weaponController;
    LevelTask levelTask;
    /// <summary>
    /// These start at -1, so the first Update always loads the task.
    /// </summary>
    int seasionIndex = -1, levelIndex =-1;

    // Use this for initialization
    void Start ()
    {
        Update();
    }

    void OnEnable()
    {
        Update();
    }

    // Update is called once per frame
    void Update ()
    {
        if (levelIndex != seasonController.levelIndex || seasionIndex != seasonController.seasonIndex)
        {
            levelIndex = seasonController.levelIndex;
            seasionIndex = seasonController.seasonIndex;

            // taskIndex is one-based: a value of 1 reads tasks[0].
            levelTask = seasonController.SelectedLevel().tasks[taskIndex - 1];

            UpdateTaskInfo();
        }
        UpdateStar();
    }

    void UpdateTaskInfo()
    {
        // exeCount means different things by type: a count, a motor's real index, a time passed to
        // GetFormatTime, or an index into weaponController.weapons.
        switch (levelTask.type)
        {
            case TaskType.NoDamage:
                taskInfo.text = "无损坏";
                break;
            case TaskType.Spiral:
                // The [00FF00] and [-] tags colour the number green.
                taskInfo.text = "水平螺旋x" + "[00FF00]" + levelTask.exeCount + "[-]";
                break;
            case TaskType.Roller:
                taskInfo.text = "桶滚x" + "[00FF00]" + levelTask.exeCount + "[-]";
                break;
            case TaskType.Knocked:
                taskInfo.text = "击倒对手x" + "[00FF00]" + levelTask.exeCount + "[-]";
                break;
            case TaskType.GetCoin:
                taskInfo.text = "获得金币x" + "[00FF00]" + levelTask.exeCount + "[-]";
                break;
            case TaskType.UseMotor:
                taskInfo.text = "使用赛车 " + "[00FF00]" + "<" + motorController.GetMotorDataByRealIndex(levelTask.exeCount).motorName + ">" + "[-]";
                break;
            case TaskType.LimitTime:
                taskInfo.text = "限时完成" + " [00FF00]" + CommonUtil.GetFormatTime(levelTask.exeCount) + "[-]";
                break;
            case TaskType.UseWeapon:
                taskInfo.text = "使用武器 " + "[00FF00]" + "<" + weaponController.weapons[levelTask.exeCount].weaponName + ">" + "[-]";
                break;
            default:
                taskInfo.text = "错误";
                break;
        }
    }

    void UpdateStar()
    {
        if (levelTask.isFinished)
        {
            if (!star.activeInHierarchy)
                star.SetActive(true);
        }
        else
        {
            if (star.activeInHierarchy)
                star.SetActive(false);
        }
    }
}
