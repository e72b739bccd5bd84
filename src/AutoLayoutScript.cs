/*
 * Lays out the children of this object in a horizontal row and recentres the active ones every
 * frame. Start sorts the children by x and records the row's centre and average gap. Update spaces
 * the active children evenly around that centre and widens the gap by spaceMultiplier for each
 * inactive child.
 */
using UnityEngine;
using System.Collections.Generic;

public class AutoLayoutScript : MonoBehaviour
{
	public float spaceMultiplier = 0f;

	List<GameObject> childObjects = new List<GameObject>();
	float center;
	float minXSpacing;

	void Start ()
	{
		foreach (Transform childTransform in transform)
		{
			if (childTransform.gameObject != gameObject)
			{
				childObjects.Add(childTransform.gameObject);
			}
		}
		// force it to be in a set layout order
		childObjects.Sort(delegate(GameObject x, GameObject y)
			{
				return x.transform.localPosition.x.CompareTo(y.transform.localPosition.x);
			});

		// With children at x -100, 0 and 100, the centre is 0 and the gap is 100. Hiding one with
		// spaceMultiplier 20 gives a gap of 120, which places the other two at -60 and 60.
		center = (childObjects[0].transform.localPosition.x + childObjects[childObjects.Count-1].transform.localPosition.x)*0.5f;
		minXSpacing = childObjects[childObjects.Count-1].transform.localPosition.x - childObjects[0].transform.localPosition.x;
		// A single child gives a gap of 0, and the division is skipped.
		if (childObjects.Count > 1)
		{
			minXSpacing /= (childObjects.Count - 1);
		}
	}
	
	void Update ()
	{
		int gameObjectActiveCount = 0;
		foreach (GameObject childObject in childObjects)
		{
			if (childObject.activeSelf)
			{
				gameObjectActiveCount++;
			}
		}
		int elementGapCount = gameObjectActiveCount - 1;
		if (gameObjectActiveCount == 0)
		{
			return;
		}		
		
		float spacing = minXSpacing + spaceMultiplier * (childObjects.Count - gameObjectActiveCount); 
		float totalWidth = spacing*elementGapCount;
		float beginXPos = center - totalWidth*0.5f;

		foreach (GameObject childObject in childObjects)
		{
			if (childObject.activeSelf)
			{		
				childObject.transform.localPosition = new Vector3(beginXPos, childObject.transform.localPosition.y, childObject.transform.localPosition.z);
				beginXPos += spacing;
			}
		}
	}
}
