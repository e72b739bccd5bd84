/*
 * Drives one surfer through three states: warmup, surfing and dead. Update advances a timer and
 * calls UpdateState. SetState lets ExitState clean up the old state, fires one animator trigger,
 * starts or plays sounds, and only then records the new state. Height and pitch are always sampled
 * from the track generator's GetHeightAtPosition, the same surface the wave mesh and track
 * sections read. While surfing, holding mouse button 0 inside the wave accelerates the surfer,
 * otherwise drag slows it, and the surfer dies once the wave's z passes its own; trigger contacts
 * collect tokens or hit birds.
 */
using UnityEngine;

public class SurferScript : MonoBehaviour
{
	public enum EState
	{
		Warmup,
		Surfing,
		Dead
	};

	public float boardYOffset;
	public float maxAngleUp;
	public float maxAngleDown = 45;
	public float angleSpeed = 5;
	public float waveSpeedFactorMin = 5;
	public float waveSpeedFactorMax = 30;
	public float drag = 1;
	public float boardLength = 3;
	public float acceleration = 1;
	public float angleDownLerp = 1;
	public float angleUpLerp = 1;
	public float audioLerp = 1;

	public SphereCollider collision;

	public GameObject foam;

	public AudioSource surfSound;
	public AudioClip surferFailSound;

	public GameObject hairNode;

	public GameObject surfboard;

	/// <summary>
	/// Captured in Awake and restored by Reset.
	/// </summary>
	Vector3 initialPosition;

	private float speed;

	EState state;

	/// <summary>
	/// Pitch offset in degrees added to GetMaxAngle while surfing; it is lerped toward -5 or -25,
	/// and Reset zeroes it.
	/// </summary>
	float angleMod;

	Animator animator;

	ParticleSystem[] foamEmitters;
	/// <summary>
	/// Remembers the last request so EnableFoam only calls Play or Stop on a change; it starts
	/// false, so an early EnableFoam(false) does nothing.
	/// </summary>
	bool foamEnabled;

	float timer;

	/// <summary>
	/// True while the SurfPress trigger is active, so the trigger fires once per press rather than
	/// every frame; entering Surfing clears it.
	/// </summary>
	bool surfPress;

	// Use this for initialization
	void Awake() 
	{
		initialPosition = this.transform.position;
		// The true argument also searches inactive children.
		this.animator = this.GetComponentInChildren< Animator >( true );
		this.foamEmitters = foam.GetComponentsInChildren< ParticleSystem >( true );
	}
	
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update() 
	{
		this.timer += Time.deltaTime;
		UpdateState();

	}

	public void SetState( EState newState )
	{
		// ExitState reads state, which still holds the old value because it is assigned only at
		// the end of this method.
		ExitState( newState );

		switch ( newState )
		{
		case EState.Warmup: SetExclusiveTrigger( "Warmup" ); break;
		case EState.Surfing: surfPress = false; SetExclusiveTrigger( "Surfing" ); break;
		case EState.Dead: SetExclusiveTrigger( "Dead" ); break;
		}

		if (newState == EState.Surfing)
		{
			// Volume starts at zero and UpdateState lerps it toward its target, so the surf loop
			// fades in.
			this.surfSound.volume = 0;
			if (SFXControllerScript.instance.SFXEnabled())
			{
				this.surfSound.Play();
			}
			
		}
		else if (newState == EState.Dead)
		{
			SFXControllerScript.instance.PlaySound(this.surferFailSound, 1);
		}

		state = newState;
	}

