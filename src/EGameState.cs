/// <summary>
/// Game states, with Invalid as zero, the default for an unset field.
/// </summary>
public enum EGameState
{
	Invalid = 0,
	Loading,
	Title,
	Ingame,
	LevelEnd,
	Shop,
	DramemexGames
}
