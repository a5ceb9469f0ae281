using UnityEngine;

public class UVMover : MonoBehaviour {


    public Material mat;
    public float speedX=0.5f;
    public float speedY;
    public string TexName = "_MainTex";
    float offsetX;
    float offsetY;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Adds once per frame, not per second, so the scroll speed depends on frame rate.
        offsetY += speedY;
        offsetX += speedX;
        mat.SetTextureOffset(TexName, new Vector2(offsetX, offsetY));
	}
}
