/// <summary>
/// Sound effect identifiers; Click starts at zero, so Noof counts the sounds.
/// </summary>
public enum ESound
{
	Click = 0,
	
	CollectToken,
	
	Noof
}
