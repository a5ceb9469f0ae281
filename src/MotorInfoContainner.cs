/*
 * Registers itself in GameStaticData at start as the holder of the player motors, AI motors and AI
 * level attribute sets that RacePrepare indexes.
 */
using UnityEngine;

public class MotorInfoContainner : MonoBehaviour {

    public GameObject[] playerMotors;
    public GameObject[] AiMotors;
    public AIMotorAttributeAll[] aiLevelPrefab;

    // Use this for initialization
    void Start()
    {
        GameStaticData.motorInfo = this;
    }
}
