/*
 * Moves the wave forward in z, with its speed growing by speedIncrease per second, and raises its
 * y by heightSpeed up to maxHeight. It moves only in the Normal or End scene states while the game
 * is unpaused. SpeedAtPosition and AffectedByWave turn the distance from the wave into a speed and
 * a 0 to 1 influence. Reset restores the position and speed captured in Awake.
 */
using UnityEngine;

public class WaveScript : MonoBehaviour 
{
	public float maxSpeed = 50.0f;
	public float speed;
	public float waveWidth = 3;
	public float heightSpeed = 1;
	public float speedIncrease = 1;
	public float maxHeight = 10;

	Vector3 initialPosition;
	float initialSpeed;

	// Use this for initialization
	void Awake() 
	{
		this.initialPosition = this.transform.position;
		this.initialSpeed = speed;
	}
	
	void Start() 
	{
	
	}
	
	// Update is called once per frame
	void Update() 
	{
		// && binds tighter than ||, so this returns when the state is neither Normal nor End, or
		// whenever the game is paused.
		if ((GameSceneScript.instance.GetState() != GameSceneScript.EState.Normal) 
			&& (GameSceneScript.instance.GetState() != GameSceneScript.EState.End) 
			|| GameControllerScript.instance.IsPaused())
		{
			return;
		}

		this.speed += this.speedIncrease * Time.deltaTime;

		float heightAmount = Time.deltaTime * this.heightSpeed;

		// y is clamped to the range 0 to maxHeight.
		transform.position = new Vector3( transform.position.x, 
		                                 Mathf.Min( maxHeight, Mathf.Max( 0, transform.position.y + heightAmount ) ), 
		                                 transform.position.z + Time.deltaTime * speed );
	}

	public float SpeedAtPosition( Vector3 position )
	{
		float diffZ = position.z - transform.position.z;
		
		if ( waveWidth == 0 )
			return 0;

		float x = Mathf.Clamp( diffZ / ( waveWidth * 0.5f ), -1, 1 );

		// With width 3, a point 1.5 ahead gets 0, a point at the wave gets speed, and a point 1.5
		// or more behind gets twice speed.
		return this.speed * ( 1 - x );
	}

	public float AffectedByWave( Vector3 position )
	{
		float diffZ = position.z - transform.position.z;
		
		if ( waveWidth == 0 )
			return 0;
		
		float x = diffZ / ( waveWidth * 0.5f );	
		
		// 1 at the wave's z, falling linearly to 0 at half the width; with width 3, a point 0.75
		// away gets 0.5.
		return Mathf.Clamp( 1 - Mathf.Abs( x ), 0, 1 );
	}

	public void Reset()
	{
		transform.position = initialPosition;
		this.speed = initialSpeed;
	}
}
