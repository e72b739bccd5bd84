using UnityEngine;

/// <summary>
/// Follows its target at an offset, easing the offset and the orthographic size toward the desired
/// ones.
/// </summary>
public class CameraScript : MonoBehaviour
{
	public GameObject target;
	public Vector3 offsetToObject;
	public float size = 21.0f;
	public float easeSpeed = 2.0f;

	public Vector3 desiredOffsetToObject { get; set; }
	public Vector3 originalOffsetToObject { get; private set; }
	public float desiredSize { get; set; }

	private Camera myCamera;

	void Awake()
	{
		myCamera = GetComponent<Camera>();
		originalOffsetToObject = desiredOffsetToObject = offsetToObject;
		desiredSize = size;
	}

	void LateUpdate()
	{
		offsetToObject = Vector3.Lerp(offsetToObject, desiredOffsetToObject, easeSpeed * Time.deltaTime);
		size = Mathf.Lerp(size, desiredSize, easeSpeed * Time.deltaTime);

		transform.position = target.transform.position + offsetToObject;
		myCamera.orthographicSize = size;
	}
}
