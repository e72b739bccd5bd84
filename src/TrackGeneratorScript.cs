/*
 * Keeps a window of pooled track sections around every surfer, places birds on some new sections,
 * and supplies the height function that the surfer, the track sections and the wave mesh sample.
 * Each Update advances the wave timer and derives a section range from all surfers. It then
 * releases sections outside that range and creates sections from the higher of the range start and
 * maxSectionCreated up to the range end, so an index is not created twice. Reset returns sections
 * and birds to their pools and rewinds the wave and the counters.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TrackGeneratorScript : MonoBehaviour 
{
	public ObjectPoolScript objectPool; // Set this to deactivated gameobjects to create track sections

	public SurferScript[] surfers;

	public int sectionsBehind = 1;
	public int sectionsAhead = 2;
	public float spacing = 4;
	
	public int tokensEveryXBirds = 3;
	public int noBirdsForFirstX = 200;
	public int birdEveryXEasy = 300;
	public int birdEveryXHard = 100;
	public float birdSpeedHard = 5;
	public ObjectPoolScript birdPool;

	
	[Header("Terrain settings")]
	public float columnHeight = 15;
	public float defaultTopPos = 10.0f;
	public float defaultBottomPos = -10.0f;
	public float frequencyEasy = 10;
	public float frequencyHard = 10;
	public float topModEasy = 15;
	public float topModHard = 15;
	public float bottomModEasy = 10;
	public float bottomModHard = 10;

	public WaveScript wave;

	public float waveHeight = 10;
	public float waveFrequency = 0.01f;
	public float waveSpeed = 1.0f;
	float waveTimer;

	/// <summary>
	/// Active sections; each one's index is recovered from its z divided by spacing rather than
	/// stored.
	/// </summary>
	private List< GameObject > trackList;

	private int tokenXCounter = 0;

	
	/// <summary>
	/// One past the highest section index created, so creation only moves forward until Reset.
	/// </summary>
	private int maxSectionCreated = 0;


	
	void Awake() 
	{
		
	}
	
	void Start() 
	{
		// The argument only sets the initial capacity; the list grows as needed.
		this.trackList = new List< GameObject >( surfers.Length * sectionsBehind*sectionsAhead );
		this.waveTimer = 0;
	}
	
	void Update() 
	{

		waveTimer += Time.deltaTime * waveSpeed;

		int minSection = int.MaxValue;
		int maxSection = 0;

		for ( int i = 0; i < this.surfers.Length; ++ i )
		{
			Transform surf = this.surfers[ i ].transform;

			float surfZ = surf.position.z - this.transform.position.z;
			// Example: surfZ 41 and spacing 4 round to 10, and sectionsBehind 1 gives 9; the upper
			// bound becomes 9 + 1 + 2 + 1 = 13.
			int section = Mathf.Max( Mathf.RoundToInt( surfZ / spacing ) - this.sectionsBehind, 0 );

			minSection = Mathf.Min( section, minSection );
			maxSection = Mathf.Max( section + this.sectionsBehind + this.sectionsAhead + 1 , maxSection );
		}


		// Release old sections that no surfer is using
		for ( int i = this.trackList.Count-1; i >= 0; -- i )
		{
			GameObject sect = this.trackList[ i ];
			int curSectionIdx = Mathf.RoundToInt( (sect.transform.position.z - this.transform.position.z) / spacing );

			if ((curSectionIdx < minSection) ||
			    (curSectionIdx > maxSection))
			{
				this.objectPool.ReleaseObject( sect );
				this.trackList.Remove( sect );
			}
		}

		// Create new sections
		for (int i = Mathf.Max( minSection, this.maxSectionCreated ); i < maxSection; ++ i )
		{
			GameObject sect = this.objectPool.GetFreeObject( false );

			// When the pool has no free object, the index is skipped this frame.
			if ( sect != null )
			{
				sect.transform.position = this.transform.position + new Vector3( 0, 0, i * this.spacing );
				
				var trackSection = sect.GetComponent< TrackSectionScript >();
				if (trackSection != null)
				{
					trackSection.Reset();
					trackSection.CreateObstacles();
					
					// Lerp clamps difficulty to 0..1, so with the defaults a bird comes every 300
					// sections when easy and every 100 when hard.
					int birdEvery = Mathf.RoundToInt( Mathf.Lerp( birdEveryXEasy, birdEveryXHard, GameSceneScript.instance.Difficulty() ) );
					
					// For example, with birdEvery 300, sections 299, 599 and so on get a bird.
					bool spawnBird = (i % birdEvery) == (birdEvery - 1);
					
					// Also needs i above noBirdsForFirstX; with the defaults the first bird is at
					// section 299.
					if ( ( spawnBird ) && ( i > noBirdsForFirstX ) )
					{
						GameObject newBird = this.birdPool.GetFreeObject( false );
						if ( newBird != null )
						{
							BirdScript bird = newBird.GetComponent< BirdScript >();
							bird.Reset();
							
							float minBird = 0;

							this.tokenXCounter ++;
							// Every tokensEveryXBirds-th bird carries a token and gets the higher
							// minimum height of 4.25 instead of 1.
							if (this.tokenXCounter >= this.tokensEveryXBirds)
							{
								this.tokenXCounter = 0;
								bird.token.SetActive( true );
								minBird = 4.25f;
							}
							else
							{
								minBird = 1.0f;
							}

							float maxBird = this.wave.transform.position.y;
							// Height is the surfer's y plus or minus 2, clamped between that
							// minimum and the wave's y.
							minBird = Mathf.Clamp( GameSceneScript.instance.surfer.transform.position.y + UnityEngine.Random.Range( -2f, 2f ), minBird, maxBird );
							
							newBird.transform.position = new Vector3( 0, minBird, trackSection.transform.position.z );
							// Harder difficulty makes birds slower than the wave, floored at 0.
							bird.speed = Mathf.Max( this.wave.speed - GameSceneScript.instance.Difficulty() * birdSpeedHard, 0 );
							bird.vSpeed = UnityEngine.Random.Range( 0f, 1f );
							bird.pool = this.birdPool;
						}										
					}
				}


				// Advanced only when a section was obtained.
				this.maxSectionCreated = i + 1;
				trackList.Add( sect );
			}
		}
	}

	public TrackSectionScript GetTrackSectionFromPosition( Vector3 position )
	{
		float surfZ = position.z - this.transform.position.z;
		// Uses the same rounding as Update, without the sectionsBehind offset; returns null if
		// that index is not active.
		int section = Mathf.Max( Mathf.RoundToInt( surfZ / spacing ), 0 );

		for ( int i = this.trackList.Count-1; i >= 0; -- i )
		{
			GameObject sect = this.trackList[ i ];
			int curSectionIdx = Mathf.RoundToInt( (sect.transform.position.z - this.transform.position.z) / spacing );

			if ( curSectionIdx == section )
			{
				return this.trackList[ i ].GetComponent< TrackSectionScript >();
			}
		}

		return null;
	}

	public void Reset()
	{
		// Sections are reset before they are released to the pool.
		foreach ( GameObject sectionGo in trackList )
		{
			TrackSectionScript section = sectionGo.GetComponent< TrackSectionScript >();
			if (section != null)
			{
				section.Reset();
			}		
		}
		
		this.objectPool.ReleaseAllObjects();
		trackList.Clear();

		if (this.birdPool != null)
		this.birdPool.ReleaseAllObjects();

		this.tokenXCounter = 0;

		if (this.wave != null)
		{
			this.wave.Reset();
		}

		this.maxSectionCreated = 0;
	}

	/// <summary>
	/// The weight is 1 at the wave's z and falls along a cosine curve to 0 at half the wave width:
	/// diffZ 0 gives sin(π/2) = 1, and |diffZ| ≥ waveWidth/2 gives sin(3π/2) or sin(-π/2) = -1, so
	/// weight 0. Inside that band the height blends from the travelling sine toward the wave's y; a
	/// waveWidth of 0 leaves the pure sine, and defaultBottomPos offsets the result.
	/// </summary>
	public float GetHeightAtPosition( Vector3 position )
	{		
		float diffZ = this.wave.transform.position.z - position.z;
		float waveBaseHeight = this.wave.transform.position.y;

		float weight = 0;
		if ( this.wave.waveWidth != 0 )
		{
			float x = Mathf.Clamp( diffZ / ( this.wave.waveWidth * 0.5f ), -1, 1 ) ;

			weight = ( Mathf.Sin( x * Mathf.PI + Mathf.PI * 0.5f ) + 1 ) * 0.5f;
		}

		float t = position.z * waveFrequency;
		// The phase is -waveTimer + z * waveFrequency, so a crest moves toward +z as the timer
		// grows.
		float waveHeight = Mathf.Sin( Mathf.Repeat( -waveTimer + t, 2*Mathf.PI ) ) * this.waveHeight;

		return waveHeight * ( 1 - weight ) + waveBaseHeight * weight + this.defaultBottomPos;
	}
}
