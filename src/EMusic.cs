/// <summary>
/// Music track identifiers; None is zero, so it is the default value.
/// </summary>
public enum EMusic
{
	None = 0,
	
	TitleMusic,
	
	IngameMusic,
	
	StartupMusic
}
