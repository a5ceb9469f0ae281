/*
 * Publishes the inspector-assigned object array through a static field once Start runs.
 */
using UnityEngine;

public class ActivePerFrame : MonoBehaviour
{
    public GameObject[] objs;

    public static GameObject[] Objs;

    void Start()
    {
        Objs = objs;
    }
}
