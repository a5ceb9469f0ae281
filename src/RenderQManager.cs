/*
 * Overrides the render queues of listed materials at Start. An editor menu command also collects
 * each distinct shared material used by the scene's MeshRenderers.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class RenderQData
{
    public string name;
    public Material mat;
    public int queue;
}

public class RenderQManager : MonoBehaviour {

    public RenderQData[] datas;
    public List<Material> usedMaterials;

	void Start ()
    {
        for (int i = 0; i < datas.Length;i++ )
        {
            // Changes the shared material itself, so every renderer using it is affected.
            datas[i].mat.renderQueue = datas[i].queue;
        }
	}

    [ContextMenu("List all used materials")]
    void ListAllUsedMaterials()
    {
        usedMaterials = new List<Material>();
        MeshRenderer[] meshRenderers = FindObjectsOfType<MeshRenderer>();
        foreach (MeshRenderer mr in meshRenderers)
        {
            // sharedMaterial is only a renderer's first material, and FindObjectsOfType skips
            // inactive objects; Contains keeps duplicates out.
            if (!usedMaterials.Contains(mr.sharedMaterial))
            {
                usedMaterials.Add(mr.sharedMaterial);
            }
        }
    }
}