	void UpdateState()
	{
		switch ( state )
		{
		case EState.Warmup:

			// Warmup pins z to 0 and keeps the board on the sampled surface.
			transform.position = new Vector3( transform.position.x, GameSceneScript.instance.trackGenerator.GetHeightAtPosition( transform.position ) 
			                                 + boardYOffset, 
			                                 0);
			Vector3 angle = this.transform.rotation.eulerAngles;
			angle.x = this.GetMaxAngle();
			// Roll sway: timer * 180 degrees gives one full cycle every 2 seconds, with an
			// amplitude of 7 degrees.
			angle.z = Mathf.Sin( Mathf.Repeat( timer * 180, 360 ) * Mathf.Deg2Rad ) * 7;

			transform.rotation = Quaternion.Euler( angle );
				
			break;

		case EState.Surfing:


			// Keeps the loop in step with the SFX setting if it is toggled mid-run.
			if (this.surfSound.isPlaying && !SFXControllerScript.instance.SFXEnabled())
			{
				this.surfSound.Stop();
			}

			if (!this.surfSound.isPlaying && SFXControllerScript.instance.SFXEnabled())
			{
				this.surfSound.Play();
			}
			

			Vector3 euler = transform.rotation.eulerAngles;

			// Moves forward first, then resamples the height at the new z.
			transform.position = new Vector3( transform.position.x, transform.position.y, 
			                                      transform.position.z + speed * Time.deltaTime );

			transform.position = new Vector3( transform.position.x, GameSceneScript.instance.trackGenerator.GetHeightAtPosition( transform.position ) 
			                                + boardYOffset, 
			                                transform.position.z );

			float waveAmount = GameSceneScript.instance.trackGenerator.wave.AffectedByWave( this.transform.position );
				
			bool clicking = false;
			// Accelerates only while the button is held and the surfer is inside the wave.
			if (( Input.GetMouseButton( 0 ) ) && waveAmount > 0)
			{
				this.speed += this.acceleration * Time.deltaTime;
				angleMod = Mathf.Lerp( angleMod, -5, angleDownLerp * Time.deltaTime );
				clicking = true;
				if (!surfPress)
				{
					surfPress = true;
					SetExclusiveTrigger( "SurfPress" );
                }
			}
			else
			{
				speed -= drag * Time.deltaTime;

				// Floor at a quarter of the wave speed; with wave speed 20, drag alone cannot take
				// speed below 5.
				speed = Mathf.Max( GameSceneScript.instance.trackGenerator.wave.speed * 0.25f, speed );

				if (waveAmount > 0)
				{
					angleMod = Mathf.Lerp(angleMod, -25, angleUpLerp * Time.deltaTime);
				}
				else
				{
					// Fixed factor of 0.2 per frame, not scaled by deltaTime.
					angleMod = Mathf.Lerp(angleMod, -5, 0.2f);
				}
				
				if (surfPress)
				{
					surfPress = false;
					SetExclusiveTrigger( "Surfing" );
					
				}
			}

			// Drag when not in the wave
			if (waveAmount < 0.1f)
			{
				// Only pulls speed down when it exceeds the wave speed: with speed 30 and wave
				// speed 20, one frame gives 30 + (20 - 30) * 0.2 = 28.
				this.speed = Mathf.Lerp( this.speed, Mathf.Min( this.speed, GameSceneScript.instance.trackGenerator.wave.speed ), 0.2f );
			}

			// Target volume is 0.3 while clicking plus 0.3 times waveAmount, so at most 0.6.
			this.surfSound.volume = Mathf.Lerp( this.surfSound.volume, (clicking ? 0.3f : 0) + waveAmount * 0.3f, this.audioLerp * Time.deltaTime );
			
			speed = Mathf.Max( 0, speed );
			EnableFoam( waveAmount > 0 );

			euler.x = GetMaxAngle() + angleMod;

			euler.z = Mathf.Sin( Mathf.Repeat( timer * 180, 360 ) * Mathf.Deg2Rad ) * 7;

			transform.rotation = Quaternion.Euler( euler );

			// The wave has overtaken the surfer; SetState runs ExitState, which stops the foam and
			// the surf loop.
			if( GameSceneScript.instance.trackGenerator.wave.transform.position.z > this.transform.position.z )
			{
				SetState( EState.Dead );
			}
			break;

		case EState.Dead:

			transform.position = new Vector3( transform.position.x, GameSceneScript.instance.trackGenerator.GetHeightAtPosition( transform.position ) 
			                                + boardYOffset, 
			                                transform.position.z );
			

			Vector3 angle2 = this.transform.rotation.eulerAngles;
			angle2.x = this.GetMaxAngle();
			transform.rotation = Quaternion.Euler( angle2 );

			// Zeroed every frame, so the surfer keeps its z and only follows the surface height.
			speed = 0;
			break;

		}
		
	}

