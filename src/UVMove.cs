using UnityEngine;

public class UVMove : MonoBehaviour {
	public string TexName = "_MainTex";
	public float speedX = 0.5f;
	public float speedY;
	private float offsetX;
	private float offsetY;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Offsets grow by speed each frame, so the scroll follows the frame rate. Changing
		// sharedMaterial affects every renderer that uses it.
		offsetY+=speedY;
		offsetX+=speedX;
		renderer.sharedMaterial.SetTextureOffset(TexName,new Vector2(offsetX,offsetY));
	}
}
