/*
 * Animates a shared arrow material: the forward or reverse texture is picked once at start from
 * the selected level's reverse flag, and each frame the vertical texture offset scrolls in the
 * matching direction.
 */
using UnityEngine;

public class ArrowOnWallManager : MonoBehaviour {

    public Material mat;
    public Texture forward;
    public Texture reverse;
    public float AnimationSpeed = 1;

    float offset = 0.0f;
    void Start()
    {
        if (GameData.selectedLevel.isReverse)
        {
            mat.SetTexture("_MainTex", reverse);
        }
        else
        {
            mat.SetTexture("_MainTex", forward);
        }
    }
    void Update()
    {
        if (GameData.selectedLevel.isReverse)
        {
            // At AnimationSpeed 1 the offset changes by 0.01 per frame.
            offset -= AnimationSpeed * 0.01f;
        }
        else
        {
            offset += AnimationSpeed * 0.01f;
        }
        mat.mainTextureOffset = new Vector2(mat.mainTextureOffset.x, offset);
    }
}