	/// <summary>
	/// Clears all four triggers before setting one, so a trigger left pending cannot start a
	/// different transition.
	/// </summary>
	void SetExclusiveTrigger( string trigger )
	{
		animator.ResetTrigger( "Dead" );
		animator.ResetTrigger( "Surfing" );
		animator.ResetTrigger( "Warmup" );
		animator.ResetTrigger( "SurfPress" );
		animator.SetTrigger( trigger );
	}

	void OnCollisionWithBird( BirdScript bird )
	{
		// A dead surfer or a dying bird causes nothing, so one bird kills at most once.
		if (this.state != EState.Dead)
		{
			if (!bird.dying)
			{
				bird.Kill( false );

				SetState( EState.Dead );

			}
		}
	}

	void OnCollisionWithToken( CollectibleTokenScript token )
	{
		token.Collected();
		GameControllerScript.instance.AwardTokens( 1, "BONUS" );
	}

	void OnTriggerEnter( Collider collider )
	{
		// Tokens are checked first; an object carrying both components is handled only as a token.
		CollectibleTokenScript token = collider.gameObject.GetComponent< CollectibleTokenScript >();
		if (token != null)
		{
			this.OnCollisionWithToken( token );
			return;
		}
		
		BirdScript bird = collider.gameObject.GetComponent< BirdScript >();
		if (bird != null)
		{
			this.OnCollisionWithBird( bird );
			return;
		}		
	}

	/// <summary>
	/// Pitch in degrees from the height difference across one boardLength. For example, heights 2
	/// and 5 with length 3 give atan2(-3, 3), which is -45 degrees.
	/// </summary>
	float GetMaxAngle()
	{
		float height1 = GameSceneScript.instance.trackGenerator.GetHeightAtPosition( this.transform.position );
		float height2 = GameSceneScript.instance.trackGenerator.GetHeightAtPosition( this.transform.position + new Vector3( 0, 0, boardLength ) );
		// Positive when the point one board length ahead is lower than the current point.
		return Mathf.Rad2Deg * Mathf.Atan2( height1 - height2, boardLength );
	}

	void EnableFoam( bool enable )
	{
		if (foamEnabled == enable)
		{
			return;
		}

		foreach ( ParticleSystem emitter in this.foamEmitters )
		{
			if (enable)
			{
				emitter.Play();
			}
			else
			{
				emitter.Stop();
			}
		}
		foamEnabled = enable;
	}

	void ExitState( EState nextState )
	{
		switch ( state )
		{
		// Only Surfing needs cleanup: it stops the foam and the surf loop.
		case EState.Warmup: 
			break;

		case EState.Surfing:
			EnableFoam( false );
			this.surfSound.Stop();
			break;

		case EState.Dead:
			break;

		}
	}

	public EState GetState()
	{
		return state;
	}

	/// <summary>
	/// Restores the start pose and zeroes motion and timer, so the sway restarts at phase 0, then
	/// enters Warmup through SetState.
	/// </summary>
	public void Reset()
	{
		this.transform.position = initialPosition;
		transform.rotation = Quaternion.identity;
		speed = 0;
		angleMod = 0;
		timer = 0;

		SetState( SurferScript.EState.Warmup );
	}

	public void SetOutfitTexture( Sprite sprite )
	{
		SkinnedMeshRenderer meshRenderer = this.GetComponentInChildren< SkinnedMeshRenderer >( true );
		// Renderer.material gives this renderer its own material instance, so other objects keep
		// their texture.
		meshRenderer.material.mainTexture = sprite.texture;
	}

	public void SetOutfitSurfboard( Sprite sprite )
	{
		MeshRenderer meshRenderer = this.GetComponentInChildren< MeshRenderer >( true );
		meshRenderer.material.mainTexture = sprite.texture;
	}

	public void SetOutfitHair( GameObject hair )
	{		
		// Existing hair is always removed; a null hair leaves the node empty.
		NGUITools.DestroyChildren( this.hairNode.transform );

		if ( hair != null )
		{
			GameObject hairInstance = Instantiate( hair );
			// Passing false keeps the prefab's local transform relative to hairNode.
			hairInstance.transform.SetParent( this.hairNode.transform, false );
		}
	}
}
