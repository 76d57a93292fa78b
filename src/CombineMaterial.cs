/*
 * At Start, merges every submesh of every MeshFilter under this object into one new mesh rendered
 * with _SharedMaterials, and deactivates each source object.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class CombineMaterial : MonoBehaviour 
{
	public Material[] _SharedMaterials;
	// Use this for initialization
	void Start () 
	{
		MeshFilter[] tMeshFilter = GetComponentsInChildren<MeshFilter>();
		List<CombineInstance> tCombinedInstance = new List<CombineInstance>();
		
		for(int i=0;i<tMeshFilter.Length;i++)
		{	
			if(tMeshFilter[i].sharedMesh!=null)
			{
				for(int j=0;j<tMeshFilter[i].sharedMesh.subMeshCount;j++)
				{
					CombineInstance tCInstance = new CombineInstance();
					tCInstance.subMeshIndex = j;
					tCInstance.mesh = tMeshFilter[i].sharedMesh;
					tCInstance.transform = tMeshFilter[i].transform.localToWorldMatrix;
					tMeshFilter[i].gameObject.SetActive(false);
					tCombinedInstance.Add(tCInstance);
				}
			}
			
		}
		
		CombineInstance[] tCombinedArray = tCombinedInstance.ToArray();
		
		GetComponent<MeshRenderer>().sharedMaterials = _SharedMaterials;
		GetComponent<MeshFilter>().mesh = new Mesh();
		// With mergeSubMeshes false, each CombineInstance stays a separate submesh, in
		// filter-then-submesh order, and _SharedMaterials must follow that order slot by slot.
		GetComponent<MeshFilter>().mesh.CombineMeshes(tCombinedArray,false);
		// GetComponentsInChildren includes this object's own filter, so a non-null own mesh
		// deactivated this object above; this turns it back on.
		transform.gameObject.SetActive(true);
	}
}
