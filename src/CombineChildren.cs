/*
 * Merges the meshes of this object and its children into combined meshes at startup, one per
 * shared material. Start collects every MeshFilter below, records each mesh with its transform
 * relative to this object, and groups those records by material in a hashtable. The source
 * renderers are then disabled and each material group is passed to MeshCombineUtility.Combine.
 * With a single material the result goes onto this object's own filter and renderer; with several,
 * each group gets a new child object.
 */
using UnityEngine;
using System.Collections;

/// Attach this script as a parent to some game objects. The script will then combine the meshes at startup.
/// This is useful as a performance optimization since it reduces the number of objects that need to be rendered.
/// Don't use this script if you need to animate the game objects individually.

[AddComponentMenu("Mesh/Combine Children")]
public class CombineChildren : MonoBehaviour {
    /// <summary>
    /// Passed to MeshCombineUtility.Combine for every combined mesh this component builds.
    /// </summary>
    public bool generateTriangleStrips = true;
    void Start () {
        
        
        // This object's own MeshFilter is included too, while filters on inactive objects are not
        // returned.
        Component[] filters  = GetComponentsInChildren(typeof(MeshFilter));
        
        // Multiplying by this inverse puts each child's vertices in this object's local space, so
        // the combined mesh lines up under this transform.
        Matrix4x4 myTransform = transform.worldToLocalMatrix;
        
        Hashtable materialToMesh = new Hashtable();
        
        for (int i=0;i<filters.Length;i++) {
            MeshFilter filter = (MeshFilter)filters[i];
            Renderer curRenderer  = filters[i].renderer;
            MeshCombineUtility.MeshInstance instance = new MeshCombineUtility.MeshInstance ();
            instance.mesh = filter.sharedMesh;
            
            // Children with a disabled or missing renderer, or no mesh, are skipped and keep their
            // renderer state.
            if (curRenderer != null && curRenderer.enabled && instance.mesh != null) {
                instance.transform = myTransform * filter.transform.localToWorldMatrix;
                
                Material[] materials = curRenderer.sharedMaterials;
                for (int m=0;m<materials.Length;m++) {
                    // Clamps to the last submesh when a renderer lists more materials than the
                    // mesh has submeshes; 3 materials on a 2-submesh mesh map to submeshes 0, 1,
                    // 1.
                    instance.subMeshIndex = System.Math.Min(m, instance.mesh.subMeshCount - 1);
                    
                    // Keys on the Material reference, so children sharing one material asset end
                    // up in the same list and one combined mesh.
                    ArrayList objects  = (ArrayList)materialToMesh[materials[m]];
                    if (objects != null) {
                        objects.Add (instance);  
                    }
                    else 
                    {    
                        objects = new ArrayList ();
                        objects.Add (instance);
                        materialToMesh.Add (materials[m], objects);
                    }
                }
                
                // Hides the source once it is queued, since the combined mesh draws it from now
                // on.
                curRenderer.enabled = false;
            }
        }
        
        // If nothing qualified, the table is empty and no combined mesh is created.
        foreach (DictionaryEntry de in materialToMesh) {
            ArrayList elements = (ArrayList)de.Value;
            MeshCombineUtility.MeshInstance[] instances = (MeshCombineUtility.MeshInstance[])elements.ToArray(typeof(MeshCombineUtility.MeshInstance));
        
            // With only one material the combined mesh goes on this object itself, adding a filter
            // and renderer if missing.
            if (materialToMesh.Count == 1) {
                if (GetComponent(typeof(MeshFilter)) == null)
                    gameObject.AddComponent(typeof(MeshFilter));
                if (!GetComponent("MeshRenderer"))
                    gameObject.AddComponent("MeshRenderer");
                    
                MeshFilter filter  = (MeshFilter)GetComponent(typeof(MeshFilter));
                filter.mesh = MeshCombineUtility.Combine(instances, generateTriangleStrips);
                renderer.material = (Material)de.Key;
                // Needed because this object's own renderer may have been disabled in the loop
                // above.
                renderer.enabled = true;
            }
            else {
                // One new child per material, placed at identity local transform so the
                // local-space vertices appear where the sources were.
                GameObject go  = new GameObject("Combined mesh");
                go.transform.parent = transform;
                go.transform.localScale = Vector3.one;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localPosition = Vector3.zero;
                go.AddComponent(typeof(MeshFilter));
                go.AddComponent("MeshRenderer");
                go.renderer.material = (Material)de.Key;
                MeshFilter filter  = (MeshFilter)go.GetComponent(typeof(MeshFilter));
                filter.mesh = MeshCombineUtility.Combine(instances, generateTriangleStrips);
            }
        }
    }
}
