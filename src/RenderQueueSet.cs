/*
 * Applies one render queue value to every assigned material at Start.
 */
using UnityEngine;

public class RenderQueueSet : MonoBehaviour {
	public int renderQueue = 3000;
	public Material[] materials;
	void Start () {
		for (int i = 0; i < materials.Length; i++) {
			materials[i].renderQueue = this.renderQueue;
		}
	}
}
