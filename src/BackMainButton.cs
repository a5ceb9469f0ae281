/*
 * On click, asks the play-scene messenger to go back through BackLevel.
 */
using UnityEngine;

public class BackMainButton : MonoBehaviour
{
    public void OnClick()
    {
        PlayExeMessage.instance.BackLevel();
    }
}
