/*
 * Declares mesh-editing fields with empty OnEnable and Update; ExecuteInEditMode makes Unity call
 * them in the editor too.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class VertKiller : MonoBehaviour {
	
	List<Vector3> newTris = new List<Vector3>();
	Mesh mesh;
	Vector3[] verts;
	Vector3 vertPos;
	GameObject[] handles;
	private int vertIndex;
	
	
	void OnEnable(){
	}
	
	void Update(){
}
}
