/*
 * On click, tells the play-scene messenger to switch cameras.
 */
using UnityEngine;

public class CameraButton : MonoBehaviour
{
    public void OnClick()
    {
        PlayExeMessage.instance.ChangeCamera();
    }
}
