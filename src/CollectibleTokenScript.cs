using UnityEngine;

/// <summary>
/// A token the surfer picks up; it hides once collected.
/// </summary>
public class CollectibleTokenScript : MonoBehaviour
{
	public void Collected()
	{
		SFXControllerScript.instance.PlaySound(ESound.CollectToken);
		gameObject.SetActive(false);
	}
}
