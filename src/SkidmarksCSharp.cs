/*
 * Builds one mesh of skid-mark quads from a ring buffer of maxMarks sections. AddSkidMark writes a
 * section at slot numMarks mod maxMarks and links it to an earlier section through the index the
 * caller passes; it also computes left and right edge points across the direction of travel.
 * Callers pass -1 to start a new trail, or a previously returned index to continue one. LateUpdate
 * rebuilds the whole mesh only on frames where a mark was added, emitting one quad per linked
 * section.
 */
using UnityEngine;

[RequireComponent (typeof (MeshFilter))]
[RequireComponent (typeof (MeshRenderer))]
public class SkidmarksCSharp : MonoBehaviour { 

	/// <summary>
	/// Buffer size: once more marks than this have been added, the oldest slots are overwritten.
	/// </summary>
	int maxMarks = 1024;
	float markWidth = 0.275f;
	float groundOffset = 0.02f;
	float minDistance = 0.1f;
	
	int indexShift = 0;

	/// <summary>
	/// numMarks keeps counting past maxMarks; modulo maps it to a slot.
	/// </summary>
	private int numMarks = 0;
	private markSection[] skidmarks;
	private bool updated = false;
	
	public class markSection {
		public Vector3 pos = Vector3.zero;
		public Vector3 normal = Vector3.zero;
		public Vector4 tangent = Vector4.zero;
		public Vector3 posl = Vector3.zero, posr = Vector3.zero;
		public float intensity;
		public int lastIndex;
    }


	void  Awake (){
		skidmarks = new markSection[maxMarks];
		int i=0;
		for (i=0;i<maxMarks;i++) {
			skidmarks[i] = new markSection();
		}
		
		if (GetComponent<MeshFilter>().mesh == null) {
			GetComponent<MeshFilter>().mesh = new Mesh();
		}

	}
	
	
	
	// Add a new skidmark
	public int AddSkidMark ( Vector3 pos , Vector3 normal , float intensity , int lastIndex  ){
		
		// Intensity above 1 is clamped to 1. A negative value stores nothing and returns -1, so
		// chaining that result starts a new trail.
		if (intensity > 1) {
			intensity = 1;
		}
		
		if (intensity < 0) {
			return -1;
		}
		
		
		
		markSection curr = skidmarks[numMarks%maxMarks];
		// The point is lifted along the normal so the mark sits just above the surface rather than
		// z-fighting with it.
		curr.pos = pos + normal * groundOffset;
		curr.normal = normal;
		curr.intensity = intensity;
		curr.lastIndex = lastIndex;
		
		if (lastIndex != -1) {
			markSection last = skidmarks[lastIndex%maxMarks];
			Vector3 dir = (curr.pos - last.pos);
			// Crossing the travel direction with the normal gives the sideways axis. For example,
			// dir (0,0,1) and normal (0,1,0) give (-1,0,0), so posl lies 0.1375 toward -x and posr
			// 0.1375 toward +x.
			Vector3 tangent = Vector3.Cross ( dir , normal).normalized;
			curr.posl = curr.pos + tangent * markWidth * 0.5f;
			curr.posr = curr.pos - tangent * markWidth * 0.5f;
			curr.tangent = new Vector4 (tangent.x, tangent.y, tangent.z, 1);

			// The first section of a trail has no direction of its own, so it borrows this
			// segment's tangent and edges.
			if (last.lastIndex == -1) {
				last.tangent = curr.tangent;
				last.posl = last.pos + tangent * markWidth * 0.5f;
				last.posr = last.pos - tangent * markWidth * 0.5f;
			}


		}

		numMarks++;
		updated = true;
		
		// Returns the unwrapped counter, not the slot; callers pass it back as lastIndex.
		return numMarks-1;
	}
	
	void  LateUpdate (){
		
		// Rebuilding is skipped on frames with no new marks.
		if (!updated) {
			return;
		}
		
		updated = false;
		
		Mesh mesh = GetComponent<MeshFilter>().mesh;
		mesh.Clear();
		
		
		
		
		int activeMarks = 0;
		
		int i=0;
		// The first pass counts quads so the arrays can be sized exactly. With numMarks 1500 and
		// maxMarks 1024, a predecessor index must exceed 476, that is, still be in the buffer.
		for (i=0;i<numMarks&&i<maxMarks;i++) {
			if (skidmarks[i].lastIndex != -1 && skidmarks[i].lastIndex > numMarks-maxMarks) {
				activeMarks++;
			}
		}
		
		// Each quad uses 4 vertices and 6 triangle indices.
		Vector3[] verts = new Vector3[activeMarks*4];
		Vector3[] normals = new Vector3[activeMarks*4];
		Vector4[] tangents = new Vector4[activeMarks*4];
		Color[] colors = new Color[activeMarks*4];
		Vector2[] uvs = new Vector2[activeMarks*4];
		int[] triangles = new int[activeMarks*6];
		

		activeMarks = 0;
		
		for (i=0;i<numMarks&&i<maxMarks;i++) {
			if (skidmarks[i].lastIndex != -1 && skidmarks[i].lastIndex > numMarks-maxMarks) {
				
				markSection curr = ( skidmarks[i]  );
				markSection last = skidmarks[curr.lastIndex%maxMarks];
            
            
            
				// The quad spans from the previous section's edges to this section's edges.
				verts[activeMarks*4+0] = last.posl;
				verts[activeMarks*4+1] = last.posr;
				verts[activeMarks*4+2] = curr.posl;
				verts[activeMarks*4+3] = curr.posr;
            
				normals[activeMarks*4+0] = last.normal;
				normals[activeMarks*4+1] = last.normal;
				normals[activeMarks*4+2] = curr.normal;
				normals[activeMarks*4+3] = curr.normal;
            
				tangents[activeMarks*4+0] = last.tangent;
				tangents[activeMarks*4+1] = last.tangent;
				tangents[activeMarks*4+2] = curr.tangent;
				tangents[activeMarks*4+3] = curr.tangent;
            
				// The colour is black, with intensity carried in alpha.
				colors[activeMarks*4+0] = new Color (0,0,0, last.intensity);
				colors[activeMarks*4+1] = new Color (0,0,0, last.intensity);
				colors[activeMarks*4+2] = new Color (0,0,0, curr.intensity);
				colors[activeMarks*4+3] = new Color (0,0,0, curr.intensity);
            
				uvs[activeMarks*4+0] = new Vector2 (0, 0);
				uvs[activeMarks*4+1] = new Vector2 (1, 0);
				uvs[activeMarks*4+2] = new Vector2 (0, 1);
				uvs[activeMarks*4+3] = new Vector2 (1, 1);
				
            
				// The two triangles come out as vertices (0,2,1) and (2,3,1), a fixed winding for
				// each quad.
				triangles[activeMarks*6+0] = activeMarks*4+0;
				triangles[activeMarks*6+2] = activeMarks*4+1;
				triangles[activeMarks*6+1] = activeMarks*4+2;
            
				triangles[activeMarks*6+3] = activeMarks*4+2;
				triangles[activeMarks*6+5] = activeMarks*4+1;
				triangles[activeMarks*6+4] = activeMarks*4+3;
            
				activeMarks ++;
			}
		}
		
		mesh.vertices = verts;
		mesh.normals = normals;
		mesh.tangents = tangents;
		// Vertices are assigned before triangles because Unity checks that triangle indices refer
		// to existing vertices.
		mesh.triangles = triangles;
		mesh.colors = colors;
		mesh.uv = uvs;  
		
	}
}
