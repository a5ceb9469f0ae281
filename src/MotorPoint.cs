/*
 * Shows either the unlocked or the locked marker for the motor at motorIndex, reading
 * showController.GetMotorData every frame. A motor with no data is shown as locked.
 */
using UnityEngine;

public class MotorPoint : MonoBehaviour {
    public MotorShowController showController;
    public int motorIndex;
    public GameObject unLockPoint;
    public GameObject lockPoint;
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
        if (showController.GetMotorData(motorIndex) != null)
        {
            if (showController.GetMotorData(motorIndex).isLock)
            {
                if (unLockPoint.activeInHierarchy) unLockPoint.SetActive(false);
                if (!lockPoint.activeInHierarchy) lockPoint.SetActive(true);
            }
            else
            {
                if (!unLockPoint.activeInHierarchy) unLockPoint.SetActive(true);
                if (lockPoint.activeInHierarchy) lockPoint.SetActive(false);
            }
        }
        else
        {
            if (unLockPoint.activeInHierarchy) unLockPoint.SetActive(false);
            if (!lockPoint.activeInHierarchy) lockPoint.SetActive(true);
        }
	}
}
