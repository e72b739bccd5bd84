/// <summary>
/// Purchasable products; NoAds starts at zero, so Noof equals their count.
/// </summary>
public enum EIAPProducts
{
	Invalid = -1, 

	NoAds = 0, 

	Noof,
}
