/*
 * Cycles a material's colour, with each channel ping-ponging between 0 and 1 at twice game time,
 * offset by a random phase chosen once at start.
 */
using UnityEngine;

public class BannerBlink : MonoBehaviour {

    public Material mat;
    float r, g, b;
    void Start()
    {
        r = Random.value;
        g = Random.value;
        b = Random.value;
    }
    void Update()
    {
        float tr = Mathf.PingPong(Time.time * 2 + r, 1);
        float tg = Mathf.PingPong(Time.time * 2 + g, 1);
        float tb = Mathf.PingPong(Time.time * 2 + b, 1);
        mat.color = new Color(tr, tg, tb);
    }
}
