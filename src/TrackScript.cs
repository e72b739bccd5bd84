using UnityEngine;

public class TrackScript : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		// Every track shares the scene's terrain material.
		this.GetComponent< MeshRenderer >().sharedMaterial = GameSceneScript.instance.terrainMaterial;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
