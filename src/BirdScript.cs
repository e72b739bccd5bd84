using UnityEngine;

/// <summary>
/// A pooled bird that flies ahead along z, bobbing up and down. Killed by the surfer, it breaks
/// into a debris piece and goes back to its pool when the piece hands its model back.
/// </summary>
public class BirdScript : MonoBehaviour
{
	public GameObject token;
	public GameObject model;
	public float speed;
	public float vSpeed;
	public ObjectPoolScript pool;

	public bool dying { get; private set; }

	private float timer;

	void Update()
	{
		if (dying)
		{
			return;
		}

		timer += Time.deltaTime;
		transform.position += new Vector3(0, Mathf.Sin(timer) * vSpeed * Time.deltaTime, speed * Time.deltaTime);

		// A bird the wave has passed can no longer be reached, so it goes back to its pool.
		if (GameSceneScript.instance.trackGenerator.wave.transform.position.z > transform.position.z)
		{
			Kill(true);
		}
	}

	public void Reset()
	{
		token.SetActive(false);
		dying = false;
		timer = 0.0f;
	}

	/// <summary>
	/// Instantly goes straight back to the pool; otherwise the model is handed to a debris piece,
	/// and the bird is released once the piece has shrunk it away and given it back.
	/// </summary>
	public void Kill(bool instantly)
	{
		dying = true;

		ObjectPoolScript debrisPool = GameSceneScript.instance.cubeDebrisPool;
		GameObject debris = instantly ? null : debrisPool.GetFreeObject(false);
		if (debris == null)
		{
			pool.ReleaseObject(gameObject);
			return;
		}

		debris.transform.position = model.transform.position;
		CubeDebrisScript cubeDebris = debris.GetComponent<CubeDebrisScript>();
		cubeDebris.SetPool(debrisPool);
		cubeDebris.Reset();
		cubeDebris.SetChild(model, gameObject, delegate()
		{
			pool.ReleaseObject(gameObject);
		});
	}
}
