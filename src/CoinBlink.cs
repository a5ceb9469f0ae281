using UnityEngine;

public class CoinBlink : MonoBehaviour 
{
    public Material mat;

    private float a;

    private Color c;

	// Use this for initialization
	void Start () 
    {
        // Read once. Only alpha is rewritten later, and the material is shared by every renderer
        // using it.
        c = mat.GetColor("_TintColor");
	}

    void Update()
    {
        Debug.Log(a);
        a = 0.1f + Mathf.PingPong(Time.time, 0.9f);
        c.a = a;
        mat.SetColor("_TintColor", c);
    }
}
