namespace FyberPlugin
{
	/// <summary>
	/// The user's marital status.
	/// Use this enum to set the value of UserInfo.maritalStatus.
	/// </summary>
	public enum UserMaritalStatus
	{
	    /// <summary>
		/// Help the offers targeting machine to understand that the user is single.
		/// </summary>
		single,
		
		/// <summary>
		/// Help the offers targeting machine to understand that the user is in a relationship.
		/// </summary>
		relationship,
		
		/// <summary>
		/// Help the offers targeting machine to understand that the user is married.
		/// </summary>
		married,
		
		/// <summary>
		/// Help the offers targeting machine to understand that the user is divorced.
		/// </summary>
		divorced,
		
		/// <summary>
		/// Help the offers targeting machine to understand that the user is engaged.
		/// </summary>
		engaged,
	}
}
