/*
 * Merges the meshes of every active child MeshFilter, including one on this object, into one mesh
 * per material when the object starts. Each enabled renderer with a mesh adds one instance per
 * material slot to a hashtable keyed by material, and that renderer is then disabled. If only one
 * material is found, the combined mesh goes on this object, which gets a MeshFilter and
 * MeshRenderer if it lacks them. Otherwise a child named "Combined mesh" is created for each
 * material.
 */
using UnityEngine;
using System.Collections;

// This class lets you take a list of meshes attached to child game objects
// and combine them into one.

// The script adds the necessary components itself, so all you have to do
// is attach the script; the meshes are combined on Start.

[AddComponentMenu("Mesh/Combine Children")]
public class CombineChildren : MonoBehaviour {
	
	/// <summary>
	/// Passed straight to MeshCombineUtility.Combine for every combined mesh.
	/// </summary>
	public bool generateTriangleStrips = true;

	void Start () {
				
		MeshFilter[] filters = GetComponentsInChildren<MeshFilter>();
		
		// Multiplied by each child's localToWorldMatrix to bring its vertices into this object's
		// local space, so the combined mesh, on this object or on an identity-transformed child,
		// draws where the sources were.
		Matrix4x4 myTransform = transform.worldToLocalMatrix;
		
		Hashtable materialToMesh = new Hashtable();
		
		for (int i = 0;i < filters.Length;i++) {
			MeshFilter filter = filters[i];
			Renderer curRenderer = filters[i].renderer;
			MeshCombineUtility.MeshInstance instance = new MeshCombineUtility.MeshInstance ();
			instance.mesh = filter.sharedMesh;
			if (curRenderer != null && curRenderer.enabled && instance.mesh != null) {
				instance.transform = myTransform * filter.transform.localToWorldMatrix;
				
				Material[] materials = curRenderer.sharedMaterials;
				for (int m=0;m<materials.Length;m++) {
					// Material slots beyond the mesh's submeshes reuse the last submesh: 3
					// materials on a 2-submesh mesh give indices 0, 1, 1.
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

		foreach (DictionaryEntry de in materialToMesh)
  		{
			ArrayList elements = (ArrayList)de.Value;
			MeshCombineUtility.MeshInstance[] instances = (MeshCombineUtility.MeshInstance[])elements.ToArray(typeof(MeshCombineUtility.MeshInstance));

			if (materialToMesh.Count == 1) {
				if (GetComponent(typeof(MeshFilter)) == null)
					gameObject.AddComponent(typeof(MeshFilter));
				if (!GetComponent("MeshRenderer"))
					gameObject.AddComponent("MeshRenderer");
					
				MeshFilter filter = (MeshFilter)GetComponent(typeof(MeshFilter));
				filter.mesh = MeshCombineUtility.Combine (instances, generateTriangleStrips);
				renderer.material = (Material)de.Key;
				renderer.enabled = true;
			}
			else {
				GameObject go = new GameObject("Combined mesh");
				go.transform.parent = transform;
				go.transform.localScale = Vector3.one;
				go.transform.localRotation = Quaternion.identity;
				go.transform.localPosition = Vector3.zero;
				go.AddComponent(typeof(MeshFilter));
				go.AddComponent("MeshRenderer");
				go.renderer.material = (Material)de.Key;
				MeshFilter filter = (MeshFilter)go.GetComponent(typeof(MeshFilter));
				filter.mesh = MeshCombineUtility.Combine (instances, generateTriangleStrips);
			}
		}
	}
}
