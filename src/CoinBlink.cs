/*
 * Makes a material's tint pulse by rewriting its alpha every frame; every renderer using this
 * Material object sees the change.
 */
using UnityEngine;

public class CoinBlink : MonoBehaviour 
{
    public Material mat;

    private float alpha;

    private Color tintColor;

	// Use this for initialization
	void Start () 
    {
        tintColor = mat.GetColor("_TintColor");
	}

    void Update()
    {
        Debug.Log(alpha);
        // PingPong over 0.9 keeps alpha between 0.1 and 1.0; at Time.time 1.2 it gives 0.1 + 0.6 =
        // 0.7.
        alpha = 0.1f + Mathf.PingPong(Time.time, 0.9f);
        tintColor.a = alpha;
        mat.SetColor("_TintColor", tintColor);
    }
}
