/*
 * Merges the meshes of enabled child renderers into combined meshes grouped by material, then
 * disables the source renderers. Meshes are collected in a Hashtable keyed by material and passed
 * to MeshCombineUtility.Combine in this object's local space. With a single material, the result
 * goes on this object's own filter and renderer. Otherwise each material gets a new child object.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Mesh/Combine Children")]
public class CombineChildren : MonoBehaviour {
	public bool generateTriangleStrips = true;
    void Start() {
		MeshFilter[] filters = GetComponentsInChildren<MeshFilter>();
		Matrix4x4 myTransform = transform.worldToLocalMatrix;
		Hashtable materialToMesh = new Hashtable();


		for (int i=0;i<filters.Length;i++) {
			MeshFilter filter=filters[i];
			MeshRenderer curRenderer=filters[i].GetComponent<MeshRenderer>();
			MeshCombineUtility.MeshInstance instance = new MeshCombineUtility.MeshInstance ();
			instance.mesh = filter.sharedMesh;
            // Skips children with no renderer, a disabled renderer, or no mesh.
            if (curRenderer != null && curRenderer.enabled && instance.mesh != null) {
				instance.transform = myTransform * filter.transform.localToWorldMatrix;

				Material[] materials = curRenderer.sharedMaterials;
				for (int m=0;m<materials.Length;m++) {
					// Extra materials reuse the last submesh: 3 materials on a 2-submesh mesh give
					// indices 0, 1, 1.
					instance.subMeshIndex = System.Math.Min(m, instance.mesh.subMeshCount - 1);
					
					ArrayList objects = (ArrayList)materialToMesh[materials[m]];
					if (objects != null) {
						objects.Add(instance);
					}
					else {
						objects = new ArrayList ();
						objects.Add(instance);
						materialToMesh.Add(materials[m], objects);						
					}
				}
				
                curRenderer.enabled = false;
			}
		}
		
		foreach(DictionaryEntry de in materialToMesh) {
			ArrayList elements = (ArrayList)de.Value;
			MeshCombineUtility.MeshInstance[] instances = (MeshCombineUtility.MeshInstance[])elements.ToArray(typeof(MeshCombineUtility.MeshInstance));
			
			if (materialToMesh.Count == 1) {
                if (GetComponent(typeof(MeshFilter)) == null)
                    gameObject.AddComponent(typeof(MeshFilter));
				
				MeshRenderer meshRenderer = gameObject.GetComponent<MeshRenderer>();
				if (meshRenderer == null)
                    meshRenderer = gameObject.AddComponent<MeshRenderer>();

				MeshFilter filter=(MeshFilter)GetComponent(typeof(MeshFilter));
				filter.mesh = MeshCombineUtility.Combine(instances, generateTriangleStrips);
				meshRenderer.material = (Material)de.Key;
                meshRenderer.enabled = true;
			}
			else {
				GameObject go = new GameObject("Combined mesh");
				go.transform.parent = transform;				
				go.transform.localScale = Vector3.one;
				go.transform.localRotation = Quaternion.identity;
				go.transform.localPosition = Vector3.zero;
				go.AddComponent(typeof(MeshFilter));
				go.AddComponent<MeshRenderer>().material = (Material)de.Key;
				MeshFilter filter= (MeshFilter)go.GetComponent(typeof(MeshFilter));

				filter.mesh = MeshCombineUtility.Combine(instances, generateTriangleStrips);
			}
		}
	}
}
