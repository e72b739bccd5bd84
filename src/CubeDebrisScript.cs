/*
 * Times a pooled debris cube's life: it shrinks the visible child to nothing over the final part
 * of a randomized lifetime, then hands the cube back to its pool. A caller gives it a pool with
 * SetPool and may lend it another object as the child with SetChild, which records that object's
 * parent and local transform so ReturnChild can put it back and fire the finish callback. Reset
 * must run before reuse, since it picks the lifetime that Update measures against.
 */
using UnityEngine;

public class CubeDebrisScript : MonoBehaviour 
{
	public delegate void DebrisFinishedCallback();
	
	public GameObject child = null;
	public float lifeTime = 1.5f;
	public float lifeTimeVariance = 0.15f;
	public float fadeAfterPercent = 0.5f;
	public float easeOut = 4.0f;
	
	private ObjectPoolScript fromPool = null;
	/// <summary>
	/// Seconds since Reset, clamped in Update to myLifeTime.
	/// </summary>
	private float life = 0.0f;
	private Vector3 initialScale;
	private float myLifeTime = 0.0f;
	private Rigidbody rigidBody;
	/// <summary>
	/// Set when the child was assigned in the Inspector; Update then skips returning the child when
	/// the cube expires.
	/// </summary>
	private bool startedWithChild = false;
	
	private GameObject returnChildTo = null;
	private Vector3 returnChildLocalPosition;
	private Quaternion returnChildLocalRotation;
	private Vector3 returnChildLocalScale;
	private DebrisFinishedCallback finishCallback;
	
	private void Awake()
	{
		rigidBody = GetComponent<Rigidbody>();
		
		if (child != null)
		{
			startedWithChild = true;
			initialScale = child.transform.localScale;
		}
	}

	private void Start()
	{
		
	}
	
	public void Reset()
	{
		ReturnChild();
		
		life = 0.0f;
		
		if (child != null)
		{
			initialScale = child.transform.localScale;
		}
		
		// With the defaults the lifetime lies between 1.35 and 1.65 seconds.
		myLifeTime = lifeTime + Random.Range(-lifeTimeVariance, lifeTimeVariance);
		
		rigidBody.velocity = Vector3.zero;
	}
	
	private void Update()
	{
		life += Time.deltaTime;
		life = Mathf.Clamp(life, 0.0f, myLifeTime);
		
		// Example with a 1.5 s life and fadeAfterPercent 0.5: shrinking starts at 0.75 s; at 1.125
		// s the fraction is 0.5, raised to easeOut 4 gives 0.0625, so the child keeps 93.75% of
		// its scale.
		if (life > myLifeTime * fadeAfterPercent)
		{
			child.transform.localScale = Vector3.Lerp(initialScale, Vector3.zero, 
				Mathf.Pow((life-(myLifeTime * fadeAfterPercent))/(myLifeTime * (1.0f-fadeAfterPercent)), easeOut));
		}
		else
		{
			child.transform.localScale = initialScale;
		}
		
		if (life >= myLifeTime)
		{
			fromPool.ReleaseObject(gameObject);
			
			if (!startedWithChild)
			{
				ReturnChild();
			}
			
			// Restarts the clock so the expiry branch does not run again on the next frame.
			life = 0.0f;
		}
	}
	
	public void SetPool(ObjectPoolScript pool)
	{
		fromPool = pool;
	}
	
	public void SetChild(GameObject newChild, GameObject previousParent, DebrisFinishedCallback finishedCallbackIn)
	{
		finishCallback = finishedCallbackIn;
		returnChildTo = previousParent;
		
		returnChildLocalPosition = newChild.transform.localPosition;
		returnChildLocalRotation = newChild.transform.localRotation;
		returnChildLocalScale = newChild.transform.localScale;
		
		// Parenting with worldPositionStays false, then zeroing position and rotation, snaps the
		// lent object to the cube's origin while its local scale is kept as the fade's starting
		// size.
		newChild.transform.SetParent(transform, false);
		newChild.transform.localPosition = Vector3.zero;
		newChild.transform.localRotation = Quaternion.identity;
		
		child = newChild;
		initialScale = child.transform.localScale;
	}
	
	private void ReturnChild()
	{
		if (child != null && returnChildTo != null)
		{
			// Re-parenting keeps the world position, then the saved local values overwrite it so
			// the object lands where it was before SetChild.
			child.transform.SetParent(returnChildTo.transform, true);
			child.transform.localPosition = returnChildLocalPosition;
			child.transform.localRotation = returnChildLocalRotation;
			child.transform.localScale = returnChildLocalScale;
			
			child = null;
			returnChildTo = null;
			
			finishCallback();
			finishCallback = null;
		}
	}
}
