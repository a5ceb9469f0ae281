/*
 * Sets per-layer culling distances on this camera at Start; layers with no entry stay at 0, which
 * Unity treats as using the far clip plane.
 */
using UnityEngine;

public class LayerCull : MonoBehaviour
{
    [System.Serializable]
    public class LayerCullData{
        public string name;
        public int layer;
        public int distance;
    }
    public LayerCullData[] layercull;
    public float bias = 1f;
    void Start () {
        float[] distances = new float[32];
        for(int i=0;i<layercull.Length;i++){
            // Example: layer 8 with distance 100 and bias 1.5 gives 150; a layer outside 0–31 is
            // out of range for the 32-slot array.
            distances[layercull[i].layer] = layercull[i].distance*bias;
        }
        camera.layerCullDistances = distances;
    }
}
