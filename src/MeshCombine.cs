using UnityEngine;


[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]

public class MeshCombine : MonoBehaviour {
	// Use this for initialization
	void Start ()
	{
		// This includes this object's own MeshFilter, since GetComponentsInChildren also searches
		// the root.
		MeshFilter[] meshFilters = GetComponentsInChildren<MeshFilter>(); 
		CombineInstance[] combine = new CombineInstance[meshFilters.Length]; 
		
		for (int i = 0; i < meshFilters.Length; i++)
		{
			combine[i].mesh = meshFilters[i].sharedMesh; 
			combine[i].transform = meshFilters[i].transform.localToWorldMatrix;     
			// Children are turned off so the merged mesh is not drawn on top of them.
			meshFilters[i].gameObject.active = false; 
			
		} 
		transform.GetComponent<MeshFilter>().mesh = new Mesh(); 
		// mergeSubMeshes is false, so each source keeps its own submesh; each is placed by its
		// world matrix.
		transform.GetComponent<MeshFilter>().mesh.CombineMeshes(combine, false, true);
		// Reactivates this object alone; the children stay off.
		transform.gameObject.active = true;
	}
}
