/*
 * Keeps each instance's AudioSource mute flag in step with GameData.isEffectPaused. Instances add
 * themselves to a shared static list in Awake and remove themselves in OnDestroy. Start applies
 * the flag once, and ResumeCheck re-applies it to every listed instance after the flag changes.
 */
using UnityEngine;
using System.Collections.Generic;

public class IsEnableAudio : MonoBehaviour
{
    static List<IsEnableAudio> enableAudios=new List<IsEnableAudio>();
    void Start()
    {
        Check();
    }
    public static void ResumeCheck()
    {
        for (int i=0;i<enableAudios.Count;i++)
        {
            if(enableAudios[i]!=null)
            enableAudios[i].Check();
        }
    }
    public void Check()
    {
        if (GameData.isEffectPaused)
            audio.mute = true;
        else
            audio.mute = false;
    }
    void Awake()
    {
        enableAudios.Add(this);
    }
    void OnDestroy()
    {
        enableAudios.Remove(this);
    }
}
