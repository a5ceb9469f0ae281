/*
 * Shows a random tip on start and on each enable; Range's upper bound is exclusive.
 */
using UnityEngine;

public class TipInfo : MonoBehaviour
{
    public UILabel tipLabel;
    public string[] tips;

    void Start()
    {
        randomTips();
    }

    void OnEnable()
    { 
        randomTips();
    }

    void randomTips()
    {
        tipLabel.text = tips[Random.Range(0,tips.Length)];
    }
}
