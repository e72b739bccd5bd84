/*
 * A pooled track section that moves each bottom piece every frame to the surface height at its own
 * z minus columnHeight, so the columns follow the moving surface. CreateObstacles writes the last
 * bottomHeight into the pieces' local y, both from Start and from the track generator when it
 * reuses the section.
 */
using UnityEngine;

public class TrackSectionScript : MonoBehaviour 
{
	public bool hasToken;

	public float bottomHeight;

	public float topHeight;

	public GameObject[] bottomSections;

	// Use this for initialization
	void Awake()
	{
	
	}

	void Start () 
	{
		this.CreateObstacles();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Sampled at this section's position; the surface height depends on z and the wave.
		this.bottomHeight = GameSceneScript.instance.trackGenerator.GetHeightAtPosition( this.transform.position ) 
			- GameSceneScript.instance.trackGenerator.columnHeight;		

		for ( int i = 0; i < bottomSections.Length; ++ i )
		{
			// Writes the world y, leaving x and z untouched.
			this.bottomSections[ i ].transform.position = new Vector3( this.bottomSections[ i ].transform.position.x, this.bottomHeight, this.bottomSections[ i ].transform.position.z );
		}
	}

	public void Reset()
	{
	}

	public void CreateObstacles()
	{
		for ( int i = 0; i < bottomSections.Length; ++ i )
		{
			// Uses localPosition, unlike Update, which writes the world position.
			this.bottomSections[ i ].transform.localPosition = new Vector3( this.bottomSections[ i ].transform.localPosition.x, this.bottomHeight, this.bottomSections[ i ].transform.localPosition.z );
		}
	}
}
