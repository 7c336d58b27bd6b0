/*
 * Animates a flag-like mesh. Every runSpeed-th FixedUpdate, vertices past the first staticRows
 * rows move vertically. The first pass gives each one a random offset, and later passes hand each
 * vertex's previous position to the next index, so the displacement travels along the mesh.
 */
using UnityEngine;

public class WindFlap : MonoBehaviour {
	private Vector3[] original;
	private Mesh mesh;
	private float vertexWidth;
	public int frameIndex;
	public int staticRows = 9;
	Vector3 neighborValue = new Vector3();
	private bool firstRun = true;
	public int runSpeed = 2;
	
	void Start() {
		mesh = ((MeshFilter)transform.GetComponent(typeof(MeshFilter))).mesh;
		original = mesh.vertices;
		// Used as vertices per row: bounds width plus one, assuming one unit between columns. A
		// width of 10 gives 11, so with staticRows 9 the first 99 vertices stay fixed.
		vertexWidth = mesh.bounds.size.x+1;
	}

	void FixedUpdate() {
		// Post-increment: with runSpeed 2 the mesh changes on frames 0, 2, 4 and so on.
		if(frameIndex++%runSpeed==0){
			ModifyMesh();	
		}
	}
	
	void ModifyMesh () {
		
		Vector3[] newVertices = mesh.vertices;
		
		for (int i = 0; i < newVertices.Length; i ++) {
			if(i > (vertexWidth * staticRows) - 1){
				// A fresh random offset is drawn on the first pass, or when the carried value has
				// y exactly 0.
				if(firstRun || neighborValue.y == 0){
					neighborValue = newVertices[i];
					// The offset shrinks by 0.005 per index, e.g. index 200 subtracts 1, so later
					// vertices can get negative noise before the random sign choice.
					float noise =  Random.value-(i*0.005f);
					if(Random.Range(0, 100) < 50){
						newVertices[i] = original[i] + (Vector3.up * noise);
					}else{
						newVertices[i] = original[i] + (-Vector3.up * noise);
					}
				}else{
					// Vertex i takes the value vertex i - 1 had before this pass, and its own old
					// value is carried on to vertex i + 1.
					Vector3 tempNeighborValue = neighborValue;
					neighborValue = newVertices[i];
					newVertices[i] = tempNeighborValue;
				}
			}
			
		}
		
		firstRun = false;
		
		mesh.vertices = newVertices;
		// Recomputes bounds so culling matches the moved vertices.
		mesh.RecalculateBounds();
	}
}
