namespace FyberPlugin
{
	/// <summary>
	/// The ethnicity of the user.
	/// Use this enum to set the value of UserInfo.ethnicity.
	/// </summary>
	public enum UserEthnicity
	{
		/// <summary>
		/// Help the offers targeting machine to understand that the user is asian.
		/// </summary>
		asian,
		
		/// <summary>
		/// Help the offers targeting machine to understand that the user is black.
		/// </summary>
		black,
		
		/// <summary>
		/// Help the offers targeting machine to understand that the user is hispanic.
		/// </summary>
		hispanic,
		
		/// <summary>
		/// Help the offers targeting machine to understand that the user is indian.
		/// </summary>
		indian,
		
		/// <summary>
		/// Help the offers targeting machine to understand that the user is middle_eastern.
		/// </summary>
		middle_eastern,
		
		/// <summary>
		/// Help the offers targeting machine to understand that the user is native_american.
		/// </summary>
		native_american,
		
		/// <summary>
		/// Help the offers targeting machine to understand that the user is pacific_islander.
		/// </summary>
		pacific_islander,
		
		/// <summary>
		/// Help the offers targeting machine to understand that the user is white.
		/// </summary>
		white,
		
		/// <summary>
		/// Help the offers targeting machine to understand that the user is other.
		/// </summary>
		other,
	}
}
