/*
 * Holds pairs of from/to transforms set in the inspector and exposes the array statically once
 * Start runs.
 */
using UnityEngine;

[System.Serializable]
public class StartPos
{
    public Transform posFrom;
    public Transform posTo;
}

public class CameraStartPos : MonoBehaviour
{
    public static StartPos[] CountDownPos;
    public StartPos[] countDownPos;

    void Start()
    {
        CountDownPos = countDownPos;
    }
}
