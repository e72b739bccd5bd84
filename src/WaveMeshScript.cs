/*
 * Builds a strip mesh of numSegments + 1 cross-sections spaced zWidth apart, with three vertices
 * each. Every LateUpdate it follows trackObject in x and z and reshapes each cross-section to the
 * sampled surface height. Running in LateUpdate means it reads positions after Update has moved
 * them. CreateMesh must run first, from Start, because UpdateMeshVertices reads the mesh's
 * vertices.
 */
using UnityEngine;

public class WaveMeshScript : MonoBehaviour 
{
	public GameObject trackObject;

	Mesh mesh;
	MeshFilter meshFilter;
	public int numSegments = 100;
	public float xWidth = 1;
	public float zWidth = 1;

	public float depth = 10;

	// Use this for initialization
	void Start() 
	{
		this.meshFilter = this.GetComponent< MeshFilter >();
		
		CreateMesh();
	}
	
	void LateUpdate() 
	{
		this.transform.position = new Vector3( trackObject.transform.position.x, transform.position.y, trackObject.transform.position.z );
		UpdateMeshVertices();
	}
	
	void UpdateMeshVertices() 
	{
		Vector3[] vertices = mesh.vertices;
	
		float height = 0;
		// Centered on the object: 100 segments of width 1 run from z -50 to 50.
		float z = -(numSegments * zWidth) * 0.5f;
		
		for ( int i = 0; i < numSegments + 1; ++ i )
		{
			// Samples at the first vertex of the slice offset by this object's position; its x
			// offset does not change the height, which depends only on z.
			height = GameSceneScript.instance.trackGenerator.GetHeightAtPosition( vertices[ i * 3 ] + this.transform.position );
			
			// Slice layout: the first vertex sits at +x, depth below the surface; the second at +x
			// on the surface; the third at -x on the surface.
			vertices[ i * 3 ].Set( xWidth * 0.5f, height - this.depth, z );
			vertices[ i * 3 + 1 ].Set( xWidth * 0.5f, height, z );
			vertices[ i * 3 + 2 ].Set( -xWidth * 0.5f, height, z );
			
			z += zWidth;
		}

		mesh.vertices = vertices;
		mesh.RecalculateNormals();
	}

	void CreateMesh()
	{
		mesh = new Mesh();
		meshFilter.mesh = mesh;

		Vector3[] vertices = new Vector3[ ( numSegments + 1 ) * 3 ];

		float height = 0;
		float z = -(numSegments * zWidth) * 0.5f;

		for ( int i = 0; i < numSegments + 1; ++ i )
		{
			vertices[ i * 3 ].Set( xWidth * 0.5f, height - this.depth, z );
			vertices[ i * 3 + 1 ].Set( xWidth * 0.5f, height, z );
			vertices[ i * 3 + 2 ].Set( -xWidth * 0.5f, height, z );

			z += zWidth;
		}
		mesh.vertices = vertices;

		// Four triangles join slice head to the next slice at head + 3: two form the +x side face,
		// (0,1,3) and (1,4,3), and two form the top, (1,2,4) and (2,5,4).
		int[] triangles = new int[ numSegments * 4 * 3];
		int head = 0;
		for ( int i = 0; i < numSegments*4; i += 4 )
		{
			triangles[ i*3 ] = head;
			triangles[ i*3 + 1 ] = head + 1;
			triangles[ i*3 + 2 ] = head + 3;
			
			triangles[ (i+1)*3 ] = head + 1;
			triangles[ (i+1)*3 + 1 ] = head + 4;
			triangles[ (i+1)*3 + 2 ] = head + 3;
			
			triangles[ (i+2)*3 ] = head + 1;
			triangles[ (i+2)*3 + 1 ] = head + 2;
			triangles[ (i+2)*3 + 2 ] = head + 4;
			
			triangles[ (i+3)*3 ] = head + 2;
			triangles[ (i+3)*3 + 1 ] = head + 5;
			triangles[ (i+3)*3 + 2 ] = head + 4;

			head += 3;
		}
		mesh.triangles = triangles;

		// These normals are replaced by RecalculateNormals at the end.
		Vector3[] normals = new Vector3[ ( numSegments + 1 ) * 3 ];
		for (int i = 0; i < (numSegments + 1) * 3; i += 3)
		{
			normals[ i ].Set( 1, 0, 0 );
			normals[ i + 1 ].Set( 0, 1, 0 );
			normals[ i + 2 ].Set( 0, 1, 0 );
		}

		mesh.normals = normals;

		// All UVs are zero, so a texture samples a single point.
		Vector2[] uvs = new Vector2[ ( numSegments + 1 ) * 3 ];
		for (int i = 0; i < (numSegments + 1) * 3; ++ i)
		{
			uvs[ i ].Set( 0, 0 );
		}
		mesh.uv = uvs;

		mesh.RecalculateNormals();
	}
}
