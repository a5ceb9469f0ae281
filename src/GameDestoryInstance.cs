/*
 * Publishes the inspector-assigned pause controller in GameStaticData at start, so other code can
 * reach it.
 */
using UnityEngine;
using EleckTek;

public class GameDestoryInstance : MonoBehaviour
{
    public PauseController gameDestoryController;
    // Use this for initialization
    void Start()
    {
        GameStaticData.gameDestoryController = gameDestoryController;
    }
}
