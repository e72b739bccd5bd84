using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pool whose objects are its deactivated children: a taken object is activated, a released one
/// deactivated again.
/// </summary>
public class ObjectPoolScript : MonoBehaviour
{
	/// <summary>
	/// Returns null when every object is taken, unless grow is set: then the pool grows by a copy of
	/// its first object.
	/// </summary>
	public GameObject GetFreeObject(bool grow)
	{
		foreach (Transform child in transform)
		{
			if (!child.gameObject.activeSelf)
			{
				child.gameObject.SetActive(true);
				return child.gameObject;
			}
		}

		if (!grow || transform.childCount == 0)
		{
			return null;
		}
		GameObject newObject = Instantiate(transform.GetChild(0).gameObject);
		newObject.transform.SetParent(transform, false);
		newObject.SetActive(true);
		return newObject;
	}

	public void ReleaseObject(GameObject go)
	{
		go.SetActive(false);
	}

	public void ReleaseAllObjects()
	{
		foreach (Transform child in transform)
		{
			ReleaseObject(child.gameObject);
		}
	}

	public List<GameObject> GetAllActiveObjectsList()
	{
		List<GameObject> activeObjects = new List<GameObject>();
		foreach (Transform child in transform)
		{
			if (child.gameObject.activeSelf)
			{
				activeObjects.Add(child.gameObject);
			}
		}
		return activeObjects;
	}
}
