using UnityEngine;

/// <summary>
/// Saved player data. A product reads as bought only once its purchase has been saved.
/// </summary>
public class SaveDataScript : MonoBehaviour
{
	public static SaveDataScript instance { get; private set; }

	void Awake()
	{
		if (instance != null)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
	}

	public bool GetIAPPurchaseItem(EIAPProducts product)
	{
		return PlayerPrefs.GetInt("IAPPurchase" + product.ToString(), 0) == 1;
	}
}
